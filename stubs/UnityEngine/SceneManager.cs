// Stand-in for Unity's scene management: scenes registered by the host in build order, loaded at the end of the frame.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static int sceneCountInBuildSettings { get { return Host.SceneCount; } }
		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.SceneCount) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build settings");
			else Host.RequestScene(sceneBuildIndex);
		}
		public static void LoadScene(string sceneName)
		{
			int index = Host.SceneIndex(sceneName);
			if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			else Host.RequestScene(index);
		}

		internal static void SetActive(int index, string name) { active = new Scene { name = name, buildIndex = index }; }
		internal static void RaiseLoaded()
		{
			// Every handler gets LoadSceneMode.Single, since no additive load exists here. Unity
			// passes the mode the scene was loaded with.
			foreach (Delegate d in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
				try { ((UnityAction<Scene, LoadSceneMode>)d)(active, LoadSceneMode.Single); }
				catch (Exception e) { Host.Report(e); }
		}
		internal static void Reset() { active = new Scene(); sceneLoaded = null; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
