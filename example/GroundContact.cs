// Host side, not game code: the stand-in computes no contacts, so this plays physics' part for the ground. Each fixed
// step it keeps every moving rigidbody from sinking below the top of the solid "ground" box under it, and sends
// OnCollisionEnter / Stay / Exit (normal up) between the body and the ground as physics would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	public class GroundContact : MonoBehaviour
	{
		const float Skin = 0.05f;
		readonly Dictionary<Rigidbody, GameObject> touching = new Dictionary<Rigidbody, GameObject>();

		void FixedUpdate()
		{
			BoxCollider[] grounds = GameObject.FindGameObjectsWithTag("ground").Select(g => g.GetComponent<BoxCollider>())
				.Where(b => b != null && b.enabled && !b.isTrigger).ToArray();
			foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
			{
				if (body.isKinematic) continue;
				Vector3 p = body.transform.position;
				BoxCollider under = null;
				float top = 0f;
				foreach (BoxCollider box in grounds)
				{
					Bounds b = box.bounds;
					float boxTop = b.center.y + b.size.y / 2f;
					// A fast fall may have passed the top in one step: look a little deeper than the box itself.
					float depth = Mathf.Max(b.size.y, -body.velocity.y * Time.fixedDeltaTime * 2f);
					bool over = Mathf.Abs(p.x - b.center.x) <= b.size.x / 2f && Mathf.Abs(p.z - b.center.z) <= b.size.z / 2f;
					if (over && p.y <= boxTop + Skin && p.y >= boxTop - depth && (under == null || boxTop > top)) { under = box; top = boxTop; }
				}
				touching.TryGetValue(body, out GameObject before);
				if (under != null && body.velocity.y <= 0f)
				{
					body.transform.position = new Vector3(p.x, Mathf.Max(p.y, top), p.z);
					float impact = -body.velocity.y * body.mass;
					body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
					string phase = before == under.gameObject ? "Stay" : "Enter";
					if (before != null && before != under.gameObject) Send(body.gameObject, before, "Exit", top, 0f);
					touching[body] = under.gameObject;
					Send(body.gameObject, under.gameObject, phase, top, impact);
				}
				else if (before != null)
				{
					touching.Remove(body);
					Send(body.gameObject, before, "Exit", top, 0f);
				}
			}
			foreach (Rigidbody gone in touching.Keys.Where(b => b == null).ToList()) touching.Remove(gone);
		}

		static void Send(GameObject body, GameObject ground, string phase, float top, float impact)
		{
			Vector3 point = new Vector3(body.transform.position.x, top, body.transform.position.z);
			body.SendMessage("OnCollision" + phase, Contact(ground, point, Vector3.up, impact), SendMessageOptions.DontRequireReceiver);
			if (ground) ground.SendMessage("OnCollision" + phase, Contact(body, point, -Vector3.up, impact), SendMessageOptions.DontRequireReceiver);
		}

		static Collision Contact(GameObject other, Vector3 point, Vector3 normal, float impact)
		{
			return new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point, normal = normal } }, impulse = normal * impact };
		}
	}
}
