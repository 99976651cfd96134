// Small helpers the scene builders use to create objects as the editor would: named objects under a parent,
// UI elements, buttons bound to their handlers, and blank placeholder art.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Every builder starts from Obj or Ui, which name a new object, parent it without keeping
	/// world position, and set its active state. The component helpers then add one component to
	/// that object and return the component rather than the object. Art and sound are fetched from
	/// Host by the object's name.
	/// </summary>
	public static class Build
	{
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			// Passing false keeps the local transform at its defaults under the parent, so the
			// localPosition overload places it relative to that parent.
			if (parent != null) go.transform.SetParent(parent, false);
			go.SetActive(active);
			return go;
		}

		public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = localPosition;
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		public static GameObject Ui(string name, Transform parent, bool active = true)
		{
			// Giving the RectTransform at creation means the UI components added afterwards sit on
			// a RectTransform.
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent, false);
			go.SetActive(active);
			return go;
		}

		public static Text Text(string name, Transform parent, string text = "")
		{
			Text t = Ui(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(string name, Transform parent, bool active = true)
		{
			Image image = Ui(name, parent, active).AddComponent<Image>();
			image.sprite = Sprite(name);
			return image;
		}

		public static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
		{
			GameObject go = Ui(name, parent, active);
			go.AddComponent<Image>().sprite = Sprite(name);
			Button button = go.AddComponent<Button>();
			// A null handler leaves the button without a listener, so the caller can attach its
			// own afterwards.
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		public static Sprite Sprite(string name) { return Host.Sprite(name); }
		public static Texture Texture(string name) { return Host.Texture(name); }
		public static Material Material(string name) { return Host.Material(name); }
		public static AudioClip Clip(string name) { return Host.Clip(name, 1f); }

		public static Sprite[] Sprites(string prefix, int count)
		{
			var sprites = new Sprite[count];
			// For example, Sprites("Crown", 3) requests "Crown0", "Crown1", "Crown2"; a count of 0
			// returns an empty array.
			for (int i = 0; i < count; i++) sprites[i] = Sprite(prefix + i);
			return sprites;
		}

		public static T Renderer<T>(GameObject go, string material) where T : Renderer
		{
			T r = go.AddComponent<T>();
			r.sharedMaterial = Material(material);
			return r;
		}
	}
}
