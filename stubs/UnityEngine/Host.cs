// Stand-in host: the one class through which the start (example/) and the tests play Unity's part:
// registering scenes, stepping frames, setting input, quitting. Unity has no such class; src/ never uses it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float at, rate; }

		static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingScene = -1;
		static float fixedTime;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public const float FrameTime = 1f / 60f;
		public static readonly Dictionary<string, int> Layers = new Dictionary<string, int> { { "Default", 0 } };
		/// <summary>Exceptions thrown by game code, logged and passed over as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool Quitting { get; private set; }

		/// <summary>Forgets every object, scene, timer and input state: a fresh engine. Prefs are kept in prefsFile (none: in memory).</summary>
		public static void Reset(string prefsFile)
		{
			foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
			foreach (GameObject go in objects) go.destroyed = true;
			objects = new List<GameObject>();
			destroyQueue.Clear(); delayedDestroys.Clear(); invokes.Clear(); scenes.Clear(); Exceptions.Clear();
			pendingScene = -1; fixedTime = 0f; loading = false; Quitting = false;
			Time.Reset();
			Input.Reset();
			SceneManager.Reset();
			PlayerPrefs.Open(prefsFile);
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneCount { get { return scenes.Count; } }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return scenes[index].Key; }
		internal static void RequestScene(int index) { pendingScene = index; }

		/// <summary>Loads the first registered scene at once, as the player starts.</summary>
		public static void Start() { LoadPendingScene(0); }

		/// <summary>A template object that is no part of a scene (a prefab): never woken, never found; Instantiate clones it.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static AudioClip Clip(string name, float seconds) { return new AudioClip { name = name, length = seconds }; }
		public static Sprite Sprite(string name) { return new Sprite { name = name }; }
		public static Texture Texture(string name) { return new Texture { name = name }; }
		public static Material Material(string name) { return new Material { name = name }; }

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void SetMouseButton(int button, bool down) { Input.SetMouse(button, down); }

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }
		public static void Run(float seconds) { Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3))); }

		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			CallStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			CallAll("Update");
			RunInvokes();
			ResumeCoroutines(false);
			CallAll("LateUpdate");
			ResumeCoroutines(true);
			EndFrame();
			Input.EndFrame();
		}

		/// <summary>OnApplicationQuit on every live component, then the prefs are saved.</summary>
		public static void Quit()
		{
			Quitting = true;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>The first object of that name, active in the hierarchy unless includeInactive.</summary>
		public static GameObject Find(string name, bool includeInactive)
		{
			return LiveObjects().FirstOrDefault(g => g.name == name && (includeInactive || g.activeInHierarchy));
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.Live).ToList(); }
		static List<MonoBehaviour> Behaviours() { return LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList(); }

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		// Calls a message method if the behaviour has one; a method returning IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = withArg ? Find(b.GetType(), name, 1) : null;
			object[] args = m != null ? new[] { arg } : null;
			m = m ?? Find(b.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (Exception e) { Report(e); }
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool withArg, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) received |= Call(b, name, arg, withArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.Live && b.gameObject.activeInHierarchy; }

		static void CallStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && Runs(b) && !Doomed(b)) { b.started = true; Call(b, "Start"); }
		}

		// Destroyed during Awake (a duplicate singleton): Unity never calls its Start.
		static bool Doomed(Component c)
		{
			if (destroyQueue.Contains(c)) return true;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (destroyQueue.Contains(t.gameObject)) return true;
			return false;
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Runs(b)) Call(b, name);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => Time.time >= i.at).ToList())
			{
				i.at += Math.Max(i.rate, 1e-4f);
				if (!i.target.destroyed && i.target.gameObject.activeInHierarchy) Call(i.target, i.method);
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine c in b.coroutines.ToList())
				{
					if (c.done || !b.gameObject.activeInHierarchy || b.destroyed) continue;
					if (c.Ready(endOfFrame)) c.Advance();
					if (c.done) b.coroutines.Remove(c);
				}
		}

		static void EndFrame()
		{
			foreach (var d in delayedDestroys.Where(d => Time.time >= d.Key).ToList())
			{
				delayedDestroys.Remove(d);
				destroyQueue.Add(d.Value);
			}
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingScene >= 0) LoadPendingScene(pendingScene);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList())
					if (c is Transform) c.destroyed = true; else DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (o is Component comp)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp is MonoBehaviour b && b.gameObject.Live)
				{
					if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
					b.coroutines.Clear();
					invokes.RemoveAll(i => i.target == b);
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void LoadPendingScene(int index)
		{
			pendingScene = -1;
			foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.keptOnLoad)) DestroyNow(go);
			Console.WriteLine("[scene] " + scenes[index].Key);
			SceneManager.SetActive(index, scenes[index].Key);
			int first = objects.Count;
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (GameObject go in objects.Skip(first).Where(g => g.Live && g.transform.parent == null).ToList()) Wake(go);
			SceneManager.RaiseLoaded();
		}

		// Awake then OnEnable on the object and its children that are active in the hierarchy.
		internal static void Wake(GameObject go)
		{
			if (!go.Live || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) WakeComponent(c);
			foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour m) Call(m, "Awake"); }
			if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy) SetEnabled(b, true);
		}

		// OnDisable on the object and its children, whose coroutines stop.
		internal static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour b)
				{
					b.StopAllCoroutines();
					if (b.onEnableCalled) SetEnabled(b, false);
				}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void SetEnabled(Behaviour b, bool on)
		{
			if (!b.awoken) { WakeComponent(b); return; }
			b.onEnableCalled = on;
			if (b is MonoBehaviour m) Call(m, on ? "OnEnable" : "OnDisable");
		}
	}
}
