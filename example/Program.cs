// The start: plays Unity's part for the game in src/. It registers the scenes, starts FirstScene and runs frames;
// each line typed on standard input stands for the person at the device (see README.md for the commands).
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public const string PrefsFile = "game.prefs";
		static bool loaded; // a scene loaded at the end of a frame: Unity starts it in the next frame, before any input reaches it

		public static void Main(string[] args)
		{
			Host.Reset(PrefsFile);
			Scenes.Register();
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loaded = true;
			Host.Start();
			Host.Step();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				while (loaded) { loaded = false; Host.Step(); }
				Console.WriteLine("> " + line);
				if (!Run(line)) return;
			}
			Host.Quit();
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Carries out one command; false after quit.</summary>
		public static bool Run(string line)
		{
			string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Length > w[0].Length ? line.Substring(w[0].Length).Trim() : "";
			switch (w[0])
			{
				case "tap": Device.Tap(rest); break;
				case "type": Device.Type(w[1], w.Length > 2 ? w[2] : ""); break;
				case "drag": Device.Drag(Number(w[1]), w.Length > 2 ? int.Parse(w[2]) : 10); break;
				case "press": Host.SetKey(Key(w[1]), true); break;
				case "release": Host.SetKey(Key(w[1]), false); break;
				case "click": Host.SetMouseButton(0, true); Host.Step(); Host.SetMouseButton(0, false); break;
				case "axis": Host.SetAxis(w[1], Number(w[2])); break;
				case "touch": Device.Touch(w[1], w.Length > 2 ? w[2] : "Enter"); break;
				case "wait": Host.Run(Number(w[1])); return true;
				case "screen": Device.ShowScreen(); return true;
				case "field": Console.WriteLine("  " + Device.Field(w[1], w[2].Split(' ')[0], w[2].Split(' ')[1])); return true;
				case "quit": Host.Quit(); return false;
				default: Console.WriteLine("[unknown command " + w[0] + "]"); return true;
			}
			Host.Step();
			return true;
		}

		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
	}
}
