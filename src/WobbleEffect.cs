using UnityEngine;

/// <summary>
/// Pulses the object's scale: every dur seconds it swells to wobbleAmount times its starting scale
/// and settles back, for as long as the component lives.
/// </summary>
public class WobbleEffect : MonoBehaviour {

	/// <summary>
	/// Seconds per pulse.
	/// </summary>
	public float dur = 0.5f;
	/// <summary>
	/// Scale factor at the top of a pulse; 1.5 swells to one and a half times the size.
	/// </summary>
	public float wobbleAmount = 1.5f;

	Vector3 actualScale;
	float timer;

	void Awake()
	{
		actualScale = transform.localScale;
	}

	void Update()
	{
		if (dur <= 0)
		{
			return;
		}
		timer = Mathf.Repeat(timer + Time.deltaTime, dur);
		// A half sine over each pulse: 1 at its start and end, wobbleAmount halfway through.
		float factor = Mathf.Lerp(1f, wobbleAmount, Mathf.Sin(Mathf.PI * timer / dur));
		transform.localScale = actualScale * factor;
	}

	void OnDisable()
	{
		// Leaves the object at its own size when the pulse stops.
		transform.localScale = actualScale;
	}
}
