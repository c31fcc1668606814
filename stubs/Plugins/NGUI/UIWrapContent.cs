// Stands in for the project's customised NGUI UIWrapContent: the rows of a list are this object's children.
// When mFirstTime is set and an onInitializeItem callback is bound, the next WrapContent (called by the code,
// or by Update on the next frame) hands every row to the callback with its index, top row first.
// Nothing scrolls here, so no row wraps and MaxIndex (the last index a scroll would reach) bounds nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public OnInitializeItem onInitializeItem;
    public int MaxIndex;
    public bool mFirstTime;

    private List<Transform> rows = new List<Transform>();

    // The rows in screen order: top to bottom, then left to right.
    public void SortBasedOnScrollMovement()
    {
        rows = transform.Cast<Transform>().OrderByDescending(t => t.localPosition.y).ThenBy(t => t.localPosition.x).ToList();
    }

    public void WrapContent()
    {
        if (!mFirstTime || onInitializeItem == null)
        {
            return;
        }
        mFirstTime = false;
        SortBasedOnScrollMovement();
        for (int i = 0; i < rows.Count; i++)
        {
            onInitializeItem(rows[i].gameObject, i, i);
        }
    }

    void Update()
    {
        WrapContent();
    }
}
