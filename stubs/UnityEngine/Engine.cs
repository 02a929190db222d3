// A stand-in for the Unity engine: the frame loop, levels, input, time, screen, preferences and resources.
// Engine is the host's side of it: levels are registered and input is given here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Invocation { public string method; public float next, rate; }

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<Component> asleep;
		static string levelToLoad;
		static float fixedTime;
		public static bool quit;

		// what the last repaint pass drew, and the input that the next frame gets
		public static List<Drawn> drawn = new List<Drawn>();
		internal static Vector2? click;
		internal static string press;
		internal static float? drag;
		internal static HashSet<string> keys = new HashSet<string>();
		static HashSet<string> keysPending = new HashSet<string>();

		public static void Register(string level, Action build) { levels[level] = build; }

		// Forgets everything: a new run of the program.
		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); coroutines.Clear(); drawn.Clear(); keys.Clear(); keysPending.Clear();
			levelToLoad = press = null; click = null; drag = null; quit = false;
			Time.time = fixedTime = 0; Application.targetFrameRate = -1;
			PlayerPrefs.values.Clear();
			Screen.width = 1024; Screen.height = 640; Screen.fullScreen = false;
			Input.mousePosition = Vector3.zero;
		}

		// Takes an object and its children out of the scene: a prefab for Instantiate.
		public static GameObject MakePrefab(GameObject prefab)
		{
			foreach (Transform t in prefab.transform.Tree()) { t.gameObject.inScene = false; objects.Remove(t.gameObject); }
			return prefab;
		}

		public static void Click(float x, float y) { click = new Vector2(x, y); Input.mousePosition = new Vector3(x, Screen.height - y, 0); }
		public static void Press(string text) { press = text.Trim(); }
		public static void Drag(float value) { drag = value; }
		public static void Key(string name) { keysPending.Add(name.ToLowerInvariant()); }

		public static void LoadLevel(string name)
		{
			if (!levels.ContainsKey(name)) throw new ArgumentException("no level " + name);
			foreach (GameObject g in objects.ToList())
				if (!g.kept) Remove(g);
			asleep = new List<Component>();
			levels[name]();
			List<Component> built = asleep;
			asleep = null;
			Application.loadedLevelName = name;
			Awaken(built);
		}

		internal static void Awaken(List<Component> components)
		{
			if (asleep != null) { asleep.AddRange(components); return; }
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
				if (b && b.gameObject.inScene && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
		}

		public static void Frame()
		{
			keys = keysPending; keysPending = new HashSet<string>();
			// The step is fixed at 1/targetFrameRate, or 1/60 s, whatever time the frame really
			// takes; in Unity, deltaTime is the measured frame time and targetFrameRate only asks
			// for a rate.
			float step = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.time += step;
			foreach (MonoBehaviour b in Live())
				if (b.enabled && !b.started) { b.started = true; Call(b, "Start", null); }

			float frameTime = Time.time;
			Time.deltaTime = 0.02f;
			while (fixedTime + 0.02f <= frameTime)
			{
				fixedTime += 0.02f; Time.time = fixedTime;
				Message("FixedUpdate");
				foreach (Rigidbody body in objects.ToList().Where(g => g).Select(g => g.GetComponent(typeof(Rigidbody))).OfType<Rigidbody>())
					body.Step(0.02f);
			}
			Time.time = frameTime; Time.deltaTime = step;

			Message("Update");
			foreach (MonoBehaviour b in Live())
				foreach (Invocation i in b.invokes.ToList())
					if (b && i.next <= Time.time && b.invokes.Contains(i))
					{
						if (i.rate > 0) i.next += i.rate; else b.invokes.Remove(i);
						Call(b, i.method, null);
					}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && (c.waitFor == null || c.waitFor.done) && c.waitUntil <= Time.time) Step(c);
			coroutines.RemoveAll(c => c.done);
			Message("LateUpdate");

			Gui();
			foreach (Object o in toDestroy.ToList())
				if (o is GameObject g) Remove(g); else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			toDestroy.Clear();
			if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; LoadLevel(level); }
		}

		static void Gui()
		{
			bool input = click != null || press != null || drag != null || keys.Count > 0;
			if (input)
			{
				Event.current = new Event { type = click != null ? EventType.MouseDown : press != null ? EventType.MouseUp : EventType.KeyDown, mousePosition = click ?? MousePosition() };
				GuiPass(Live().Where(b => b.enabled).OrderBy(b => b.depth).ToList());
			}
			click = null; press = null; drag = null;
			drawn = new List<Drawn>();
			Event.current = new Event { type = EventType.Repaint, mousePosition = MousePosition() };
			GuiPass(Live().Where(b => b.enabled).OrderByDescending(b => b.depth).ToList());
		}

		static Vector2 MousePosition() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		static void GuiPass(List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b || Method(b.GetType(), "OnGUI") == null) continue;
				GUI.matrix = Matrix4x4.identity; GUI.color = Color.white; GUI.depth = 0;
				Call(b, "OnGUI", null);
				b.depth = GUI.depth;
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.ToList().Where(g => g && g.inScene).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => b && b.awoken).ToList();
		}

		static void Message(string name)
		{
			foreach (MonoBehaviour b in Live())
				if (b && b.enabled) Call(b, name, null);
		}

		internal static void Step(Coroutine c)
		{
			if (!c.owner) { c.done = true; return; }
			c.waitFor = null; c.waitUntil = 0;
			if (!c.routine.MoveNext()) { c.done = true; return; }
			if (c.routine.Current is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
			else if (c.routine.Current is Coroutine other) c.waitFor = other;
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return m;
		}

		internal static void Call(Component target, string name, object value)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return;
			object result;
			try { result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && target is MonoBehaviour owner) owner.StartCoroutine(routine);
		}

		static void Remove(GameObject g)
		{
			foreach (Transform t in g.transform.Tree().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			g.transform.parent = null;
		}

		internal static void RequestLevel(string name) { levelToLoad = name; }
	}

	public class Drawn
	{
		public string kind, text;
		public Rect? rect;
		public Color color;
		public bool on;
		public override string ToString()
		{
			return kind + " \"" + text + "\"" + (kind == "toggle" || kind == "choice" ? (on ? " on" : " off") : "")
				+ (rect is Rect r ? " at " + r : "") + (color != Color.white ? " colour " + color : "");
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width = 1024, height = 640;
		public static bool fullScreen, showCursor = true;
		/// <summary>
		/// Always 1920 by 1080 here; Unity reports the desktop's actual resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		/// <summary>
		/// Applied at once here; in Unity the change takes effect only when the current frame has
		/// finished.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullScreen) { Screen.width = width; Screen.height = height; Screen.fullScreen = fullScreen; }
	}

	public enum KeyCode { BackQuote }

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>
		/// A name that is no key gives false here; Unity throws an ArgumentException for an unknown
		/// key name.
		/// </summary>
		public static bool GetKeyDown(string name) { return Engine.keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		/// <summary>
		/// True only for button 0 on a frame that got a click, since nothing is held here; Unity's
		/// GetMouseButton stays true the whole time the button is down.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.click != null; }
	}

	public static class PlayerPrefs
	{
		// Kept between runs in PlayerPrefs.txt beside the build, one key=value a line: read at first use, written on each change.
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> stored;
		internal static Dictionary<string, int> values
		{
			get { return stored ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>(); }
		}
		static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Files copied beside the build under Resources/; a GUISkin is art, so a blank one.
		public static Object Load(string path, Type type)
		{
			if (type == typeof(GUISkin)) return new GUISkin { name = path };
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}
}
