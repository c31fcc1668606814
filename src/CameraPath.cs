/*
 * Moves this object along a Bezier curve built from four points while facing lookTarget, and draws
 * that curve with a LineRenderer. Update rebuilds the curve each frame from a fixed start point
 * through test1 and test2 to target and writes sampled points into the line. The TestRun and
 * RunBack coroutines, started from OnGUI buttons, read that shared curve to travel forward or
 * backward over time seconds, so Update must have run at least once before either starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EffectDelay
{
	public ParticleSystem ps;

	public float delay;
}
public class CameraPath : MonoBehaviour
{
	public LineRenderer line;

	public Transform target;

	public Transform test1;

	public Transform test2;

	public Transform lookTarget;

	public float time;

	public List<EffectDelay> effects = new List<EffectDelay>();

	public AnimationCtrl anim;

	public AnimationName animName;

	public float animDelay;

	private Bezier bezier;

	public void Update()
	{
		this.bezier = new Bezier(new Vector3(0f, 8f, -8f), this.test1.position, this.test2.position, this.target.position);
		// Samples t = 0, 0.01 … 0.99 into indices 0 to 99, so the line needs at least 100
		// positions.
		for (int i = 0; i < 100; i++)
		{
			Vector3 pointAtTime = this.bezier.GetPointAtTime((float)i * 0.01f);
			this.line.SetPosition(i, pointAtTime);
		}
	}

	public void OnGUI()
	{
		if (GUILayout.Button("test run", new GUILayoutOption[0]))
		{
			base.StartCoroutine(this.TestRun());
		}
		if (GUILayout.Button("Back run", new GUILayoutOption[0]))
		{
			base.StartCoroutine(this.RunBack());
		}
	}

	/// <summary>
	/// Steps the curve parameter by each frame's delta divided by time, activating each effect once
	/// its delay has passed, then snaps to target's position because the last step can stop short
	/// of t = 1.
	/// </summary>
	public IEnumerator TestRun()
	{
		float delateTime = 0f;
		// With time = 2 at about 60 frames per second this runs roughly 120 frames, with t going
		// from 0 to about 1.
		while (delateTime <= this.time)
		{
			Vector3 targetP = this.bezier.GetPointAtTime(delateTime / this.time);
			int i = 0;
			while (i < this.effects.Count)
			{
				if (delateTime > this.effects[i].delay)
				{
					this.effects[i].ps.gameObject.SetActive(true);
					// Activated effects are removed from the list for good, so later runs do not
					// activate them again.
					this.effects.Remove(this.effects[i]);
				}
				i++;
			}
			base.transform.position = targetP;
			base.transform.LookAt(this.lookTarget);
			delateTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		base.transform.position = this.target.position;
		base.transform.LookAt(this.lookTarget);
		yield break;
	}

	/// <summary>
	/// Mirrors TestRun from t = 1 down to 0 without touching effects, ending exactly on the curve's
	/// start point.
	/// </summary>
	public IEnumerator RunBack()
	{
		float delateTime = this.time;
		while (delateTime >= 0f)
		{
			Vector3 targetP = this.bezier.GetPointAtTime(delateTime / this.time);
			base.transform.position = targetP;
			base.transform.LookAt(this.lookTarget);
			delateTime -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		base.transform.position = this.bezier.GetPointAtTime(0f);
		base.transform.LookAt(this.lookTarget);
		yield break;
	}
}
