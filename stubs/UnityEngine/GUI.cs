// A stand-in for the Unity engine's immediate-mode GUI: the repaint pass records what is drawn,
// the input pass answers a pending press (by text), click (by rect) or slider drag.
using System.Linq;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, KeyDown, Repaint, Used }

	public class Event
	{
		public static Event current;
		public EventType type;
		public int button;
		public Vector2 mousePosition;
		public void Use() { type = EventType.Used; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public const float LineHeight = 20;
		public string name;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
		public GUIStyle(string name) { this.name = name; }
		/// <summary>
		/// Height is a fixed 20 per line of text in this stub, with width and style ignored, unlike
		/// Unity, which measures the text in the style's font and wraps it to the width.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return (content.text ?? "").Split('\n').Length * LineHeight; }
	}

	public class GUISkin : Object
	{
		System.Collections.Generic.Dictionary<string, GUIStyle> styles = new System.Collections.Generic.Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle(styleName);
			return style;
		}
	}

	public class GUILayoutOption { }

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float half = angle * Mathf.PI / 360;
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(1, 1, 1))
				* Matrix4x4.TRS(Vector3.zero, new Quaternion(0, 0, Mathf.Sin(half), (float)System.Math.Cos(half)), new Vector3(1, 1, 1))
				* Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, new Vector3(1, 1, 1)) * GUI.matrix;
		}
	}

	public static class GUI
	{
		public static int depth;
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static bool Input { get { return Event.current != null && Event.current.type != EventType.Repaint && Event.current.type != EventType.Used; } }

		internal static void Record(string kind, string text, Rect? rect, bool on = false)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint || color.a == 0) return;
			Engine.drawn.Add(new Drawn { kind = kind, text = text, rect = rect is Rect r ? OnScreen(r) : null, color = color, on = on });
		}

		// A rect of the GUI's, placed on the screen through GUI.matrix.
		static Rect OnScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y)), b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height));
			return new Rect(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
		}

		// True when the pending press names this text, or the pending click falls in rect.
		internal static bool Acts(string text, Rect? rect)
		{
			if (!Input) return false;
			bool pressed = Engine.press != null && (text ?? "").Trim() == Engine.press;
			if (!pressed && rect is Rect r && Engine.click is Vector2 c && Event.current.type == EventType.MouseDown)
				pressed = OnScreen(r).Contains(c);
			if (pressed) Event.current.Use();
			return pressed;
		}

		internal static string Name(Texture t) { return t ? t.name : ""; }

		public static void Label(Rect position, string text, GUIStyle style) { Record("text", text, position); }
		public static void Label(Rect position, Texture image) { Record("texture", Name(image), position); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", Name(image), position); }
		public static bool Button(Rect position, string text) { Record("button", text, position); return Acts(text, position); }
		public static bool Toggle(Rect position, bool value, string text)
		{
			if (Acts(text, position)) value = !value;
			Record("toggle", text.Trim(), position, value);
			return value;
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// The width is dropped here, unlike Unity, whose option carries it to the layout; Height
		/// below does the same.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		/// <summary>
		/// Layout groups and areas do nothing in this stub, so GUILayout controls record a null
		/// rect, unlike Unity, which places each control inside its group.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("text", text, null); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("text", text, null); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Record("texture", GUI.Name(image), null); }
		public static bool Button(string text, params GUILayoutOption[] options) { return Button(new GUIContent(text), null, options); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("button", content.text, null);
			if (content.image) GUI.Record("texture", content.image.name, null);
			return GUI.Acts(content.text, null);
		}
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			if (GUI.Acts(text, null)) value = !value;
			GUI.Record("toggle", text.Trim(), null, value);
			return value;
		}
		/// <summary>
		/// xCount and style are ignored here, unlike Unity, which lays the choices out xCount to a
		/// row in that style.
		/// </summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Acts(texts[i], null)) selected = i;
			for (int i = 0; i < texts.Length; i++) GUI.Record("choice", texts[i], null, i == selected);
			return selected;
		}
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			if (Engine.drag is float v && Event.current.type != EventType.Repaint && Event.current.type != EventType.Used)
			{
				value = Mathf.Clamp(v, leftValue, rightValue);
				Event.current.Use();
			}
			GUI.Record("slider", value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), null);
			return value;
		}
	}
}
