// Stands in for NGUI's TweenColor: tweens the colour of the object's widget.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        comp.from = widget != null ? widget.color : Color.white;
        comp.to = color;
        return comp;
    }

    protected override void OnUpdate(float value)
    {
        // Only a UIWidget here; NGUI's also tweens renderers and lights.
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = Color.Lerp(from, to, value);
        }
    }
}
