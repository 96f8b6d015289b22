// Stand-in for iTween (tween library): moves, turns and fades objects over game time, from a component's Update on the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, MoveFrom, Rotate, RotateAdd, Audio }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	bool started, stopped, local;
	string ease;
	Vector3 start, end, applied;
	AudioSource source;

	// Keys and values in pairs: Hash("x", 1, "time", 0.5f).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Keys (any case): "position" (Vector3) or "x"/"y"/"z" (the others stay), "islocal",
	// "time" (s, default 1), "delay" (s), "easetype" ("linear", "easeInOutQuad", "spring";
	// default easeOutExpo), "oncomplete" (message sent at the end to "oncompletetarget", default
	// this object).
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	// As MoveTo, but the object starts at the given place and moves back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }

	// "x"/"y"/"z" are Euler angles to reach, each the short way round.
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	// "x"/"y"/"z" are degrees to turn by, about the object's own axes.
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd); }

	// "volume" of the object's AudioSource.
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Audio); }

	// Ends every tween on the object where it stands.
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, Hashtable raw, Kind kind)
	{
		if (target == null) return;
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in raw) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// A new tween of the same sort replaces the running one.
		foreach (iTween t in target.GetComponents<iTween>())
			if (Group(t.kind) == Group(kind)) t.Kill();
		iTween it = target.AddComponent<iTween>();
		it.kind = kind;
		it.args = a;
		if (a.Contains("time")) it.time = Convert.ToSingle(a["time"]);
		if (a.Contains("delay")) it.delay = Convert.ToSingle(a["delay"]);
		if (a.Contains("islocal")) it.local = (bool)a["islocal"];
		it.ease = a.Contains("easetype") ? a["easetype"].ToString() : "easeOutExpo";
	}

	static int Group(Kind k)
	{
		return k == Kind.Move || k == Kind.MoveFrom ? 0 : k == Kind.Audio ? 2 : 1;
	}

	void Kill()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) { started = true; Begin(); }
		float p = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(Ease(p));
		if (p >= 1f)
		{
			Kill();
			if (args.Contains("oncomplete"))
			{
				GameObject to = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				to.SendMessage(args["oncomplete"].ToString(), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	Vector3 With(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	Vector3 Euler
	{
		get { return local ? transform.localEulerAngles : transform.eulerAngles; }
		set { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
	}

	void Begin()
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveFrom:
				start = Position;
				end = args.Contains("position") ? (Vector3)args["position"] : With(start);
				if (kind == Kind.MoveFrom) { Vector3 s = start; start = end; end = s; Position = start; }
				break;
			case Kind.Rotate:
				start = Euler;
				end = With(start);
				end = new Vector3(Near(start.x, end.x), Near(start.y, end.y), Near(start.z, end.z));
				break;
			case Kind.RotateAdd:
				end = With(Vector3.zero);
				break;
			case Kind.Audio:
				source = audio;
				if (source == null) break;
				start = new Vector3(source.volume, 0f, 0f);
				end = start;
				if (args.Contains("volume")) end.x = Convert.ToSingle(args["volume"]);
				break;
		}
	}

	// The target angle taken the short way round from a.
	static float Near(float a, float b)
	{
		float d = Mathf.Repeat(b - a + 180f, 360f) - 180f;
		return a + d;
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveFrom:
				Position = start + (end - start) * e;
				break;
			case Kind.Rotate:
				Euler = start + (end - start) * e;
				break;
			case Kind.RotateAdd:
				Vector3 now = end * e;
				transform.Rotate(now - applied, Space.Self);
				applied = now;
				break;
			case Kind.Audio:
				if (source == null) break;
				source.volume = start.x + (end.x - start.x) * e;
				break;
		}
	}

	// 0 at the start, 1 at the end of the time.
	float Ease(float p)
	{
		if (p >= 1f) return 1f;
		switch (ease)
		{
			case "linear": return p;
			case "easeInOutQuad": return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			case "spring": return 1f - (1f - p) * (1f - p) * (1f - p) * Mathf.Cos(3f * Mathf.PI * p); // overshoots, then settles
			case "easeOutExpo": return 1f - Mathf.Pow(2f, -10f * p);
			default: return p;
		}
	}
}
