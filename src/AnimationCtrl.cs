/*
 * Plays legacy Animation clips looked up by resource ID through CoreStaticDataManager, with
 * optional callbacks partway through a clip and at its end. The ID-based overloads resolve a clip
 * name and pass it to the private AnimPlay or AnimPlayAction. Those stop whatever is running,
 * restart the named clip and arm the callbacks. The delay callback is counted in Update with
 * scaled time, while IgnoreTimeScalePlay samples its clip by real time.
 */
using UnityEngine;
using System.Collections;
public class AnimationCtrl : MonoBehaviour
{
	public Animation anim;

	public Transform boneTransform;

	public Vector3 boneNormalPoint;
	public void Awake()
	{
		// An Animation set in the inspector is kept, and only a missing one is fetched from this
		// GameObject.
		if (anim == null)
		{
			anim = gameObject.GetComponent<Animation>();
		}
		animEffect = GetComponent<AnimationEffect>();
	}
	[ContextMenu("Set Bone Transform")]
	public void SetBoneTransform()
	{
		// Run from the inspector context menu, this finds the child named Bip001 and records its
		// local position.
		boneTransform = transform.FindChild("Bip001");
		boneNormalPoint = boneTransform.localPosition;
	}
	public IEnumerator AnimPlayPartial(string _animName)
	{
		anim.Play(_animName);
		yield return new WaitForSeconds(0.01f);

		anim.Stop();
	}
	public float GetAnimTime(int _animID)
	{
		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;
		return anim[_animName].length;
	}



	public bool AnimPlay(int _animID, float _speed, WrapMode _type)
	{
		// ID 0 means no clip, so nothing plays and false is returned.
		if (_animID == 0)
		{
			return false;
		}

		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;

		return AnimPlay(_animName, _speed, 0, null, null, _type);
	}

	public bool AnimPlayOnce(string _animName, System.Action _onComplete)
	{
		return AnimPlay(_animName, 1, 0, null, _onComplete, WrapMode.Once);
	}

	public bool AnimPlayOnce(int _animID, float _delayPercent,
		System.Action _delayAction, System.Action _onComplete)
	{
		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;
		// This overload tests the resolved name for null instead of testing the ID for 0.
		if (_animName == null)
		{
			return false;
		}
		return AnimPlay(_animName, 1, _delayPercent, _delayAction, _onComplete, WrapMode.Once);
	}

	public bool AnimPlayOnce(int _animID, System.Action _onComplete = null)
	{
		if (_animID == 0)
		{
			return false;
		}

		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;

		return AnimPlay(_animName, 1, 0, null, _onComplete, WrapMode.Once);
	}

	public bool AnimPlayOnceAction(int _animID, System.Action _onComplete)
	{
		if (_animID == 0)
		{
			return false;
		}

		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;

		return AnimPlayAction(_animName, 1, 0, null, _onComplete, WrapMode.Once);
	}

	public bool AnimPlayOnce(int _animID, System.Action _onComplete, float _speed)
	{
		if (_animID == 0)
		{
			return false;
		}

		string _animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;

		return AnimPlay(_animName, _speed, 0, null, _onComplete, WrapMode.Once);
	}

	public IEnumerator IgnoreTimeScalePlay(int _animID, float _speed, System.Action _onComplete, float _delay, System.Action _onDelayAction, WrapMode _wrapMode)
	{
		if (_animID == 0)
		{
			yield break;
		}
		string animName = CoreStaticDataManager.instance.GetResourceById(_animID).str_ResourceName;
		yield return StartCoroutine(IgnoreTimeScalePlay(animName, _speed, _onComplete, _delay, _onDelayAction, _wrapMode));
	}


