// Stand-in for Unity's Time, Input, Debug, Application, Screen, LayerMask and Handheld, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f, frameDelta;
		internal static bool inFixedStep;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Advances only by the step lengths the host passes to BeginFrame, unlike Unity, where it
		/// follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float unscaledDeltaTime { get { return frameDelta; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * scale; } }
		/// <summary>
		/// Just deltaTime here, while Unity returns a smoothed value.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void BeginFrame(float dt)
		{
			frameDelta = dt;
			frameCount++;
			time += dt * scale;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			scale = 1f; frameDelta = 0f; time = unscaledTime = realtimeSinceStartup = 0f; frameCount = 0;
			fixedDeltaTime = 0.02f; inFixedStep = false;
		}
	}

	public enum KeyCode { None = 0, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static readonly HashSet<int> mouseHeld = new HashSet<int>(), mousePressed = new HashSet<int>();

		/// <summary>
		/// An axis that was never set gives 0 in this stub, while Unity throws for an axis that is
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mousePressed.Contains(button); }

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down && held.Add(key)) pressed.Add(key);
			if (!down && held.Remove(key)) released.Add(key);
		}
		internal static void SetMouse(int button, bool down)
		{
			if (down && mouseHeld.Add(button)) mousePressed.Add(button);
			if (!down) mouseHeld.Remove(button);
		}
		internal static void EndFrame() { pressed.Clear(); released.Clear(); mousePressed.Clear(); }
		internal static void Reset() { axes.Clear(); held.Clear(); EndFrame(); mouseHeld.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate = -1;
		[Obsolete("Use SceneManager.GetActiveScene")] public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		[Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		[Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable sizes here, where Unity reports the real screen.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName) { return Host.Layers.TryGetValue(layerName, out int layer) ? layer : -1; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[vibrate]"); }
	}
}
