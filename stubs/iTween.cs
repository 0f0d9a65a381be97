// Stand-in for the iTween tweening library: moves, turns, scales and values, eased linearly on scaled time.
// A new tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeOutQuad, easeOutBounce, easeOutBack }
	public enum LoopType { pingPong }

	static List<iTween> tweens = new List<iTween>();

	GameObject target;
	string kind;
	Hashtable args;
	float elapsed, delay, time;
	bool started;
	Vector3 from, to;
	Func<Vector3> get;
	Action<Vector3> set;
	Func<Vector3, Vector3> aim;
	bool reverse;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Move(target, args, true, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, false, true); }

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Turn(target, args, v =>
		{
			Vector3 to = Axes(args, v, false, 1);
			return v + new Vector3(Nearest(to.x - v.x), Nearest(to.y - v.y), Nearest(to.z - v.z));
		});
	}

	// Amounts are whole turns.
	public static void RotateBy(GameObject target, Hashtable args) { Turn(target, args, v => Axes(args, v, true, 360)); }

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, "scale", args, () => target.transform.localScale, v => target.transform.localScale = v, v => Axes(args, v, false, 1), false);
	}

	// Sends onupdate the value each frame.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Add(target, "value", args, () => new Vector3(Number(args["from"]), 0, 0), v => target.SendMessage((string)args["onupdate"], v.x),
			v => new Vector3(Number(args["to"]), 0, 0), false);
	}

	static void Move(GameObject target, Hashtable args, bool by, bool reverse)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Transform t = target.transform;
		Add(target, "move", args, () => local ? t.localPosition : t.position, v => { if (local) t.localPosition = v; else t.position = v; },
			v => Axes(args, v, by, 1), reverse);
	}

	static void Turn(GameObject target, Hashtable args, Func<Vector3, Vector3> aim)
	{
		Add(target, "rotate", args, () => target.transform.localEulerAngles, v => target.transform.localEulerAngles = v, aim, false);
	}

	static void Add(GameObject target, string kind, Hashtable args, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> aim, bool reverse)
	{
		tweens.RemoveAll(t => t.target == target && t.kind == kind);
		tweens.Add(new iTween
		{
			target = target, kind = kind, args = args, get = get, set = set, aim = aim, reverse = reverse,
			time = args.ContainsKey("time") ? Number(args["time"]) : 1, delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0
		});
	}

	static Vector3 Axes(Hashtable args, Vector3 v, bool add, float unit)
	{
		float Axis(string key, float value) { return !args.ContainsKey(key) ? value : (add ? value : 0) + Number(args[key]) * unit; }
		return new Vector3(Axis("x", v.x), Axis("y", v.y), Axis("z", v.z));
	}

	static float Nearest(float degrees) { return ((degrees % 360 + 540) % 360) - 180; }
	static float Number(object value) { return Convert.ToSingle(value); }

	// Advances every tween by the frame's scaled time; called by the frame loop.
	internal static void Tick()
	{
		foreach (iTween t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (t.target == null) { tweens.Remove(t); continue; }
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay) continue;
			if (!t.started)
			{
				t.started = true;
				t.from = t.get();
				t.to = t.aim(t.from);
				if (t.reverse) { Vector3 start = t.to; t.to = t.from; t.from = start; }
			}
			// Progress here is linear in scaled time whatever easetype is passed, because no
			// easing is read. iTween itself shapes progress by the easetype curve.
			float p = t.time > 0 ? Math.Min(1, (t.elapsed - t.delay) / t.time) : 1;
			t.set(t.from + (t.to - t.from) * p);
			if (p < 1) continue;
			if (t.args.ContainsKey("looptype") && t.args["looptype"].ToString() == "pingPong")
			{
				Vector3 end = t.to; t.to = t.from; t.from = end;
				t.elapsed = t.delay;
				continue;
			}
			tweens.Remove(t);
			if (t.args.ContainsKey("oncomplete"))
				((t.args["oncompletetarget"] as GameObject) ?? t.target).SendMessage((string)t.args["oncomplete"]);
		}
	}
}
