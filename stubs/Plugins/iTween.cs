// Stand-in of the iTween plugin: each tween is a component on its object that runs on the frame loop
// in game time (linear easing), honours "time", "delay", "islocal" and "looptype" pingPong, and sends
// "oncomplete" to the tweened object when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeInOutBack }
	enum Kind { Move, MoveBy, Scale, Rotate, Color, Shake }

	Kind kind;
	Hashtable args;
	Vector3 from, to, start;
	float time = 1, delay, elapsed;
	bool local, pingPong, begun, stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, Kind.Rotate, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Add(target, Kind.Color, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, Kind.Color, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, Kind.Shake, args); }

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.Components) if (c is iTween) ((iTween)c).End();
	}

	public static void Stop()
	{
		foreach (GameObject g in Engine.Objects) Stop(g);
	}

	static float F(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		// A newer tween of the same kind replaces the running one, as iTween's conflict check does.
		foreach (Component c in target.Components)
			if (c is iTween && ((iTween)c).kind == kind) ((iTween)c).End();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only "time" sets the duration here; iTween's "speed", which it uses in place of time
		// when given, is ignored.
		t.time = F(args, "time", 1);
		t.delay = F(args, "delay", 0);
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		// Of the loop types, only pingPong repeats; iTween's "loop" plays once here.
		t.pingPong = args.ContainsKey("looptype") && args["looptype"].ToString() == "pingPong";
	}

	void End()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Current
	{
		get
		{
			switch (kind)
			{
				case Kind.Scale: return transform.localScale;
				case Kind.Rotate: return transform.localRotation.eulerAngles;
				case Kind.Color: return new Vector3(Alpha, 0, 0);
				default: return local ? transform.localPosition : transform.position;
			}
		}
		set
		{
			switch (kind)
			{
				case Kind.Scale: transform.localScale = value; break;
				case Kind.Rotate: transform.localRotation = Quaternion.Euler(value); break;
				case Kind.Color: Alpha = value.x; break;
				default: if (local) transform.localPosition = value; else transform.position = value; break;
			}
		}
	}

	float Alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); Renderer r = GetComponent<Renderer>(); return w != null ? w.color.a : r != null && r.sharedMaterial != null ? r.sharedMaterial.color.a : 1; }
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color.a = value;
			Renderer r = GetComponent<Renderer>();
			if (r != null && r.sharedMaterial != null) r.sharedMaterial.color.a = value;
		}
	}

	void Begin()
	{
		begun = true;
		start = from = Current;
		if (kind == Kind.Color) { to = new Vector3(F(args, "alpha", F(args, "a", F(args, "amount", from.x))), 0, 0); return; }
		if (kind == Kind.MoveBy) { to = from + (local ? transform.localRotation : transform.rotation) * new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0)); return; }
		// A shake here jitters at full amount until its time ends, while iTween's shake shrinks as
		// it goes.
		if (kind == Kind.Shake) { to = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0)); return; }
		to = new Vector3(F(args, "x", from.x), F(args, "y", from.y), F(args, "z", from.z));
	}

	void Update()
	{
		if (stopped) return;
		if (delay > 0) { delay -= Time.deltaTime; return; }
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0, 1);
		if (kind == Kind.Shake)
			Current = t < 1 ? start + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) : start;
		else
			Current = from + (to - from) * t;
		if (t < 1) return;
		if (pingPong) { Vector3 f = from; from = to; to = f; elapsed = 0; return; }
		End();
		// oncomplete always goes to the tweened object; iTween's oncompletetarget, onstart and
		// onupdate are ignored.
		if (args.ContainsKey("oncomplete")) Engine.Send(gameObject, args["oncomplete"].ToString(), new object[0], false);
	}
}
