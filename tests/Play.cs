using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as the start does, with fresh prefs, and drives it with the start's commands.</summary>
public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Catalogue.Reset();
		PlayerPrefs.FilePath = prefs;
		UnityEngine.Random.InitState(1);
		Scenes.RegisterAll();
	}

	protected void Start(string scene = "logo") { Engine.LoadFirst(scene); Engine.Frame(); }

	/// <summary>Quits and starts the game again on the same prefs, as a new run does.</summary>
	protected void Restart()
	{
		Engine.Reset();
		Catalogue.Reset();
		PlayerPrefs.FilePath = prefs;
		Scenes.RegisterAll();
		Start();
	}
	protected string Do(params string[] commands) => string.Join("\n", commands.Select(Host.Run));
	protected static fieldGUI Hud => Find<fieldGUI>("GUI");
	protected static system System => (system)GameObject.Find("system").GetComponent("system");
	protected static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	protected static bool Drawn(string text) => GUI.DrawList.Any(e => e.text == text);
	/// <summary>The one slider drawn in the last frame.</summary>
	protected static GUIElement Slider => GUI.DrawList.Single(e => e.kind == "Slider");
	/// <summary>The items of that name on the field.</summary>
	protected static Transform[] Items(string name) => GameObject.Find("items").transform.Cast<Transform>().Where(t => t.name == name).ToArray();

	/// <summary>From the title through the intro to the field, with or without the guide (Shift+C first for cheat mode).</summary>
	protected void NewGame(bool guide, bool cheat = false)
	{
		Start();
		Do("wait 4");
		if (cheat) Do("key LeftShift+C");
		Do("key A", "press NEW GAME", "wait 2", "key A", "key A", guide ? "press Yes (Recommended)" : "press No", "wait 2");
		Assert.Equal("testScene", Application.loadedLevelName);
	}

	/// <summary>Pages through the story messages that hold the game until the last one is closed.</summary>
	protected void CloseMessages()
	{
		Do("wait 1.2");
		for (int i = 0; i < 30 && (Drawn("Next") || Drawn("Close")); i++) Do(Drawn("Next") ? "press Next" : "press Close", "wait 1.2");
	}

	/// <summary>Runs the clock to the end of the day at x4 (cheat mode's Shift+T) and shows the whole pay check with its save buttons.</summary>
	protected void EndTheDay()
	{
		Do("key LeftShift+T", "wait 0.5", "press x2", "press x4");
		while (!Hud.itsEndOfDay) { Do("wait 0.5"); CloseMessages(); }
		Do("key A");
	}

	protected static piggyBank Piggy => Find<piggyBank>("piggyBank");

	/// <summary>Clicks the piggy bank, drags the investment to the most it takes and invests.</summary>
	protected void InvestAll()
	{
		Do(At("mouse", Piggy.transform.position), At("click", Piggy.transform.position));
		GUIElement slider = Slider;
		Do($"click {slider.rect.xMax - 1} {slider.rect.center.y}", "press Invest!");
	}

	/// <summary>Where an item dropped is sold at the first gate.</summary>
	protected static readonly Vector3 GrassLandGate = new Vector3(0, 1, 6.5f);

	/// <summary>Runs the clock at x4 until the gates open at 7:00.</summary>
	protected void UntilTheGatesOpen()
	{
		Do("press x2", "press x4");
		while (!Find<gate>("grassLand").openGate) { Do("wait 1"); CloseMessages(); }
		Do("press x1");
	}

	/// <summary>A typed command at the screen point (GUI coordinates) where the main camera shows a world point.</summary>
	protected static string At(string command, Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#} {2:0.#}", command, s.x, Screen.height - s.y);
	}

	/// <summary>Takes a machine (or, from the item tab, a storage box of an item) out of the inventory and places
	/// it on cell (x, z), turned a quarter right per turn; returns what was placed.</summary>
	protected GameObject Place(string name, int x, int z, int turns = 0, string tab = "machineTab")
	{
		Do("key D", "wait 0.5", "press " + tab, "mouse 1000 150", "scroll 5");
		for (int i = 0; i < 5 && !Drawn(name); i++) Do("scroll -1");
		Do("press " + name, At("mouse", new Vector3(x, 0, z)), "wait 0.3");
		GameObject placed = Hud.objToPlace;
		for (int i = 0; i < turns; i++) Do("scroll 1");
		Do(At("click", new Vector3(x, 0, z)), "key D");
		CloseMessages();
		return placed;
	}

	/// <summary>Right-clicks a machine and presses an entry of its option menu.</summary>
	protected void Option(GameObject machine, string entry) => Do(At("mouse", machine.transform.position), At("rclick", machine.transform.position), "press " + entry);

	/// <summary>An item made from the game's own prefab, dropped at a point.</summary>
	protected static item Drop(string gameName, Vector3 at) =>
		((GameObject)UnityEngine.Object.Instantiate(System.getItem(gameName), at, Quaternion.identity)).GetComponent<item>();

	/// <summary>No script's message threw.</summary>
	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
