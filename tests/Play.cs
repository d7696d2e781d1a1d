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
		PlayerPrefs.Path_ = prefs;
		UnityEngine.Random.InitState(1);
		Scenes.RegisterAll();
	}

	protected void Start(string scene = "logo") { Engine.LoadFirst(scene); Engine.Frame(); }
	protected string Do(params string[] commands) => string.Join("\n", commands.Select(Host.Run));
	protected static fieldGUI Hud => Find<fieldGUI>("GUI");
	protected static system System => (system)GameObject.Find("system").GetComponent("system");
	protected static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	protected static bool Drawn(string text) => GUI.DrawList.Any(e => e.text == text);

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

	/// <summary>No script's message threw.</summary>
	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
