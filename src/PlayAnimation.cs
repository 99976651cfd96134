/*
 * Serializable data: an int index plus an array of clip-and-delay entries.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayAnimation {
    public int targetAnimNum;
	public AnimationHelper []animation;
}

[System.Serializable]
public class AnimationHelper
{
	public float delay;
	public AnimationClip animations;
}
