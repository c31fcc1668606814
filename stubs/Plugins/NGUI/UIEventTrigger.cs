// Stands in for NGUI's UIEventTrigger: runs its onClick handlers when the object is clicked; nothing drags, so the
// drag lists only hold what src binds.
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
}
