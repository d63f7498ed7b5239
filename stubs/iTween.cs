// Stand-in for iTween, an add-on no registry serves: a small replacement written from its callers.
// Each tween is a component on its object that advances in Update; a new tween of the same kind replaces it.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInElastic, easeOutBack, easeInBounce }
	public enum LoopType { none, loop, pingPong }

	string kind;
	bool islocal;
	Vector3 from, to;
	float time, elapsed;
	EaseType ease;
	LoopType loop;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Tween (target, "move", args, false); }
	public static void ScaleTo (GameObject target, Hashtable args) { Tween (target, "scale", args, false); }
	public static void RotateTo (GameObject target, Hashtable args) { Tween (target, "rotate", args, false); }

	// Amounts are whole turns.
	public static void RotateBy (GameObject target, Hashtable args) { Tween (target, "rotate", args, true); }

	static void Tween (GameObject target, string kind, Hashtable args, bool turns) {
		var tween = target.components.OfType<iTween> ().FirstOrDefault (t => t.kind == kind) ?? target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.islocal = args.ContainsKey ("islocal") && (bool) args["islocal"];
		tween.from = tween.Value;
		float Axis (string axis, float now) =>
			!args.ContainsKey (axis) ? now : turns ? now + 360 * Convert.ToSingle (args[axis]) : Convert.ToSingle (args[axis]);
		tween.to = new Vector3 (Axis ("x", tween.from.x), Axis ("y", tween.from.y), Axis ("z", tween.from.z));
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1;
		// Without an easeType the tween runs linear, whereas iTween defaults to easeOutExpo. Keys
		// not read here, such as delay or oncomplete, are ignored, unlike in iTween.
		tween.ease = args.ContainsKey ("easeType") ? (EaseType) args["easeType"] : EaseType.linear;
		tween.loop = args.ContainsKey ("loopType") ? (LoopType) args["loopType"] : LoopType.none;
		tween.elapsed = 0;
		tween.enabled = true;
		if (tween.time <= 0)
			tween.Update ();
	}

	Vector3 Value {
		get => kind == "move" ? (islocal ? transform.localPosition : transform.position)
			: kind == "scale" ? transform.localScale : transform.rotation.eulerAngles;
		set {
			if (kind == "move" && islocal)
				transform.localPosition = value;
			else if (kind == "move")
				transform.position = value;
			else if (kind == "scale")
				transform.localScale = value;
			else
				transform.rotation = Quaternion.Euler (value);
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = time > 0 ? elapsed / time : 1;
		if (loop == LoopType.loop)
			t %= 1;
		else if (loop == LoopType.pingPong)
			t = 1 - Math.Abs (t % 2 - 1);
		else if (t >= 1) {
			t = 1;
			enabled = false;
		}
		Value = from + (to - from) * Ease (t);
	}

	float Ease (float t) {
		switch (ease) {
		case EaseType.easeInElastic:
			return t <= 0 || t >= 1 ? t : (float) (-Math.Pow (2, 10 * t - 10) * Math.Sin ((t * 10 - 10.75) * 2 * Math.PI / 3));
		case EaseType.easeOutBack:
			return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
		case EaseType.easeInBounce:
			return 1 - Bounce (1 - t);
		default:
			return t;
		}
	}

	static float Bounce (float t) {
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
