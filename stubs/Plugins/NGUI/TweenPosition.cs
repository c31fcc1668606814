// Stands in for NGUI's TweenPosition: tweens the local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }

    /// <summary>
    /// No worldSpace option here, unlike NGUI's; always local.
    /// </summary>
    protected override void OnUpdate(float value)
    {
        transform.localPosition = Vector3.Lerp(from, to, value);
    }
}
