// Stand-in for iTween, the engine add-on for tweens: each tween is a component on its target that
// eases the named values over "time" seconds of game time after "delay", then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutExpo, easeInOutQuad, easeOutCirc, spring }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	bool begun, done, intValue;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	// Sets the scale to the given value at once and tweens back to the scale it had.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 original = target.transform.localScale;
		iTween t = Launch(target, "scale", args);
		target.transform.localScale = t.Target("scale", original);
		t.from = target.transform.localScale;
		t.to = original;
		t.begun = true;
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		// A new tween of the same kind replaces the one running on the target.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind && !old.done)
			{
				old.done = true;
				Destroy(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Arguments such as looptype or speed are not read. Each tween runs once over its time,
		// whereas iTween can loop and can take a speed instead of a time.
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		object e = args["easetype"];
		// Without an easetype this stub eases linearly, whereas iTween's default ease is
		// easeOutExpo.
		t.ease = e is EaseType et ? et : e is string s && Enum.TryParse(s, true, out EaseType p) ? p : EaseType.linear;
		return t;
	}

	float F(string key) { return Convert.ToSingle(args[key]); }

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	Vector3 Target(string vectorKey, Vector3 v)
	{
		if (args.Contains(vectorKey)) v = (Vector3)args[vectorKey];
		if (args.Contains("x")) v.x = F("x");
		if (args.Contains("y")) v.y = F("y");
		if (args.Contains("z")) v.z = F("z");
		return v;
	}

	void Begin()
	{
		switch (kind)
		{
		case "move":
			from = IsLocal ? transform.localPosition : transform.position;
			to = Target("position", from);
			break;
		case "rotate":
			from = IsLocal ? transform.localEulerAngles : transform.eulerAngles;
			to = Target("rotation", from);
			// The shorter way round on each axis.
			to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
			break;
		case "scale":
			from = transform.localScale;
			to = Target("scale", from);
			break;
		case "fade":
			GUITexture gt = GetComponent<GUITexture>();
			from.x = gt != null ? gt.color.a : 0f;
			to.x = F("alpha");
			break;
		case "value":
			intValue = args["from"] is int;
			from.x = F("from");
			to.x = F("to");
			break;
		}
		begun = true;
	}

	static float Turn(float a, float b)
	{
		float d = (b - a) % 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	static float Ease(EaseType e, float t)
	{
		switch (e)
		{
		case EaseType.easeInExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeOutCirc: return MathF.Sqrt(1f - (1f - t) * (1f - t));
		case EaseType.spring: return 1f - MathF.Cos(t * MathF.PI * 2.5f) * (1f - t) * (1f - t);
		default: return t;
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0f ? 1f : Math.Min((elapsed - delay) / time, 1f);
		Vector3 v = from + (to - from) * Ease(ease, t);
		switch (kind)
		{
		case "move":
			if (IsLocal) transform.localPosition = v; else transform.position = v;
			break;
		case "rotate":
			if (IsLocal) transform.localEulerAngles = v; else transform.eulerAngles = v;
			break;
		case "scale":
			transform.localScale = v;
			break;
		case "fade":
			GUITexture gt = GetComponent<GUITexture>();
			if (gt != null) { Color c = gt.color; c.a = v.x; gt.color = c; }
			break;
		case "value":
			if (args.Contains("onupdate"))
				gameObject.SendMessage((string)args["onupdate"], intValue ? (object)(int)MathF.Round(v.x) : v.x);
			break;
		}
		if (t < 1f) return;
		done = true;
		Destroy(this);
		if (args.Contains("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}
}
