// Stands in for NGUI's UIRoot, the component on "UI Root": the virtual screen size the code places widgets in.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualWidth = 1280;
    public int activeHeight = 720;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
