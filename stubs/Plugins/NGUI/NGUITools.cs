// Stands in for NGUI's NGUITools: the helpers src calls to add, remove and find UI objects.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab placed at parent's origin, on parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = parent.layer;
        }
        return go;
    }

    // The children leave the hierarchy at once and are destroyed at the end of the frame.
    public static void DestroyChildren(Transform t)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in t)
        {
            children.Add(child);
        }
        t.DetachChildren();
        foreach (Transform child in children)
        {
            Object.Destroy(child.gameObject);
        }
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
