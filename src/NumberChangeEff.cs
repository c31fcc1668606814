/*
 * Animates an integer shown in a UIItemManager slot from orginNum up to tarNum over about 0.3 s. A
 * NumberChangeEff instance carries the manager, key and both numbers for the static coroutines,
 * which must be run through StartCoroutine on some MonoBehaviour.
 */
using UnityEngine;
using System.Collections;

public class NumberChangeEff
{
    public UIItemManager manager;
    public string key;
    public int orginNum;
    public int tarNum;

    public NumberChangeEff(UIItemManager _manager, string _key)
    {
        manager = _manager;
        key = _key;
    }

    /// <summary>
    /// 代币的数字慢动作累加
    /// </summary>
    /// <returns></returns>
    public static IEnumerator UIEffect_NumChange(NumberChangeEff _eff)
    {
        // Equal or falling values are written at once, without animation.
        if (_eff.orginNum == _eff.tarNum)
        {
            _eff.manager[_eff.key] = _eff.tarNum;
            yield break;
        }
        if (_eff.orginNum > _eff.tarNum)
        {
            _eff.manager[_eff.key] = _eff.tarNum;
            yield break;
        }

        float time = 0;
        float maxTime = 0.3f;

        while (time < maxTime)
        {
            time += Time.deltaTime;
            // Progress is elapsed time over 0.3 s times the gap, truncated. For example, from 10
            // to 40 after 0.15 s the slot shows 10 + 15 = 25. Once truncated progress reaches the
            // gap, the exact target is written and the coroutine ends.
            if ((int)(time / maxTime * (_eff.tarNum - _eff.orginNum)) >= (_eff.tarNum - _eff.orginNum))
            {
                _eff.manager[_eff.key] = _eff.tarNum;
                yield break;
            }
            _eff.manager[_eff.key] = _eff.orginNum + (int)(time / maxTime * (_eff.tarNum - _eff.orginNum));
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Same count-up, but concatStr is prefixed to each animated value.
    /// </summary>
    public static IEnumerator UIEffect_GameRewardCoinNumChange(NumberChangeEff _eff, string concatStr)
    {
        if (_eff.orginNum >= _eff.tarNum)
        {
            _eff.manager[_eff.key] = _eff.tarNum;
            yield break;
        }

        float time = 0;
        float maxTime = 0.3f;

        while (time < maxTime)
        {
            time += Time.deltaTime;
            if ((int)(time / maxTime * (_eff.tarNum - _eff.orginNum)) >= (_eff.tarNum - _eff.orginNum))
            {
                _eff.manager[_eff.key] = concatStr + _eff.tarNum;
                yield break;
            }
            _eff.manager[_eff.key] = concatStr + (_eff.orginNum + (int)(time / maxTime * (_eff.tarNum - _eff.orginNum))).ToString();
            yield return new WaitForFixedUpdate();
        }
    }
}