	public IEnumerator IgnoreTimeScalePlay(string _animName, float _speed, System.Action _onComplete, float _delay, System.Action _onDelayAction, WrapMode _wrapMode)
	{
		AnimationState _currState = GetComponent<Animation>()[_animName.ToString()];

		if (_currState == null)
		{
			Debug.LogWarning(this.anim.gameObject.name + " cont find the animation:" + _animName);

			yield break;
		}

		_currState.wrapMode = _wrapMode;

		bool isPlaying = true;

		float _progressTime = 0;
		float _timeAtLastFrame = 0;
		float _timeAtCurrentFrame = 0;
		float deltaTime = 0;

		anim.Play(_animName.ToString());
		// Progress comes from realtimeSinceStartup differences, so it keeps advancing while
		// Time.timeScale is 0. A 1-second clip at _speed 2 ends after about 0.5 real seconds.
		_timeAtLastFrame = Time.realtimeSinceStartup;
		while (isPlaying)
		{
			_timeAtCurrentFrame = Time.realtimeSinceStartup;
			deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
			_timeAtLastFrame = _timeAtCurrentFrame;

			_progressTime += deltaTime * _speed;

			_currState.normalizedTime = _progressTime / _currState.length;
			anim.Sample();

			// _delay is a normalized fraction of the clip, and the action is cleared after it
			// fires so it runs once.
			if (_currState.normalizedTime > _delay && _onDelayAction != null)
			{
				_onDelayAction();
				_onDelayAction = null;
			}

			if (_progressTime >= _currState.length)
			{
				// A looping clip restarts its progress and never leaves the loop, so _onComplete
				// is reached only for other wrap modes.
				if (_currState.wrapMode == WrapMode.Loop)
				{
					_progressTime = 0;
				}
				else
				{
					isPlaying = false;
				}
			}

			yield return new WaitForEndOfFrame();
		}
		if (_onComplete != null)
		{
			_onComplete();
		}
	}

	AnimationEffect animEffect;
	float m_delayActionTime;
	float m_delayActionTimeDelta;
	System.Action m_delayAction;
	void Update()
	{
		// Fires the pending delay action once its scaled-time counter passes the target set in
		// AnimPlay or AnimPlayAction.
		if (m_delayAction != null)
		{
			m_delayActionTimeDelta += Time.deltaTime;
			if (m_delayActionTime < m_delayActionTimeDelta)
			{
				m_delayAction();
				m_delayAction = null;
			}
		}
	}
	bool AnimPlay(string _animName, float _speed, float _delayPercent, System.Action _delayAction, System.Action _onComplete, WrapMode _type)
	{
		AnimationState _currState = anim[_animName];
		if (_currState == null)
		{
			Debug.LogWarning(this.anim.gameObject.name + " con't find the animation:" + _animName);

			return false;
		}

		// Clearing the delay action and stopping every coroutine on this component cancels the
		// previous clip's pending callbacks, WaitAinmComplete included.
		m_delayAction = null;
		StopAllCoroutines();
		_currState.wrapMode = _type;
		_currState.speed = _speed;
		anim.Stop();
		anim.Play(_animName);
		if (animEffect != null)
		{
			animEffect.PlayEffect(_animName);
		}
		if (_delayAction != null)
		{
			m_delayActionTimeDelta = 0;
			// The delay is a fraction of the clip length in seconds, whatever _speed is, so a
			// 2-second clip with _delayPercent 0.5 fires just after 1 second.
			m_delayActionTime = _currState.length * _delayPercent;
			m_delayAction = _delayAction;
		}
		if (_onComplete != null)
		{
			StartCoroutine(WaitAinmComplete(_currState, _onComplete));
		}
		return true;
	}
	IEnumerator WaitAinmComplete(AnimationState _animState, System.Action _action)
	{
		// Ends when the clip reaches its end or stops playing for any reason, so the callback also
		// runs if the clip is stopped by something other than AnimPlay.
		while (_animState.normalizedTime < 1f && anim.IsPlaying(_animState.name))
		{
			yield return new WaitForEndOfFrame();
		}
		_action();
	}
	bool AnimPlayAction(string _animName, float _speed, float _delayPercent
		, System.Action _delayAction, System.Action _onPlay, WrapMode _type)
	{
		AnimationState _currState = anim[_animName];

		if (_currState == null)
		{
			Debug.LogWarning(this.anim.gameObject.name + " con't find the animation:" + _animName);

			return false;
		}
		m_delayAction = null;
		StopAllCoroutines();
		_currState.wrapMode = _type;
		_currState.speed = _speed;
		anim.Stop();
		anim.Play(_animName);
		if (animEffect != null)
		{
			animEffect.PlayEffect(_animName);
		}
		if (_delayAction != null)
		{
			m_delayActionTimeDelta = 0;
			m_delayActionTime = _currState.length * _delayPercent;
			m_delayAction = _delayAction;
		}
		// Unlike AnimPlay, this callback runs right after the clip starts, not at its end.
		if (_onPlay != null)
		{
			_onPlay();
		}
		return true;
	}
}
