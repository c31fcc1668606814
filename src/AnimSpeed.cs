/*
 * Sets the named clip's playback speed on the assigned Animation at start, then plays it.
 */
using UnityEngine;

public class AnimSpeed : MonoBehaviour
{
	public Animation anim;

	public string animName;

	public float speed;

	private void Start()
	{
		this.anim[this.animName].speed = this.speed;
		this.anim.Play(this.animName);
	}

	private void Update()
	{
	}
}
