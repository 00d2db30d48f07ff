// Stand-in for the iTween tween library: a small working replacement written from its callers.
// A tween is a component on its object, run by the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string method, easeType = "easeOutExpo", loopType = "none", oncomplete;
	GameObject oncompletetarget;
	Vector3 amount, fromPosition;
	Quaternion fromRotation;
	float alpha, fromAlpha, time = 1, delay, elapsed;
	bool running, reverse;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves by x/y/z in world units.</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", args); }
	/// <summary>Turns by x/y/z in full turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	/// <summary>Fades the alpha of the object's renderer colour.</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	/// <summary>Nothing here pauses a tween, so there is none to resume.</summary>
	public static void Resume() { }

	static void Launch(GameObject target, string method, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		tween.alpha = Number(args, "alpha", 0);
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		if (args.Contains("easeType")) tween.easeType = (string)args["easeType"];
		if (args.Contains("loopType")) tween.loopType = (string)args["loopType"];
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	static float Number(Hashtable args, string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) {
			running = true;
			fromPosition = transform.position;
			fromRotation = transform.localRotation;
			Renderer r = GetComponent<Renderer>();
			if (r != null) fromAlpha = r.material.color.a;
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Apply(Ease(reverse ? 1 - t : t));
		if (t < 1) return;
		if (loopType == "none") {
			Destroy(this);
			if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
			return;
		}
		elapsed = delay;
		if (loopType == "pingPong") reverse = !reverse;
	}

	void Apply(float e) {
		if (method == "move") transform.position = fromPosition + amount * e;
		else if (method == "rotate") transform.localRotation = fromRotation * Quaternion.Euler(amount * (360 * e));
		else {
			Renderer r = GetComponent<Renderer>();
			if (r == null) return;
			Color c = r.material.color;
			c.a = fromAlpha + (alpha - fromAlpha) * e;
			r.material.color = c;
		}
	}

	/// <summary>linear, easeInOutExpo, or the library's default easeOutExpo.</summary>
	float Ease(float t) {
		if (easeType == "linear" || t <= 0 || t >= 1) return t;
		if (easeType == "easeInOutExpo") return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
		return 1 - (float)Math.Pow(2, -10 * t);
	}
}
