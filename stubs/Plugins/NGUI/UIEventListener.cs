// Stands in for NGUI's UIEventListener: hands the object's drag events to its onDrag delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VectorDelegate onDrag;

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }
}
