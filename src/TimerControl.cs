/*
 * Counts time for a coroutine and fires callbacks along the way. Timer runs until the elapsed time
 * on the TimerControl reaches AllTime, calls _delayAction once and _updateAction on every step
 * once the elapsed time passes DelayTime, then calls _onComplete. Setting overTimer ends the count
 * early and still calls _onComplete, while stop ends it with no further callback. Elapsed time
 * lives on the instance, so passing the same one to Timer again continues from where it stopped.
 */
using UnityEngine;
using System.Collections;

public class TimerControl
{
    /// <summary>
    /// 是否结束计时器
    /// </summary>
    public bool overTimer;
    /// <summary>
    /// 计时是有无视时间缩放
    /// </summary>
    public bool IgnoreTimeScale;

    /// <summary>
    /// 总时间
    /// </summary>
    public float AllTime;
    /// <summary>
    /// 延迟触发进度
    /// </summary>
    public float DelayPercent;

    private float DelayTime;
    public float deltaTime;
    /// <summary>
    /// 停止协程
    /// </summary>
    public bool stop = false;

    /// <summary>
    /// 构造函数(延迟百分比)
    /// </summary>
    /// <param name="_ignoreTimeScale">是否无视时间缩放计时</param>
    /// <param name="_allTime">延迟总时间</param>
    /// <param name="_delayPercent">委托触发时间百分比</param>
    public TimerControl(bool _ignoreTimeScale, float _allTime, float _delayPercent)
    {
        IgnoreTimeScale = _ignoreTimeScale;
        AllTime = _allTime;
        DelayPercent = _delayPercent;
        // The delay is a fraction of the total: AllTime 2 with DelayPercent 0.25 gives 0.5 s.
        DelayTime = AllTime * DelayPercent;
        deltaTime = 0;
        overTimer = false;
    }

    /// <summary>
    /// 构造函数（直接延迟时间）
    /// </summary>
    /// <param name="_allTime"></param>
    /// <param name="_delayTime"></param>
    public TimerControl(float _allTime, float _delayTime = 0f)
    {
        // This form always counts scaled time.
        IgnoreTimeScale = false;
        AllTime = _allTime;
        DelayTime = _delayTime;
        deltaTime = 0;
        overTimer = false;
    }

    /// <summary>
    /// 计时协程
    /// </summary>
    /// <param name="timerControl">定时器控制类</param>
    /// <param name="_delayAction">延迟调用</param>
    /// <param name="_updateAction">在计时器创建计时计时时每次刷新调用</param>
    /// <param name="_onComplete">计时结束调用</param>
    /// <returns></returns>
    public static IEnumerator Timer(TimerControl timerControl, System.Action _delayAction, System.Action _updateAction, System.Action _onComplete)
    {
        while (timerControl.deltaTime < timerControl.AllTime && timerControl.overTimer == false)
        {
            if (timerControl.stop) yield break;
            // The comparison is strict, so with DelayTime 0 the delayed action first runs on the
            // second step, after one frame's time has been added.
            if (timerControl.deltaTime > timerControl.DelayTime && _delayAction != null) { _delayAction.Invoke(); _delayAction = null; }
            if (_updateAction != null && timerControl.deltaTime > timerControl.DelayTime) { _updateAction(); }
            yield return new WaitForEndOfFrame();
            // Time is added after the end-of-frame wait, from unscaled or scaled delta as chosen;
            // with scaled time and a time scale of 0, it does not advance.
            timerControl.deltaTime += timerControl.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        }
        if (_onComplete != null) { _onComplete(); }
    }
}
