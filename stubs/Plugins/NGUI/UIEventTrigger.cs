// Stands in for NGUI's UIEventTrigger: runs its handler lists when the object is clicked or dragged.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }

    void OnDragStart()
    {
        EventDelegate.Execute(onDragStart);
    }

    void OnDrag(Vector2 delta)
    {
        EventDelegate.Execute(onDrag);
    }
}
