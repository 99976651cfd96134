// Replacement for iTween: one component per tween on the target, advanced by Time.deltaTime in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, spring,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		easeInBounce, easeOutBounce, easeInOutBounce
	}

	public enum LoopType { none, loop, pingPong }

	enum Kind { MoveTo, RotateTo, RotateBy, ScaleTo, ShakePosition, ShakeRotation }

	Kind kind;
	Hashtable args;
	float time, delay, lookTime;
	double elapsed;
	bool isLocal, orientToPath, started, done, forward = true;
	EaseType easeType;
	LoopType loopType;
	Vector3 from, to, delta, lastOffset, lastPos;
	Quaternion baseRot, lastRot;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// With an odd number of arguments, the last one is dropped here; iTween itself logs an
		// error and returns null instead of a table.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }

	// Stops every tween on the object where it stands (no end value, no oncomplete).
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Kill();
	}

	// Path gizmo: nothing is drawn without an editor.
	public static void DrawPath(Transform[] path)
	{
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		// Only time sets the duration. A speed argument, which iTween turns into a duration, is
		// ignored here, and so are ignoretimescale, onstart and onupdate.
		tween.time = Number(clean, "time", 1f);
		tween.delay = Number(clean, "delay", 0f);
		tween.lookTime = Number(clean, "looktime", 0f);
		tween.isLocal = clean["islocal"] is bool && (bool)clean["islocal"];
		tween.orientToPath = clean["orienttopath"] is bool && (bool)clean["orienttopath"];
		tween.easeType = Parse(clean["easetype"], EaseType.easeOutExpo);
		tween.loopType = Parse(clean["looptype"], LoopType.none);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key], CultureInfo.InvariantCulture);
	}

	static T Parse<T>(object value, T fallback) where T : struct
	{
		if (value is T)
			return (T)value;
		T parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed))
			return parsed;
		return fallback;
	}

	void Update()
	{
		if (done || args == null)
			return;
		elapsed += Time.deltaTime;
		if (!started)
		{
			if (elapsed + 1e-6 < delay)
				return;
			elapsed -= delay;
			if (!Begin())
				return;
		}
		while (elapsed + 1e-6 >= time)
		{
			if (loopType == LoopType.none || time <= 0f)
			{
				Apply(1f);
				Complete();
				return;
			}
			elapsed = Math.Max(0.0, elapsed - time);
			if (loopType == LoopType.pingPong)
				forward = !forward;
		}
		float p = (float)(elapsed / time);
		Apply(forward ? p : 1f - p);
	}

	// Start values are read when the delay has passed. A running tween of the same kind on the
	// object gives way to a different one; an identical one keeps running and this one is dropped.
	bool Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || other.done || !other.started || other.kind != kind)
				continue;
			if (SameArgs(other.args, args))
			{
				Kill();
				return false;
			}
			other.Kill();
		}
		Transform tr = transform;
		switch (kind)
		{
			case Kind.MoveTo:
				from = GetPosition();
				to = Target(from, "position");
				if (args["path"] != null)
					BuildPath();
				break;
			case Kind.RotateTo:
				from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
				to = Target(from, "rotation");
				delta = new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
				break;
			case Kind.RotateBy:
				to = Target(Vector3.zero, "amount") * 360f;
				baseRot = lastRot = tr.localRotation;
				lastOffset = Vector3.zero;
				break;
			case Kind.ScaleTo:
				from = tr.localScale;
				to = Target(from, "scale");
				break;
			case Kind.ShakePosition:
				to = Target(Vector3.zero, "amount");
				from = lastPos = GetPosition();
				lastOffset = Vector3.zero;
				break;
			case Kind.ShakeRotation:
				to = Target(Vector3.zero, "amount");
				baseRot = lastRot = GetRotation();
				lastOffset = Vector3.zero;
				break;
		}
		return true;
	}

	Vector3 Target(Vector3 current, string key)
	{
		// A target value given as a Transform is ignored here, so the current value is kept.
		// iTween accepts a Transform as well as a Vector3 for position, rotation and scale.
		Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : current;
		v.x = Number(args, "x", v.x);
		v.y = Number(args, "y", v.y);
		v.z = Number(args, "z", v.z);
		return v;
	}

	void BuildPath()
	{
		List<Vector3> points = new List<Vector3>();
		if (args["path"] is Vector3[])
			points.AddRange((Vector3[])args["path"]);
		else if (args["path"] is Transform[])
			foreach (Transform node in (Transform[])args["path"])
				points.Add(node.position);
		if (points.Count == 0)
			return;
		// Starts from where the object stands, so it moves onto the path.
		if ((points[0] - from).sqrMagnitude > 1e-6f)
			points.Insert(0, from);
		path = points.ToArray();
		to = path[path.Length - 1];
	}

	void Apply(float p)
	{
		Transform tr = transform;
		float e = Ease(easeType, p);
		switch (kind)
		{
			case Kind.MoveTo:
				Vector3 pos = PointAt(e);
				if (orientToPath)
				{
					Vector3 dir = PointAt(Math.Min(e + 0.05f, 1f)) - pos;
					if (dir.sqrMagnitude > 1e-8f)
					{
						Quaternion look = Quaternion.LookRotation(dir);
						if (lookTime > 0f)
							look = Quaternion.Slerp(GetRotation(), look, Math.Min(1f, Time.deltaTime / lookTime));
						SetRotation(look);
					}
				}
				SetPosition(pos);
				break;
			case Kind.RotateTo:
				Vector3 angles = e == 1f ? to : from + delta * e;
				if (isLocal)
					tr.localEulerAngles = angles;
				else
					tr.eulerAngles = angles;
				break;
			case Kind.RotateBy:
				// Turns about the object's own axes on top of any rotation others gave it meanwhile.
				if (!Same(tr.localRotation, lastRot))
					baseRot = tr.localRotation * Quaternion.Inverse(Quaternion.Euler(lastOffset));
				lastOffset = to * e;
				tr.localRotation = baseRot * Quaternion.Euler(lastOffset);
				lastRot = tr.localRotation;
				break;
			case Kind.ScaleTo:
				tr.localScale = Mix(from, to, e);
				break;
			case Kind.ShakePosition:
				// Random offset shrinking to nothing; what others moved meanwhile is kept.
				if (!Same(GetPosition(), lastPos))
					from = GetPosition() - lastOffset;
				lastOffset = Shake(p);
				SetPosition(p >= 1f ? from : from + lastOffset);
				lastPos = GetPosition();
				break;
			case Kind.ShakeRotation:
				if (!Same(GetRotation(), lastRot))
					baseRot = GetRotation() * Quaternion.Inverse(Quaternion.Euler(lastOffset));
				lastOffset = Shake(p);
				SetRotation(p >= 1f ? baseRot : baseRot * Quaternion.Euler(lastOffset));
				lastRot = GetRotation();
				break;
		}
	}

	Vector3 Shake(float p)
	{
		float k = 1f - Math.Min(p, 1f);
		return new Vector3(UnityEngine.Random.Range(-to.x, to.x) * k, UnityEngine.Random.Range(-to.y, to.y) * k, UnityEngine.Random.Range(-to.z, to.z) * k);
	}

	// Catmull-Rom spline through the path points, the segments shared evenly over the tween.
	Vector3 PointAt(float e)
	{
		if (path == null)
			return Mix(from, to, e);
		int segments = path.Length - 1;
		if (segments == 0 || e <= 0f)
			return path[0];
		if (e >= 1f)
			return path[segments];
		float s = e * segments;
		int i = Math.Min((int)s, segments - 1);
		float u = s - i;
		// Beyond either end, the first or last point is repeated. iTween instead extrapolates a
		// control point past each end, so the curve near the ends differs slightly.
		Vector3 p0 = path[Math.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Math.Min(i + 2, segments)];
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	Vector3 GetPosition() { return isLocal ? transform.localPosition : transform.position; }
	Quaternion GetRotation() { return isLocal ? transform.localRotation : transform.rotation; }

	void SetPosition(Vector3 v)
	{
		if (isLocal)
			transform.localPosition = v;
		else
			transform.position = v;
	}

	void SetRotation(Quaternion q)
	{
		if (isLocal)
			transform.localRotation = q;
		else
			transform.rotation = q;
	}

	void Complete()
	{
		done = true;
		Destroy(this);
		// The message is always sent with no argument. Unlike in iTween, an oncompleteparams value
		// is not passed along.
		string message = args["oncomplete"] as string;
		if (message == null)
			return;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (ReferenceEquals(receiver, null))
			receiver = gameObject;
		if (receiver)
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	// A stopped shake puts the object back where the shake found it.
	void Kill()
	{
		if (started && !done && (kind == Kind.ShakePosition || kind == Kind.ShakeRotation))
			Apply(1f);
		done = true;
		Destroy(this);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a == null || b == null || a.Count != b.Count)
			return false;
		foreach (DictionaryEntry entry in a)
			if (!b.ContainsKey(entry.Key) || !object.Equals(entry.Value, b[entry.Key]))
				return false;
		return true;
	}

	static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	static bool Same(Quaternion a, Quaternion b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }
	static Vector3 Mix(Vector3 a, Vector3 b, float e) { return e == 1f ? b : a + (b - a) * e; }

	static float Shortest(float d)
	{
		d %= 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return d;
	}

	static float Ease(EaseType type, float t)
	{
		if (t <= 0f)
			return 0f;
		if (t >= 1f)
			return 1f;
		return (float)Curve(type, t);
	}

	static double Curve(EaseType type, double t)
	{
		const double back = 1.70158, backInOut = back * 1.525;
		const double elastic = 2 * Math.PI / 3, elasticInOut = 2 * Math.PI / 4.5;
		switch (type)
		{
			// This spring formula is not iTween's own spring curve, so spring tweens move
			// differently here.
			case EaseType.spring: return 1 - Math.Cos(t * Math.PI * 2.5) * (1 - t) * (1 - t);
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case EaseType.easeInOutQuad: return t < 0.5 ? 2 * t * t : 1 - Math.Pow(2 - 2 * t, 2) / 2;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1 - Math.Pow(1 - t, 3);
			case EaseType.easeInOutCubic: return t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(2 - 2 * t, 3) / 2;
			case EaseType.easeInSine: return 1 - Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutSine: return Math.Sin(t * Math.PI / 2);
			case EaseType.easeInOutSine: return (1 - Math.Cos(t * Math.PI)) / 2;
			case EaseType.easeInExpo: return Math.Pow(2, 10 * t - 10);
			case EaseType.easeOutExpo: return 1 - Math.Pow(2, -10 * t);
			case EaseType.easeInOutExpo: return t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, 10 - 20 * t)) / 2;
			case EaseType.easeInCirc: return 1 - Math.Sqrt(1 - t * t);
			case EaseType.easeOutCirc: return Math.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeInOutCirc: return t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (1 + Math.Sqrt(1 - Math.Pow(2 - 2 * t, 2))) / 2;
			case EaseType.easeInBack: return (back + 1) * t * t * t - back * t * t;
			case EaseType.easeOutBack: return 1 + (back + 1) * Math.Pow(t - 1, 3) + back * Math.Pow(t - 1, 2);
			case EaseType.easeInOutBack:
				return t < 0.5
					? Math.Pow(2 * t, 2) * ((backInOut + 1) * 2 * t - backInOut) / 2
					: (Math.Pow(2 * t - 2, 2) * ((backInOut + 1) * (2 * t - 2) + backInOut) + 2) / 2;
			case EaseType.easeInElastic: return -Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * elastic);
			case EaseType.easeOutElastic: return Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * elastic) + 1;
			case EaseType.easeInOutElastic:
				return t < 0.5
					? -Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * elasticInOut) / 2
					: Math.Pow(2, 10 - 20 * t) * Math.Sin((20 * t - 11.125) * elasticInOut) / 2 + 1;
			case EaseType.easeInBounce: return 1 - Bounce(1 - t);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5 ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
			default: return t;
		}
	}

	static double Bounce(double t)
	{
		const double n = 7.5625, d = 2.75;
		if (t < 1 / d)
			return n * t * t;
		if (t < 2 / d)
			return n * (t - 1.5 / d) * (t - 1.5 / d) + 0.75;
		if (t < 2.5 / d)
			return n * (t - 2.25 / d) * (t - 2.25 / d) + 0.9375;
		return n * (t - 2.625 / d) * (t - 2.625 / d) + 0.984375;
	}
}
