// Stands in for NGUI's UIEventListener: holds the onDrag delegate src binds; nothing drags, so it is not called.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VectorDelegate onDrag;
}
