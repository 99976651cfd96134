// Stand-in for Unity's Object: names, destroy at the end of the frame, destroyed objects equal to null, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other == null ? IsNull(this) : ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t <= 0f) Host.destroyQueue.Add(obj);
			else Host.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed) found.Add(t);
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, null, null, parent, false); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation, null, true); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, position, rotation, parent, true); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, null, true); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldPlaced)
		{
			// An original that is neither a GameObject nor a Component fails here with a cast
			// error, and a null one with NullReferenceException. Unity instead copies any Object
			// and throws ArgumentException for null.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c) RemapFields(c, map);
			copy.transform.parentTransform = null;
			if (parent != null) copy.transform.SetParent(parent, false);
			if (worldPlaced) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			Host.Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = (GameObject)source.MemberwiseClone();
			go.Reset();
			map[source] = go;
			go.components = new List<Component>();
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				// Each field is copied as it stands, private and unserialized ones too, whereas
				// Unity's Instantiate copies only serialized fields and leaves the others at their
				// initial values.
				var cc = (Component)c.MemberwiseClone();
				cc.Reset();
				cc.gameObject = go;
				map[c] = cc;
				go.components.Add(cc);
			}
			Transform t = go.transform;
			t.children = new List<Transform>();
			foreach (Transform child in source.transform.children)
			{
				if (child.destroyed) continue;
				GameObject cgo = CopyHierarchy(child.gameObject, map);
				cgo.transform.parentTransform = t;
				t.children.Add(cgo.transform);
			}
			Host.Register(go);
			return go;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					bool engineField = type.Assembly == typeof(Object).Assembly;
					// Fields holding plain class instances are not copied. That covers anything
					// other than Objects, events, arrays and lists, and such instances stay shared
					// between original and copy. Unity gives the clone its own copy of each
					// serialized one.
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					else if (v is Events.UnityEventBase ev) f.SetValue(c, ev.Copy());
					else if (v is Array arr && !engineField)
					{
						var copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType && !engineField)
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, copy);
					}
				}
		}

		internal virtual void Reset() { destroyed = false; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; public int order; }
}
