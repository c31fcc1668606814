/*
 * Plays effects timed to animation clips: each entry whose clip name matches starts its own
 * coroutine, which waits and then plays that entry's effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationEffect : MonoBehaviour
{
    [System.Serializable]
    public class AnimationEffctInfo
    {
        public AnimationClip animClip;
        public float delay;
        public EffectCtrl effect;
    }

    public List<AnimationEffctInfo> info;

    public void PlayEffect(string name)
    {
        foreach (var _info in info)
        {
            if (_info.animClip.name == name)
            {
                StartCoroutine(AnimEffectPlay(_info));
            }
        }
    }

    IEnumerator AnimEffectPlay(AnimationEffctInfo _info)
    {
        // delay is a fraction of the clip length, so a 2 s clip with delay 0.5 waits 1 s.
        float time = _info.animClip.length * _info.delay;
        yield return new WaitForSeconds(time);
        _info.effect.PlayEffect();
    }

}
