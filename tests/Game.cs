/*
 * Runs the game for xUnit tests through the static Host. Start resets the host with in-memory
 * prefs, lets the caller seed PlayerPrefs, registers the scenes, starts, and steps three frames.
 * The other helpers wait game time, tap, look objects up by name, capture printed output and check
 * the exceptions the host collected. The assembly attribute runs tests one at a time, since every
 * test drives the same static Host and Unity classes.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Starts the game as the start does (same scenes, same wiring), with prefs in memory.</summary>
	public static class Game
	{
		public static void Start(Action<int> prefs = null)
		{
			Host.Reset(null);
			// Called after Host.Reset and before Scenes.Register, so the seeded values are in
			// place when the first scene starts. The int argument passed is 0.
			prefs?.Invoke(0);
			Scenes.Register();
			Host.Start();
			Host.Step(3);
		}

		public static string Scene { get { return SceneManager.GetActiveScene().name; } }

		public static void Wait(float seconds) { Host.Run(seconds); }

		public static void Tap(string name)
		{
			Assert.True(Device.Tap(name), "no active " + name);
			Host.Step();
		}

		public static T Find<T>(string name) where T : Component
		{
			GameObject go = Host.Find(name, true);
			Assert.NotNull(go);
			return go.GetComponent<T>();
		}

		public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

		public static bool Active(string name) { return Host.Find(name, false) != null; }

		/// <summary>What the game prints (sounds, logs, analytics, ads, reports) while act runs.</summary>
		public static string Heard(Action act)
		{
			System.IO.TextWriter was = Console.Out;
			var heard = new System.IO.StringWriter();
			Console.SetOut(heard);
			// The finally puts the console back even when act throws, so a failing assert inside
			// act does not leave output captured.
			try { act(); } finally { Console.SetOut(was); }
			return heard.ToString();
		}

		public static void NoExceptions() { Assert.Empty(Host.Exceptions.Select(e => e.ToString())); }
	}
}
