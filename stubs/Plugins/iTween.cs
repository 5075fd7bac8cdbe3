// Stands in for the iTween tweening library: MoveTo and ScaleTo tween over time (every ease type plays as linear).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	// The names are kept so callers can pass them; the stand-in eases every one linearly.
	public enum EaseType {
		linear, spring, punch,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic
	}

	string kind;	// "move" or "scale"
	Hashtable args;
	bool isLocal, ignoreTimeScale, started, done;
	float time = 1f, elapsed;
	Vector3 from, to;

	// Pairs of key and value, as iTween.Hash("time", 0.5f, ...).
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}

	// A new tween of the same kind on the same object replaces the running one.
	static void Launch (GameObject target, string kind, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind == kind && !old.done) {
				old.done = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = kind == "scale" || (args.ContainsKey("islocal") && (bool)args["islocal"]);
		tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.ContainsKey("time")) {
			tween.time = Convert.ToSingle(args["time"]);
		}
	}

	Vector3 Current {
		get {
			if (kind == "scale") return transform.localScale;
			return isLocal ? transform.localPosition : transform.position;
		}
		set {
			if (kind == "scale") transform.localScale = value;
			else if (isLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	// Starts on the tween's first frame, as iTween does: the start values are read then.
	void Begin () {
		started = true;
		from = Current;
		to = from;
		if (args.ContainsKey("position")) to = (Vector3)args["position"];
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		Call("onstart");
	}

	void Update () {
		if (done) return;
		if (!started) Begin();
		if (done) return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < time) {
			Current = from + (to - from) * (elapsed / time);
			return;
		}
		Current = to;
		done = true;
		Destroy(this);
		Call("oncomplete");
	}

	// Sends the named callback to its target ("<name>target", or this object) with "<name>params".
	void Call (string name) {
		string method = args[name] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = gameObject;
		if (args.ContainsKey(name + "target")) target = args[name + "target"] as GameObject;
		if (target == null) return;
		target.SendMessage(method, args[name + "params"], SendMessageOptions.DontRequireReceiver);
	}
}
