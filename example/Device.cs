// The person at the device: taps, typing, touchpad drags, keys, touches between the player and tagged objects
// (the messages physics would send), and reading the screen. The start and the tests act through it.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static class Device
	{
		/// <summary>Taps the active object of that name as a finger would: pointer down, up, click, then its button or toggle.</summary>
		public static bool Tap(string name)
		{
			GameObject go = Host.Find(name, false);
			if (go == null) { Console.WriteLine("[no active object named " + name + "]"); return false; }
			var pointer = new PointerEventData { position = go.transform.position };
			foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(pointer);
			foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(pointer);
			foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(pointer);
			Button button = go.GetComponent<Button>();
			if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
			return true;
		}

		public static void Type(string name, string text)
		{
			GameObject go = Host.Find(name, false);
			if (go != null && go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = text;
			else Console.WriteLine("[no input field named " + name + "]");
		}

		/// <summary>Drags the touchpad by dx a frame for the given frames, then lifts the finger.</summary>
		public static void Drag(float dx, int frames)
		{
			Touchpad pad = UnityEngine.Object.FindObjectOfType<Touchpad>();
			if (pad == null) { Console.WriteLine("[no touchpad on screen]"); return; }
			var pointer = new PointerEventData { delta = new Vector2(dx, 0f) };
			pad.OnPointerDown(pointer);
			for (int i = 0; i < frames; i++)
			{
				pad.OnDrag(pointer);
				Host.Step();
			}
			pad.OnPointerUp(pointer);
		}

		public static GameObject Player()
		{
			MovementController rider = UnityEngine.Object.FindObjectOfType<MovementController>();
			return rider != null ? rider.gameObject : GameObject.FindGameObjectWithTag("Player");
		}

		/// <summary>The player touches the nearest active object of the tag: trigger messages when either collider is a
		/// trigger, else collision messages, sent to both objects as physics would.</summary>
		public static bool Touch(string tag, string phase = "Enter")
		{
			GameObject player = Player();
			GameObject other = player == null ? null : GameObject.FindGameObjectsWithTag(tag)
				.OrderBy(g => (g.transform.position - player.transform.position).sqrMagnitude).FirstOrDefault();
			if (other == null) { Console.WriteLine("[nothing tagged " + tag + " to touch]"); return false; }
			Touch(player, other, phase);
			return true;
		}

		public static void Touch(GameObject a, GameObject b, string phase = "Enter")
		{
			bool trigger = IsTrigger(a) || IsTrigger(b);
			if (trigger)
			{
				a.SendMessage("OnTrigger" + phase, Collider(b), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTrigger" + phase, Collider(a), SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				a.SendMessage("OnCollision" + phase, Contact(b, a), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnCollision" + phase, Contact(a, b), SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool IsTrigger(GameObject go) { Collider c = go.GetComponent<Collider>(); return c != null && c.isTrigger; }
		static Collider Collider(GameObject go) { return go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>(); }
		static Collision Contact(GameObject other, GameObject self)
		{
			Vector3 normal = (self.transform.position - other.transform.position).normalized;
			return new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position, normal = normal } }, impulse = normal };
		}

		/// <summary>Every active Text with its object name, as the screen shows them.</summary>
		public static void ShowScreen()
		{
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
				Console.WriteLine("  " + t.name + ": " + t.text);
		}

		/// <summary>A field or property of a component on the named object (inactive ones too).</summary>
		public static object Field(string objectName, string component, string member)
		{
			GameObject go = Host.Find(objectName, true);
			Component c = go?.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
			if (c == null) return "[no " + component + " on " + objectName + "]";
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, all);
				if (f != null) return f.GetValue(c);
				PropertyInfo p = t.GetProperty(member, all);
				if (p != null) return p.GetValue(c);
			}
			return "[no " + member + " on " + component + "]";
		}
	}
}
