// Stand-in for the Unity engine: the immediate-mode GUI. No pixels are drawn; each OnGUI pass
// records what it draws, in order, with its texts. A button returns true once when the host
// clicked its text (or, without text, its style's name); a text field returns what the host typed
// and a slider the value the host set.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public RectOffset overflow = new RectOffset();
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : Object { }

	public class GUILayoutOption { }

	public static class GUI
	{
		static List<string> pass = new List<string>();
		static int fields, sliders;
		static string click, typed;
		static int typedField, slideIndex;
		static float? slideValue;

		/// <summary>What the last finished OnGUI pass drew, a line each ("button Resume", ...).</summary>
		public static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();

		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;

		/// <summary>The host clicks the button with this text (or style name) in the next pass.</summary>
		public static void Click(string label) { click = label; }
		/// <summary>The host types into the field of that order (from 0) in the next pass.</summary>
		public static void Type(int field, string text) { typedField = field; typed = text; }
		/// <summary>The host sets the slider of that order (from 0) in the next pass.</summary>
		public static void Slide(int slider, float value) { slideIndex = slider; slideValue = value; }

		internal static void Reset()
		{
			pass = new List<string>();
			LastFrame = pass;
			click = typed = null;
			slideValue = null;
			color = Color.white;
			skin = null;
		}

		internal static void BeginPass()
		{
			pass = new List<string>();
			fields = sliders = 0;
			color = Color.white;
		}

		internal static void EndPass()
		{
			LastFrame = pass;
			click = typed = null;
			slideValue = null;
		}

		internal static string Show(string text) { return (text ?? "").Replace("\n", "\\n"); }
		internal static void Record(string kind, string text) { pass.Add(kind + " " + Show(text)); }
		// A box without text shows its style's background texture, or else the style's name.
		internal static string Boxed(string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text) || style == null) return text;
			return style.normal.background != null ? style.normal.background.name : style.name;
		}

		internal static bool Pressed(string text, GUIStyle style)
		{
			string label = string.IsNullOrEmpty(text) ? (style == null ? "" : style.name) : text;
			Record("button", label);
			if (click == null || click != Show(label)) return false;
			click = null;
			return true;
		}

		internal static string Field(string text, int maxLength)
		{
			if (typed != null && fields == typedField)
			{
				text = maxLength >= 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
			}
			fields++;
			Record("field", text);
			return text;
		}

		internal static float Slider(float value, float min, float max)
		{
			if (slideValue.HasValue && sliders == slideIndex)
			{
				value = Mathf.Clamp(slideValue.Value, Math.Min(min, max), Math.Max(min, max));
				slideValue = null;
			}
			sliders++;
			Record("slider", value.ToString(CultureInfo.InvariantCulture));
			return value;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", (image == null ? "none" : image.name) + " alpha=" + color.a.ToString("0.00", CultureInfo.InvariantCulture));
		}
		public static void Box(Rect position, string text, GUIStyle style) { Record("box", Boxed(text, style)); }
		public static void Label(Rect position, string text) { Record("label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text); }
		public static bool Button(Rect position, string text) { return Pressed(text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text, style); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return Pressed(text, style); }

		public delegate void WindowFunction(int id);
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("window", text);
			func(id);
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>A scrolled view records its position ("scroll X,Y"); content size is not known, so it is not clamped.</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			if (scrollPosition != Vector2.zero) GUI.Record("scroll", scrollPosition.x.ToString(CultureInfo.InvariantCulture) + "," + scrollPosition.y.ToString(CultureInfo.InvariantCulture));
			return scrollPosition;
		}
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysHorizontal, bool alwaysVertical, params GUILayoutOption[] options) { return BeginScrollView(scrollPosition); }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("box", GUI.Boxed(text, style)); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("box", "texture " + (image == null ? "none" : image.name)); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text, style); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Field(text, -1); }
		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options) { return GUI.Field(text, maxLength); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return GUI.Slider(value, leftValue, rightValue); }
	}
}
