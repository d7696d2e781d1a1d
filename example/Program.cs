// The start: a console host that plays the engine's part. It registers the scenes, loads "logo",
// runs frames and turns typed commands (one a line on standard input) into mouse and key input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Parsing and printing use the invariant culture, so numbers in commands and output keep a
		// dot as the decimal point whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".field-of-machines-prefs.txt");
		Scenes.RegisterAll();
		// One frame runs after loading "logo", before any command is read, so the first command
		// already meets a scene that has gone through a frame.
		Engine.LoadFirst("logo");
		Engine.Frame();
		string line;
		// Input ends at end of stream or on "quit"; blank lines are skipped, and every other line
		// prints Run's result, an empty line for commands that return "".
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit") break;
			if (line.Length > 0) Console.WriteLine(Host.Run(line));
		}
	}
}

/// <summary>Carries out one typed command and returns what it prints.</summary>
public static class Host
{
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static string Run(string line)
	{
		// Splits at the first space only: words[0] is the command, arg the rest kept whole (press,
		// key, hold, type use it), args that rest split on spaces; "click 100 40" gives args
		// ["100", "40"].
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait": Engine.Run(Number(args[0])); return "";
			case "frames": for (int i = int.Parse(args[0]); i > 0; i--) Engine.Frame(); return "";
			case "mouse": Mouse(Number(args[0]), Number(args[1])); Frames(); return "";
			case "click": return Click(Number(args[0]), Number(args[1]), KeyCode.Mouse0);
			case "rclick": return Click(Number(args[0]), Number(args[1]), KeyCode.Mouse1);
			case "press":
				// A button with that text, else the text that lies on a button, else the last such text.
				var named = GUI.DrawList.Where(x => x.text == arg).Cast<GUIElement?>().ToList();
				GUIElement? e = named.LastOrDefault(x => x.Value.kind == "Button")
					?? named.LastOrDefault(x => GUI.DrawList.Any(b => b.kind == "Button" && b.rect.Contains(x.Value.rect.center)))
					?? named.LastOrDefault();
				if (e == null) return $"nothing drawn reads '{arg}'";
				return Click(e.Value.rect.center.x, e.Value.rect.center.y, KeyCode.Mouse0);
			case "key":
				// In "LeftControl+S" every key but the last is held through the frame in which the
				// last is pressed, then released on a second frame.
				string[] keys = arg.Split('+');
				foreach (string k in keys.Take(keys.Length - 1)) Input.Press(Key(k), true);
				Input.Press(Key(keys.Last()));
				Engine.Frame();
				foreach (string k in keys.Take(keys.Length - 1)) Input.Release(Key(k));
				Engine.Frame();
				return "";
			case "hold": Input.Press(Key(arg), true); Frames(); return "";
			case "release": Input.Release(Key(arg)); Frames(); return "";
			case "type": GUI.Typed = arg; Input.inputString = arg; Frames(); return "";
			case "scroll": Input.Scroll(Number(args[0])); Frames(); return "";
			case "gui": return string.Join("\n", GUI.DrawList.Select(x => x.ToString()));
			case "objects": return Objects(arg);
		}
		return $"unknown command: {words[0]}";
	}

	/// <summary>
	/// Names match KeyCode ignoring case; an unknown name throws out of Run, and Main does not
	/// catch it.
	/// </summary>
	static KeyCode Key(string name) => Enum.TryParse(name, true, out KeyCode k) ? k : throw new ArgumentException($"no key {name}");
	/// <summary>
	/// Commands give y from the top, Input counts it from the bottom: on a 600-pixel-high screen y
	/// 100 becomes 500.
	/// </summary>
	static void Mouse(float x, float y) => Input.MoveMouse(new Vector3(x, Screen.height - y, 0));
	static string Click(float x, float y, KeyCode button)
	{
		Mouse(x, y);
		Input.Press(button);
		if (button == KeyCode.Mouse0) GUI.Click = new Vector2(x, y);
		Frames();
		return "";
	}

	/// <summary>The frame that takes the input, then one that shows its result.</summary>
	static void Frames() { Engine.Frame(); Engine.Frame(); }

	static string Objects(string filter)
	{
		Camera cam = Camera.main;
		return string.Join("\n", UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.Where(g => filter.Length == 0 || g.name.Contains(filter))
			.Select(g =>
			{
				string screen = "";
				if (cam != null)
				{
					Vector3 s = cam.WorldToScreenPoint(g.transform.position);
					// Only objects in front of the camera (z > 0) get a screen position, with y
					// turned back to count from the top.
					if (s.z > 0) screen = string.Format(CultureInfo.InvariantCulture, " screen ({0:0}, {1:0})", s.x, Screen.height - s.y);
				}
				return $"{g.name} {g.transform.position}{screen}";
			}));
	}
}
