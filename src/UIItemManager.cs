using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named-widget registry on a view root or on a row/sub-item: an item is the first descendant whose
/// name is the key, outside any nested UIItemManager. Reading and writing go by the key's prefix.
/// </summary>
public class UIItemManager : MonoBehaviour
{
    private Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

    public UIItemManager instance
    {
        get { return this; }
    }

    /// <summary>
    /// Label_ reads the UILabel, anything else the GameObject. Writing: Label_ text; Sprite_/Icon_
    /// sprite name, a Sprite for a UI2DSprite, or a count (shown above 0, in its label); FillAmt_/
    /// Filled_ fill; Color_ colour; Btn_ a click handler, StartDrag/DragStart and OnDrag a drag
    /// handler, each added to the UIEventTrigger's list (of the item or its nearest parent) as NGUI's
    /// EventDelegate.Add does: after the ones before it, and not again when an equal one is there.
    /// </summary>
    public object this[string key]
    {
        get
        {
            GameObject go = Lookup(key);
            if (key.StartsWith("Label_"))
                return go.GetComponent<UILabel>();
            return go;
        }
        set
        {
            GameObject go = Lookup(key);
            if (key.StartsWith("Label_"))
            {
                go.GetComponent<UILabel>().text = Convert.ToString(value);
            }
            else if (key.StartsWith("Sprite_") || key.StartsWith("Icon_"))
            {
                if (value is int)
                {
                    go.SetActive((int)value > 0);
                    go.GetComponentInChildren<UILabel>(true).text = value.ToString();
                }
                else if (go.GetComponent<UI2DSprite>() != null)
                {
                    go.GetComponent<UI2DSprite>().sprite2D = (Sprite)value;
                }
                else
                {
                    go.GetComponent<UISprite>().spriteName = (string)value;
                }
            }
            else if (key.StartsWith("FillAmt_") || key.StartsWith("Filled_"))
            {
                go.GetComponent<UISprite>().fillAmount = Convert.ToSingle(value);
            }
            else if (key.StartsWith("Color_"))
            {
                go.GetComponent<UIWidget>().color = (Color)value;
            }
            else
            {
                UIEventTrigger trigger = NGUITools.FindInParents<UIEventTrigger>(go.transform);
                List<EventDelegate> list = key.StartsWith("Btn_") ? trigger.onClick : key == "OnDrag" ? trigger.onDrag : trigger.onDragStart;
                if (!list.Contains((EventDelegate)value))
                    list.Add((EventDelegate)value);
            }
        }
    }

    /// <summary>
    /// The children of the item named key, in order.
    /// </summary>
    public GameObject[] GetObjects(string key)
    {
        Transform t = Lookup(key).transform;
        GameObject[] objs = new GameObject[t.childCount];
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = t.GetChild(i).gameObject;
        }
        return objs;
    }

    /// <summary>
    /// Cached after the first lookup; a destroyed item is looked up again.
    /// </summary>
    private GameObject Lookup(string key)
    {
        GameObject go;
        if (!items.TryGetValue(key, out go) || go == null)
        {
            go = Find(transform, key);
            items[key] = go;
        }
        return go;
    }

    private static GameObject Find(Transform parent, string key)
    {
        foreach (Transform child in parent)
        {
            if (child.name == key)
                return child.gameObject;
            if (child.GetComponent<UIItemManager>() != null)
                continue;
            GameObject go = Find(child, key);
            if (go != null)
                return go;
        }
        return null;
    }
}
