// Helpers for the scene builders: objects made and wired the way the editor and prefabs would, before Awake.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Build
{
	/// <summary>
	/// Makes a named object, puts it under parent and tags it when those are given, and sets its
	/// active flag last; Add&lt;T&gt; and every builder in the scenes go through it.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		if (tag != null) g.tag = tag;
		g.SetActive(active);
		return g;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true, string tag = null) where T : Component, new()
	{
		return Obj(name, parent, active, tag).AddComponent<T>();
	}

	/// <summary>
	/// Sets the local position, relative to the parent, and returns the same object so that calls
	/// chain, as in Obj(...).At(0, 5.5f, 0).
	/// </summary>
	public static GameObject At(this GameObject g, float x, float y, float z = 0)
	{
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Calls make with each index from 0 to count - 1 in order and keeps each result at its index;
	/// a count of 0 gives an empty array.
	/// </summary>
	public static T[] Many<T>(int count, Func<int, T> make)
	{
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	/// <summary>
	/// Adds a component whose type is known only at run time, by calling GameObject's generic
	/// AddComponent&lt;T&gt; through reflection with T set to t.
	/// </summary>
	public static Component AddComponent(GameObject g, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
	}

	// A label as NGUI's prefabs have it: UILabel with UILocalize beside it.
	public static UILabel Label(string name, Transform parent)
	{
		UILabel l = Add<UILabel>(name, parent);
		l.gameObject.AddComponent<UILocalize>();
		return l;
	}

	// Fills every unset reference of a component the way its prefab would: panels and effects as inactive
	// children, transforms, widgets, clips and controllers named after the field. Game scripts are wired by hand.
	public static T Fill<T>(T c, params string[] skip) where T : Component
	{
		// Only public instance fields are walked; fields named in skip, and fields declared in
		// UnityEngine's own assembly (the engine's base classes), are left alone.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (Array.IndexOf(skip, f.Name) >= 0 || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
			object v = f.GetValue(c);
			// An array is never created here: only null slots of an array already in place are
			// filled, each named field_index (Skill_Get_Effect_0 for slot 0), so the caller sets
			// the size and a null array stays null.
			if (f.FieldType.IsArray)
			{
				Array a = v as Array;
				if (a == null) continue;
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null) a.SetValue(Make(f.FieldType.GetElementType(), f.Name + "_" + i, c.transform), i);
				continue;
			}
			// A field keeps its value unless it is null or a Unity object whose bool conversion is
			// false; when Make gives null for a type it does not build, the field stays as it was.
			if (v != null && !(v is UnityEngine.Object && !(UnityEngine.Object)v)) continue;
			object made = Make(f.FieldType, f.Name, c.transform);
			if (made != null) f.SetValue(c, made);
		}
		return c;
	}

	static readonly Type[] Widgets = { typeof(UISprite), typeof(UISlider), typeof(TweenAlpha), typeof(Animator) };

	static object Make(Type t, string name, Transform parent)
	{
		// GameObject fields become inactive children and Transform fields active ones; clips and
		// controllers are bare assets named after the field and belong to no object.
		if (t == typeof(GameObject)) return Obj(name, parent, false);
		if (t == typeof(Transform)) return Obj(name, parent).transform;
		if (t == typeof(AudioClip) || t == typeof(RuntimeAnimatorController))
		{
			UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}
		if (t == typeof(UILabel)) return Label(name, parent);
		// A UILocalize field gets the localizer that Label puts beside a new label.
		if (t == typeof(UILocalize)) return Label(name, parent).GetComponent<UILocalize>();
		// Past this point only the four types in Widgets are built; any other type gives null.
		if (Array.IndexOf(Widgets, t) < 0) return null;
		Component c = AddComponent(Obj(name, parent), t);
		// A slider gets a sprite child named name_Foreground as its foreground.
		if (c is UISlider) ((UISlider)c).foreground = Add<UISprite>(name + "_Foreground", c.transform).transform;
		return c;
	}

	public static GameObject Find(string name)
	{
		// Scans Engine.Objects: the first active object with the name is returned at once,
		// otherwise the first inactive one, otherwise null.
		GameObject found = null;
		foreach (GameObject g in Engine.Objects)
			if (g.name == name)
			{
				if (g.activeInHierarchy) return g;
				if (found == null) found = g;
			}
		return found;
	}

	// A message as a button, an animation event or the physics engine would send it.
	public static void Send(string name, string method, string arg = null)
	{
		// The object must exist and be active in the hierarchy; otherwise a log line is written
		// and nothing is called.
		GameObject g = Find(name);
		if (g == null) { Engine.Log("no object " + name); return; }
		if (!g.activeInHierarchy) { Engine.Log(name + " is not active"); return; }
		bool found = false;
		foreach (Component c in g.Components)
		{
			if (!(c is MonoBehaviour)) continue;
			// Each MonoBehaviour is asked for a method taking one parameter when arg is given and
			// none otherwise, so every component that has the method receives the message; "has
			// no" is logged only when none of them had it.
			var m = Engine.Method(c, method, arg == null ? 0 : 1);
			if (m == null) continue;
			found = true;
			var ps = m.GetParameters();
			// A method found with no parameters is called without the argument.
			if (ps.Length == 0) Engine.Call(c, method);
			else Engine.Call(c, method, Argument(arg, ps[0].ParameterType));
		}
		if (!found) Engine.Log(name + " has no " + method);
	}

	static object Argument(string arg, Type t)
	{
		float n;
		// A number wins unless the parameter is a string: "3" gives 3f.
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out n) && t != typeof(string)) return n;
		GameObject other = Find(arg);
		// Otherwise the text is taken as an object name; when no object has that name, or the
		// parameter is a string, the text itself is passed.
		if (other == null || t == typeof(string)) return arg;
		if (t == typeof(GameObject)) return other;
		if (t == typeof(Transform)) return other.transform;
		// Any other parameter type gets the named object's Collider2D, with one added if it has
		// none, and a Collision2D parameter gets a new Collision2D wrapping that collider, so a
		// physics message can name another object as its argument.
		Collider2D col = other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>();
		if (t == typeof(Collision2D)) return new Collision2D { collider = col };
		return col;
	}

}
