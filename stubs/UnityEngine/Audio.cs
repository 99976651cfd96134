// Stand-in for Unity's audio and legacy animation: nothing is heard or moved; every clip played is written
// to standard output, and animation states hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		float stopsAt = -1f, oneShotStopsAt = -1f;
		bool playing;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;

		public bool isPlaying { get { return (playing && (loop || clip == null || Time.unscaledTime < stopsAt)) || Time.unscaledTime < oneShotStopsAt; } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			stopsAt = Time.unscaledTime + clip.length;
			Console.WriteLine("\u266a " + clip.name + (loop ? " (loop)" : "") + (volume <= 0f || mute ? " (muted)" : ""));
		}
		public void Stop() { playing = false; oneShotStopsAt = -1f; }
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot == null) return;
			oneShotStopsAt = Math.Max(oneShotStopsAt, Time.unscaledTime + oneShot.length);
			Console.WriteLine("\u266a " + oneShot.name + (volume * volumeScale <= 0f || mute ? " (muted)" : ""));
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float speed = 1f, weight, normalizedTime, time;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			foreach (AnimationState s in states.Values) if (s.layer == this[animation].layer) s.enabled = false;
			AnimationState state = this[animation];
			state.enabled = true;
			state.weight = 1f;
			if (state.speed < 0f && state.normalizedTime <= 0f) state.normalizedTime = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.normalizedTime = 0f; } }
		public void Stop(string name) { this[name].enabled = false; this[name].normalizedTime = 0f; }
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public string currentState;
		public void CrossFade(string stateName, float normalizedTransitionDuration) { currentState = stateName; }
		public void Play(string stateName) { currentState = stateName; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
