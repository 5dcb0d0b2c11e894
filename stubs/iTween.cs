// Stand-in for the iTween tweening plug-in: MoveTo, MoveFrom and ScaleTo tween the axes they are
// given (x, y, z, position or scale) over "time", locally with "islocal", in real time with
// "ignoretimescale", then send "oncomplete" to "oncompletetarget" with "oncompleteparams". A new
// tween of the same kind and axes replaces the running one. Easing is plain (linear).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInBack, easeOutBack, easeOutQuad, easeOutCubic, easeOutQuint }

	static GameObject cameraFade;

	/// <summary>Stand-in-only: how far the screen is faded to black, 0 to 1.</summary>
	public static float cameraFadeAlpha { get; private set; }

	string kind;
	bool[] axes;
	Vector3 from, to;
	bool local, realTime, done;
	float duration, elapsed;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Readies a target for tweening; nothing needs readying here.</summary>
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in On(target)) tween.Finish(false);
	}

	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade) {
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFadeAlpha = 0f;
		}
		return cameraFade;
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (!cameraFade) return;
		Launch(cameraFade, Hash("x", amount, "time", time), "fade", false);
	}

	static void Launch(GameObject target, Hashtable args, string kind, bool reverse)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.from = tween.Current;
		string wholeKey = kind == "scale" ? "scale" : "position";
		bool whole = args.ContainsKey(wholeKey);
		tween.to = whole ? (Vector3)args[wholeKey] : tween.from;
		tween.axes = new bool[3];
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++) {
			tween.axes[i] = whole || args.ContainsKey(names[i]);
			if (args.ContainsKey(names[i])) tween.to = Set(tween.to, i, Convert.ToSingle(args[names[i]]));
		}
		foreach (iTween other in On(target))
			if (other != tween && other.kind == kind && other.axes[0] == tween.axes[0] && other.axes[1] == tween.axes[1] && other.axes[2] == tween.axes[2])
				other.Finish(false);
		if (reverse) {
			Vector3 swap = tween.from;
			tween.from = tween.to;
			tween.to = swap;
			tween.Current = tween.from;
		}
	}

	static System.Collections.Generic.List<iTween> On(GameObject target)
	{
		return target.components.FindAll(c => c is iTween && !c.destroyed).ConvertAll(c => (iTween)c);
	}

	static Vector3 Set(Vector3 v, int axis, float value)
	{
		if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
		return v;
	}

	Vector3 Current {
		get {
			if (kind == "fade") return new Vector3(cameraFadeAlpha, 0, 0);
			if (kind == "scale") return transform.localScale;
			return local ? transform.localPosition : transform.position;
		}
		set {
			if (kind == "fade") cameraFadeAlpha = value.x;
			else if (kind == "scale") transform.localScale = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += realTime ? Loop.FrameTime : Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Vector3 now = Current, target = Vector3.Lerp(from, to, t);
		for (int i = 0; i < 3; i++) if (axes[i]) now = Set(now, i, i == 0 ? target.x : i == 1 ? target.y : target.z);
		Current = now;
		if (t >= 1f) Finish(true);
	}

	void Finish(bool complete)
	{
		if (done) return;
		done = true;
		Destroy(this);
		if (!complete || !args.ContainsKey("oncomplete")) return;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
