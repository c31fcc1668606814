// Stands in for NGUI's UIButtonMessage: a tap calls a named method on the target object (the views use it).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null && !string.IsNullOrEmpty(functionName)) target.SendMessage(functionName);
    }
}
