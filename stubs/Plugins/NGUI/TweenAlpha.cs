// Stands in for NGUI's TweenAlpha: tweens the alpha of the object's widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        comp.from = widget != null ? widget.alpha : 1f;
        comp.to = alpha;
        return comp;
    }

    protected override void OnUpdate(float value)
    {
        // Only the object's UIWidget; NGUI's finds any UIRect, panels included.
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, value);
        }
    }
}
