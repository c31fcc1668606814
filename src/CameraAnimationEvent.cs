/*
 * Relays animation events to assignable callbacks; OnAnimtionDelay and OnAnimtionOver each invoke
 * their callback once and then clear it, so it fires again only if reassigned.
 */
using System;
using UnityEngine;

public class CameraAnimationEvent : MonoBehaviour
{
	public Action onAnimtionStart;

	public Action onAnimtionDelay;

	public Action onAnimtionOver;

	public void OnAnimtionDelay()
	{
		if (this.onAnimtionDelay != null)
		{
			this.onAnimtionDelay.Invoke();
			this.onAnimtionDelay = null;
		}
	}

	public void OnAnimtionOver()
	{
		if (this.onAnimtionOver != null)
		{
			this.onAnimtionOver.Invoke();
			this.onAnimtionOver = null;
		}
	}

	public void ClearEvent()
	{
		this.onAnimtionStart = null;
		this.onAnimtionDelay = null;
		this.onAnimtionOver = null;
	}
}
