// Stands in for NGUI's UICamera: the UI cameras, and the touch that delivers an event (Notify, used by the start's taps).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always
    }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    private static readonly List<UICamera> list = new List<UICamera>();

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static Vector2 lastEventPosition;

    // The camera of the first enabled UICamera.
    public static Camera mainCamera
    {
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    // A new touch at the pointer's position delivers funcName to go's behaviours.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        currentTouch = new MouseOrTouch();
        lastEventPosition = Input.mousePosition;
        go.SendMessage(funcName, obj);
    }
}
