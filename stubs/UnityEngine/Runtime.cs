// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt: time, input, screen,
// application and scenes, player prefs, debug output and layers, as plain state that the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 60;
		public static float timeScale = 1;
		public static float time { get; private set; }
		/// <summary>This frame's step, fixed when the frame begins (a timeScale set during the frame counts from the next).</summary>
		public static float deltaTime { get; private set; }
		/// <summary>
		/// No smoothing here: this equals deltaTime, unlike Unity, which averages recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		/// <summary>
		/// Fixed at 0.02 and read-only, unlike Unity, where fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		/// <summary>
		/// Each frame counts as exactly 1/60 s scaled by timeScale, unlike Unity, which measures
		/// the real time between frames.
		/// </summary>
		internal static void Advance() { deltaTime = FrameLength * timeScale; time += deltaTime; }
		internal static void Reset() { time = 0; timeScale = 1; deltaTime = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log(RuntimeText(message));
		public static void LogWarning(object message) => Engine.Log("Warning: " + RuntimeText(message));
		public static void LogError(object message) => Engine.Log("Error: " + RuntimeText(message));
		static string RuntimeText(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString() ?? "Null";
	}

	public struct Resolution { public int width, height, refreshRate; }

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isWebPlayer => false;
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static bool CanStreamedLevelBeLoaded(string name) => Engine.HasScene(name);
		/// <summary>
		/// Only logs the address, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void ExternalEval(string script) { }
	}

	/// <summary>Player prefs in a plain key/value text file; the host sets the path.</summary>
	public static class PlayerPrefs
	{
		static string path = Path.Combine(Path.GetTempPath(), "playerprefs.txt");
		static Dictionary<string, string> values;

		public static string FilePath { get => path; set { path = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
		static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
		/// <summary>
		/// Every set or delete rewrites the whole file at once, unlike Unity, which writes on quit
		/// or on PlayerPrefs.Save.
		/// </summary>
		static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + Escape(p.Value)));

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0, Mouse1, Mouse2
	}

	/// <summary>Input for one frame, set by the host.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static float wheel, mouseDX, mouseDY;
		public static Vector3 mousePosition;
		public static string inputString = "";

		/// <summary>Presses a key (or mouse button: Mouse0 left, Mouse1 right, Mouse2 middle) for this frame; held keys stay down.</summary>
		public static void Press(KeyCode key, bool hold = false) { down.Add(key); if (hold) held.Add(key); }
		public static void Release(KeyCode key) => held.Remove(key);
		public static void Scroll(float amount) => wheel = amount;
		/// <summary>Moves the mouse to a screen point (y from the bottom), recording the motion.</summary>
		public static void MoveMouse(Vector3 p) { mouseDX = (p.x - mousePosition.x) / 10; mouseDY = (p.y - mousePosition.y) / 10; mousePosition = p; }
		internal static void EndFrame() { down.Clear(); wheel = 0; mouseDX = mouseDY = 0; inputString = ""; }
		internal static void Clear() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }

		public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
		static KeyCode Parse(string name) => Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
		public static bool anyKeyDown => down.Count > 0;
		static KeyCode Button(string name) => name == "Fire1" ? KeyCode.Mouse0 : name == "Fire2" ? KeyCode.Mouse1 : name == "Fire3" ? KeyCode.Mouse2 : throw new ArgumentException($"Input Button {name} is not setup.");
		public static bool GetButton(string name) => GetKey(Button(name));
		public static bool GetButtonDown(string name) => GetKeyDown(Button(name));
		public static float GetAxis(string name)
		{
			switch (name)
			{
				case "Mouse ScrollWheel": return wheel;
				case "Mouse X": return mouseDX;
				case "Mouse Y": return mouseDY;
				// Gives -1, 0 or 1 at once from the arrow keys only, unlike Unity, which eases the
				// axis toward its target and by default also reads A and D.
				case "Horizontal": return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
				case "Vertical": return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			}
			throw new ArgumentException($"Input Axis {name} is not setup.");
		}
	}

	/// <summary>Layers by name; the numbers agree with the ones the scripts use.</summary>
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static readonly string[] names = new string[32];
		static LayerMask()
		{
			string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "items", "machine", "others", "arrowTarget", "product", "balls" };
			for (int i = 0; i < builtIn.Length; i++) names[i] = builtIn[i];
		}
		public static int NameToLayer(string name) => System.Array.IndexOf(names, name);
		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
