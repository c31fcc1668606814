// Stands in for the FingerGestures types src/ParkourCtrl.cs and src/QTEManager.cs name: type shells only, since
// nothing in src creates a recogniser or feeds their gesture handlers.
using UnityEngine;

public class FingerUpDetector : MonoBehaviour
{
}

public class PointCloudRegognizer : MonoBehaviour
{
}

public class FingerUpEvent
{
}

public class PointCloudGesture
{
    public Vector2 Position;
    public Vector2 StartPosition;
}
