// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt: immediate-mode GUI. Groups,
// windows, scroll views and the GUI matrix place each control on the screen; a control that is drawn
// goes into the frame's draw list for the host to print; a Button is true when this frame's click
// falls inside its screen rect; sliders take the value under a click; a clicked TextField takes the
// typed text; GUILayout stacks elements top to bottom.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		public static GUIStyle none => new GUIStyle();
		/// <summary>
		/// A new style starts at 14 here, and CalcHeight measures with that size. Unity's default
		/// GUIStyle has fontSize 0, which means the font's own size.
		/// </summary>
		public int fontSize = 14;
		/// <summary>The height the text takes when wrapped at the width (an average glyph is half the font size wide).</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			// Unity measures wrapped height with the style's font and padding, while this estimate
			// uses only fontSize. For example, width 70 at size 14 gives 10 glyphs a line, so a
			// 25-character line takes 3 lines, which is 54 px.
			int perLine = Math.Max(1, (int)(width / (fontSize * 0.5f)));
			int lines = content.text.Split('\n').Sum(l => Math.Max(1, (l.Length + perLine - 1) / perLine));
			return lines * (fontSize + 4);
		}
	}

	/// <summary>A skin: named styles, made by the host with the names the files ask for.</summary>
	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		/// <summary>
		/// Only customStyles are searched, by exact name. Unity's FindStyle also finds the skin's
		/// built-in styles, such as button or label.
		/// </summary>
		public GUIStyle FindStyle(string styleName) => customStyles.FirstOrDefault(s => s.name == styleName);
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s == null) Debug.LogWarning($"Unable to find style '{styleName}' in skin '{name}'");
			return s ?? GUIStyle.none;
		}
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip ?? ""; }
		internal string Shown => image != null ? image.name : text;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Event
	{
		/// <summary>
		/// This is one fixed instance that carries only mousePosition. In Unity, Event.current is
		/// the event being processed at that moment.
		/// </summary>
		public static Event current { get; } = new Event();
		/// <summary>The mouse in the coordinates of the group or window being drawn.</summary>
		public Vector2 mousePosition => GUI.ToLocal(GUI.Mouse);
	}

	/// <summary>One drawn element: its kind, screen rect and text or texture name.</summary>
	public struct GUIElement
	{
		public string kind, text;
		public Rect rect;
		public override string ToString() => $"{kind} [{rect.x:0},{rect.y:0} {rect.width:0}x{rect.height:0}] {text.Replace("\n", " / ")}";
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color = Color.white;
		/// <summary>
		/// Never read in this stub, so it has no effect on drawing order. In Unity, scripts with a
		/// lower depth draw their controls over those with a higher one.
		/// </summary>
		public static int depth;
		public static string tooltip = "";
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static List<GUIElement> drawn = new List<GUIElement>(), last = new List<GUIElement>();
		static readonly Stack<(Vector2 origin, Rect clip)> groups = new Stack<(Vector2, Rect)>();
		static Vector2 origin;
		static Rect clip;
		static List<Rect> windowsNow = new List<Rect>(), windowsLast = new List<Rect>();
		static readonly List<Action> windowCalls = new List<Action>();
		static bool inWindow, clickUsed;
		static Vector2? focusedField;

		/// <summary>This frame's click (GUI coordinates, from the top) and the text typed into a focused field.</summary>
		public static Vector2? Click;
		public static string Typed = "";
		/// <summary>The mouse in GUI coordinates (y from the top).</summary>
		internal static Vector2 Mouse => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		/// <summary>The elements drawn in the last whole frame.</summary>
		public static IReadOnlyList<GUIElement> DrawList => last;

		internal static void Reset() { drawn.Clear(); last.Clear(); windowsLast.Clear(); Click = null; Typed = ""; focusedField = null; skin = null; }
		internal static void BeginFrame() { drawn = new List<GUIElement>(); windowsNow = new List<Rect>(); clickUsed = false; }
		internal static void BeginCall()
		{
			groups.Clear(); origin = Vector2.zero; clip = new Rect(0, 0, Screen.width, Screen.height);
			matrix = Matrix4x4.identity; color = Color.white; tooltip = ""; GUILayout.Begin(clip); skin = defaultSkin;
		}
		internal static void EndFrame()
		{
			foreach (Action w in windowCalls.ToList()) w();
			windowCalls.Clear();
			last = drawn; windowsLast = windowsNow; Click = null; Typed = "";
		}

		internal static Vector2 ToLocal(Vector2 screen)
		{
			Matrix4x4 inv = matrix.inverse;
			Vector3 p = inv.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0));
			return new Vector2(p.x - origin.x, p.y - origin.y);
		}
		static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + origin.x, r.y + origin.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + origin.x, r.yMax + origin.y, 0));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
		}
		static bool Visible(Rect s) => s.xMax > clip.x && s.x < clip.xMax && s.yMax > clip.y && s.y < clip.yMax;
		static Rect Record(string kind, Rect r, string text)
		{
			Rect s = ToScreen(r);
			if (Visible(s)) drawn.Add(new GUIElement { kind = kind, rect = s, text = text ?? "" });
			return s;
		}
		static bool Hover(Rect s) => s.Contains(Mouse) && clip.Contains(Mouse);
		static void Tip(Rect s, GUIContent c) { if (Hover(s) && c.tooltip.Length > 0) tooltip = c.tooltip; }
		/// <summary>The click falls inside the control, not on a window drawn over it, and nothing took it yet.</summary>
		static bool Clicked(Rect s)
		{
			if (Click == null || clickUsed || !s.Contains(Click.Value) || !clip.Contains(Click.Value)) return false;
			if (!inWindow && windowsLast.Any(w => w.Contains(Click.Value))) return false;
			return true;
		}

		public static void Label(Rect r, string text) => Label(r, new GUIContent(text), null);
		public static void Label(Rect r, string text, GUIStyle style) => Label(r, new GUIContent(text), style);
		public static void Label(Rect r, Texture image) => Label(r, new GUIContent(image), null);
		public static void Label(Rect r, Texture image, GUIStyle style) => Label(r, new GUIContent(image), style);
		public static void Label(Rect r, GUIContent content) => Label(r, content, null);
		/// <summary>
		/// The style argument is ignored here, as in every other control of this class. Unity lays
		/// out and draws each control by its style.
		/// </summary>
		public static void Label(Rect r, GUIContent content, GUIStyle style) => Tip(Record("Label", r, content.Shown), content);

		public static void Box(Rect r, string text) => Box(r, new GUIContent(text), null);
		public static void Box(Rect r, string text, GUIStyle style) => Box(r, new GUIContent(text), style);
		public static void Box(Rect r, Texture image) => Box(r, new GUIContent(image), null);
		public static void Box(Rect r, Texture image, GUIStyle style) => Box(r, new GUIContent(image), style);
		public static void Box(Rect r, GUIContent content) => Box(r, content, null);
		public static void Box(Rect r, GUIContent content, GUIStyle style) => Tip(Record("Box", r, content.Shown), content);

		public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, image?.name);
		/// <summary>
		/// The ScaleMode and alphaBlend arguments are ignored, and only the rect and texture name
		/// are recorded. Unity fits the image into the rect according to the mode.
		/// </summary>
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) => DrawTexture(r, image);
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) => DrawTexture(r, image);

		public static bool Button(Rect r, string text) => Button(r, new GUIContent(text), null);
		public static bool Button(Rect r, string text, GUIStyle style) => Button(r, new GUIContent(text), style);
		public static bool Button(Rect r, Texture image) => Button(r, new GUIContent(image), null);
		public static bool Button(Rect r, Texture image, GUIStyle style) => Button(r, new GUIContent(image), style);
		public static bool Button(Rect r, GUIContent content) => Button(r, content, null);
		public static bool Button(Rect r, GUIContent content, GUIStyle style)
		{
			Rect s = Record("Button", r, content.Shown);
			Tip(s, content);
			if (!Clicked(s)) return false;
			clickUsed = true;
			return true;
		}

		public static float HorizontalSlider(Rect r, float value, float left, float right) => Slider(r, value, left, right, false);
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) => Slider(r, value, left, right, false);
		public static float VerticalSlider(Rect r, float value, float top, float bottom) => Slider(r, value, top, bottom, true);
		public static float VerticalSlider(Rect r, float value, float top, float bottom, GUIStyle slider, GUIStyle thumb) => Slider(r, value, top, bottom, true);

		/// <summary>A click on the track sets the value under it; the thumb (10 px) keeps the ends reachable.</summary>
		static float Slider(Rect r, float value, float from, float to, bool vertical)
		{
			Rect s = Record("Slider", r, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (!Clicked(s)) return value;
			clickUsed = true;
			float offset = vertical ? Click.Value.y - s.y : Click.Value.x - s.x, length = vertical ? s.height : s.width;
			return from + Mathf.Clamp01((offset - 5) / Math.Max(1, length - 10)) * (to - from);
		}

		public static string TextField(Rect r, string text) => TextField(r, text, int.MaxValue, null);
		public static string TextField(Rect r, string text, int maxLength) => TextField(r, text, maxLength, null);
		public static string TextField(Rect r, string text, GUIStyle style) => TextField(r, text, int.MaxValue, style);
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			Rect s = ToScreen(r);
			// Focus is kept as the field's screen position rather than a control ID as in Unity.
			// Two fields drawn at the same spot therefore share focus and typed text.
			if (Clicked(s)) { clickUsed = true; focusedField = new Vector2(s.x, s.y); }
			if (focusedField == new Vector2(s.x, s.y) && Typed.Length > 0)
			{
				foreach (char c in Typed)
					text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
				if (text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			Record("TextField", r, text);
			return text;
		}

		/// <summary>
		/// Empty in this stub. Unity brings that window to the front.
		/// </summary>
		public static void FocusWindow(int id) { }

		public static Rect Window(int id, Rect r, WindowFunction func, string text) => Window(id, r, func, new GUIContent(text), null);
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) => Window(id, r, func, new GUIContent(text), style);
		public static Rect Window(int id, Rect r, WindowFunction func, Texture image) => Window(id, r, func, new GUIContent(image), null);
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) => Window(id, r, func, content, null);
		/// <summary>Windows are drawn after every OnGUI of the frame, over the rest, with their rect as origin.</summary>
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style)
		{
			GUISkin s = skin; Matrix4x4 m = matrix; Color c = color; Vector2 o = origin;
			windowCalls.Add(() =>
			{
				skin = s; matrix = m; color = c; origin = o; groups.Clear(); clip = new Rect(0, 0, Screen.width, Screen.height);
				Rect screen = Record("Window", r, content.Shown);
				windowsNow.Add(screen);
				bool was = inWindow;
				inWindow = true;
				BeginGroup(r);
				GUILayout.Begin(new Rect(0, 0, r.width, r.height));
				try { func(id); }
				catch (Exception e) { Engine.Report(e); }
				finally { EndGroup(); inWindow = was; }
			});
			return r;
		}

		public static void BeginGroup(Rect r)
		{
			groups.Push((origin, clip));
			Rect s = ToScreen(r);
			origin = new Vector2(origin.x + r.x, origin.y + r.y);
			clip = Intersect(clip, s);
		}
		public static void BeginGroup(Rect r, GUIStyle style) => BeginGroup(r);
		public static void BeginGroup(Rect r, string text, GUIStyle style) { Record("Box", r, text); BeginGroup(r); }
		public static void EndGroup() { if (groups.Count > 0) (origin, clip) = groups.Pop(); }
		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			return new Rect(x, y, Math.Max(0, Math.Min(a.xMax, b.xMax) - x), Math.Max(0, Math.Min(a.yMax, b.yMax) - y));
		}

		/// <summary>A scroll view: the wheel over it scrolls it; the content is drawn at rect - scroll.</summary>
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view)
		{
			Rect s = ToScreen(r);
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (wheel != 0 && s.Contains(Mouse)) scroll.y -= wheel * 200;
			scroll.y = Mathf.Clamp(scroll.y, 0, Math.Max(0, view.height - r.height));
			scroll.x = Mathf.Clamp(scroll.x, 0, Math.Max(0, view.width - r.width));
			// No scrollbars are recorded or given space here. Unity draws them inside the rect
			// when the view is larger than it.
			groups.Push((origin, clip));
			clip = Intersect(clip, s);
			origin = new Vector2(origin.x + r.x - scroll.x, origin.y + r.y - scroll.y);
			return scroll;
		}
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view, bool alwaysShowHorizontal, bool alwaysShowVertical) => BeginScrollView(r, scroll, view);
		public static void EndScrollView() => EndGroup();
	}

	public static class GUIUtility
	{
		public static Vector2 GUIToScreenPoint(Vector2 p)
		{
			Vector2 local = GUI.ToLocal(Vector2.zero);
			return new Vector2(p.x - local.x, p.y - local.y);
		}
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Matrix4x4 t = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, Vector3.one);
			Matrix4x4 back = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = t * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one) * back * GUI.matrix;
		}
	}

	public class GUILayoutOption
	{
		internal float? width, height;
	}

	/// <summary>Automatic layout: elements stacked top to bottom in the current area.</summary>
	public static class GUILayout
	{
		static Rect area;
		static float y;
		static readonly Stack<(Rect, float)> saved = new Stack<(Rect, float)>();
		internal static void Begin(Rect r) { area = r; y = 0; saved.Clear(); }

		static Rect Next(GUILayoutOption[] options, float defaultHeight)
		{
			float w = options.Select(o => o.width).LastOrDefault(v => v.HasValue) ?? area.width;
			float h = options.Select(o => o.height).LastOrDefault(v => v.HasValue) ?? defaultHeight;
			var r = new Rect(area.x, area.y + y, w, h);
			y += h;
			return r;
		}
		public static GUILayoutOption Width(float w) => new GUILayoutOption { width = w };
		public static GUILayoutOption Height(float h) => new GUILayoutOption { height = h };
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(Next(options, 20), text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Label(Next(options, 40), text, style);
		public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Label(Next(options, 20), image);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(Next(options, 22), text);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Button(Next(options, 22), text, style);
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options)
		{
			Rect r = Next(options, area.height - y);
			saved.Push((area, y));
			scroll = GUI.BeginScrollView(r, scroll, new Rect(0, 0, r.width, 100000));
			area = new Rect(0, 0, r.width, r.height);
			y = 0;
			return scroll;
		}
		public static void EndScrollView()
		{
			GUI.EndScrollView();
			if (saved.Count > 0) (area, y) = saved.Pop();
		}
	}
}
