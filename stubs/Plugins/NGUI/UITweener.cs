// Stands in for NGUI's UITweener, the base of the Tween* components: runs its factor from 0 to 1 (or back) over
// duration after delay, applies it each frame, and when a Once tween ends disables itself and fires onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        /// <summary>
        /// NGUI's Method also has EaseOut, EaseInOut, BounceIn and BounceOut; this stub stops at
        /// EaseIn.
        /// </summary>
        EaseIn
    }

    public enum Style
    {
        Once,
        /// <summary>
        /// NGUI's Style also has PingPong; this stub has only Once and Loop.
        /// </summary>
        Loop
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;
    private bool forward = true;
    private bool started;
    private float delayLeft;

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.style = Style.Once;
        comp.duration = duration;
        comp.factor = 0f;
        comp.forward = true;
        comp.started = false;
        comp.enabled = true;
        return comp;
    }

    public void AddOnFinished(EventDelegate.Callback call)
    {
        onFinished.Add(new EventDelegate(call));
    }

    public void AddOnFinished(EventDelegate del)
    {
        onFinished.Add(del);
    }

    public void Play(bool forward = true)
    {
        this.forward = forward;
        started = false;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        started = false;
        Apply();
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            started = true;
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= delta;
            return;
        }
        float step = duration > 0f ? delta / duration : 1f;
        factor += forward ? step : -step;
        if (style == Style.Loop)
        {
            factor = Mathf.Repeat(factor, 1f);
            Apply();
            return;
        }
        if (forward ? factor < 1f : factor > 0f)
        {
            Apply();
            return;
        }
        factor = Mathf.Clamp01(factor);
        Apply();
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    private void Apply()
    {
        // EaseIn squares the factor here, while NGUI's uses 1 - sin(π/2 × (1 - factor)).
        OnUpdate(method == Method.EaseIn ? factor * factor : factor);
    }

    protected abstract void OnUpdate(float value);
}
