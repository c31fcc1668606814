// Stands in for NGUI's UIForwardEvents: passes a tap on this object on to another object (the views use it).
using UnityEngine;

public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onClick;

    void OnClick()
    {
        if (onClick && target != null) target.SendMessage("OnClick");
    }
}
