// Stand-in of Unity's services: time, application and scenes, logging, PlayerPrefs, input, cameras and
// rays, 2D bodies and colliders, animators, audio and renderers. Plain data where the engine would draw.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		// The game's target, always: nothing reports an editor, which would skip the purchase.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void LoadLevelAdditiveAsync(string name) { Engine.LoadAdditive(name); }
		public static void OpenURL(string url) { Engine.Log("[url] " + url); }
		public static void Quit() { Engine.Log("[quit]"); Engine.Quitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogException(Exception e) { Engine.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	// Typed keys and values, kept in a file so that the next run sees them.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
		static bool dirty;

		public static string FilePath { get { return path; } set { Flush(); path = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t");
						values[p[0]] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		static void Set(string key, object v) { Values[key] = v; dirty = true; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void DeleteAll() { Values.Clear(); dirty = true; Flush(); }

		/// <summary>
		/// Engine.Frame calls this at the end of every frame, so changes reach the file within a
		/// frame; Unity writes PlayerPrefs to disk only on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(kv.Key + "\t" + t + "\t" + v.Replace("\n", "\\n").Replace("\t", "\\t"));
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, lines);
		}
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift }
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// The host queues what the player does; each lasts one frame unless held.
	public static class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), holding = new HashSet<KeyCode>();
		static readonly List<Touch> queuedTouches = new List<Touch>();
		static Touch[] touches = new Touch[0];
		static bool mouseQueued, mouseDown;
		static Vector3 mouse;

		public static void PressKey(KeyCode key) { queued.Add(key); }
		public static void HoldKey(KeyCode key, bool hold) { if (hold) { holding.Add(key); queued.Add(key); } else holding.Remove(key); }
		public static void PressMouse(float x, float y) { mouse = new Vector3(x, y, 0); mouseQueued = true; }
		public static void AddTouch(TouchPhase phase, float dx, float dy) { queuedTouches.Add(new Touch { phase = phase, deltaPosition = new Vector2(dx, dy) }); }

		internal static void NextFrame()
		{
			up.Clear(); up.UnionWith(held);
			held.Clear(); held.UnionWith(queued); held.UnionWith(holding);
			up.ExceptWith(held);
			down.Clear(); down.UnionWith(queued);
			queued.Clear();
			mouseDown = mouseQueued; mouseQueued = false;
			touches = queuedTouches.ToArray(); queuedTouches.Clear();
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is ever down here; Unity also reports the right and middle buttons as 1
		/// and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	// Orthographic camera on a 720 x 1280 portrait screen.
	public class Camera : Behaviour
	{
		public const float Width = 720, Height = 1280;
		public float orthographicSize = 5;
		float Scale { get { return Height / (2 * orthographicSize); } }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Engine.objects)
				{
					if (!g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c == null) continue;
					if (g.tag == "MainCamera") return c;
					// Falling back to the first active untagged camera differs from Unity, whose
					// Camera.main is null when no enabled camera is tagged MainCamera.
					if (first == null) first = c;
				}
				return first;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * Scale + Width / 2, (p.y - c.y) * Scale + Height / 2, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Width / 2) / Scale + c.x, (s.y - Height / 2) / Scale + c.y, s.z + c.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// The first active box collider under the ray, the nearest first.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			// The direction and maxDistance are ignored: a box counts as hit when the origin's x
			// and y lie inside it, and the lowest z wins, where Unity casts the ray along its
			// direction up to maxDistance.
			hit = new RaycastHit();
			bool found = false;
			foreach (GameObject g in Engine.objects)
			{
				BoxCollider b = g.GetComponent<BoxCollider>();
				if (b == null || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position + b.center, s = Vector3.Scale(b.size, g.transform.localScale) / 2;
				if (Math.Abs(ray.origin.x - c.x) > Math.Abs(s.x) || Math.Abs(ray.origin.y - c.y) > Math.Abs(s.y)) continue;
				if (found && c.z >= hit.point.z) continue;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, c.z);
				hit.transform = g.transform;
				found = true;
			}
			return found;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		public static readonly Vector2 gravity = new Vector2(0, -9.81f);
		// Pairs that no longer collide; the driver of contacts reads them.
		public static readonly List<KeyValuePair<Collider2D, Collider2D>> ignored = new List<KeyValuePair<Collider2D, Collider2D>>();
		public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(new KeyValuePair<Collider2D, Collider2D>(a, b)); }
	}

	// Moves its object by its velocity and gravity each frame; contacts come from whoever drives the engine.
	public class Rigidbody2D : Behaviour
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		public void AddForce(Vector2 force) { velocity = velocity + force * (0.02f / mass); }
		internal void Step(float dt)
		{
			velocity = velocity + Physics2D.gravity * (gravityScale * dt);
			transform.position = transform.position + (Vector3)(velocity * dt);
		}
	}

	public class RuntimeAnimatorController : Object { }

	// Remembers its bools, triggers, controller and state; no clip data.
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
		public readonly List<string> Triggers = new List<string>();
		public string State;
		public void SetBool(string name, bool value) { Bools[name] = value; }
		public void SetTrigger(string name) { Triggers.Add(name); }
		public void CrossFade(string stateName, float transitionDuration) { State = stateName; }
	}

	public class AudioClip : Object { }

	// Remembers what it plays; there is no sound device.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public readonly List<string> Played = new List<string>();
		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends here; in Unity it turns false
		/// once a clip that doesn't loop has finished.
		/// </summary>
		public void Play() { isPlaying = clip != null; if (clip != null) Played.Add(clip.name); }
		public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c.name); }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>
	/// The required type is dropped, so AddComponent here never adds it, unlike Unity, which adds
	/// the required component along with the one asked for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
