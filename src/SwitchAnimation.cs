/*
 * Holds a character Animation reference and a set of animation clips.
 */
using UnityEngine;

public class SwitchAnimation : MonoBehaviour {
	public Animation mainCharAnimation;
	
	public AnimationClip[] animationClips;
	
	public void playAnimation(int i)
	{
	}
}
