// The start: loads a scene (the title by default) and plays the engine's part, reading the player's
// commands from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		// The first command-line argument names the scene; with none, the title scene loads. One
		// 1/30-second frame runs before the first command is read.
		Engine.LoadScene(args.Length > 0 ? args[0] : "00_Dalnenia_Title");
		Engine.Frame(1f / 30);
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			// A null separator splits on any whitespace; blank lines and lines starting with # are
			// skipped, quit ends the loop, and a line no command accepts is echoed back after "?
			// ".
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (w[0] == "quit") break;
			if (!Command(w)) Console.WriteLine("? " + line.Trim());
		}
		// Reached on quit, at the end of input, or once Engine.Quitting is set; in each case
		// preferences are flushed before exit.
		PlayerPrefs.Flush();
		return 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Command(string[] w)
	{
		switch (w[0])
		{
			// send and click return false when their names are missing, which Main echoes as an
			// unknown line; send passes its optional fourth word on as the argument.
			case "send": if (w.Length < 3) return false; Build.Send(w[1], w[2], w.Length > 3 ? w[3] : null); return true;
			case "click": if (w.Length < 2) return false; Build.Send(w[1], "OnClick"); return true;
			// Each input command runs one more 1/30-second frame after the press; numbers parse in
			// the invariant culture, so 0.5 reads the same in any locale.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(1f / 30); return true;
			case "mouse": Input.PressMouse(Number(w[1]), Number(w[2])); Engine.Frame(1f / 30); return true;
			case "touch": Input.AddTouch(TouchPhase.Moved, Number(w[1]), Number(w[2])); Engine.Frame(1f / 30); return true;
			case "wait": Engine.Run(Number(w[1])); return true;
			case "show": Show(); return true;
			case "where": Where(w[1]); return true;
		}
		return false;
	}

	static void Show()
	{
		foreach (GameObject g in Engine.Objects)
		{
			UILabel l = g.GetComponent<UILabel>();
			// Only active objects with a label and non-empty text are printed, each prefixed by
			// its parent's name when it has one, as in Main_Window/wording: text.
			if (l != null && g.activeInHierarchy && !string.IsNullOrEmpty(l.text))
				Console.WriteLine((g.transform.parent != null ? g.transform.parent.gameObject.name + "/" : "") + g.name + ": " + l.text);
		}
	}

	static void Where(string name)
	{
		GameObject g = Build.Find(name);
		if (g == null) { Console.WriteLine("no object " + name); return; }
		Renderer r = g.GetComponent<Renderer>();
		// renderQueue is printed only when the object has a Renderer.
		Console.WriteLine(name + " at " + g.transform.position + (g.activeInHierarchy ? " active" : " inactive")
			+ (r != null ? " renderQueue " + r.sharedMaterial.renderQueue : ""));
	}
}
