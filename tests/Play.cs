using System;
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
		Engine.Reset();
		Catalogue.Reset();
		PlayerPrefs.Path_ = prefs;
		UnityEngine.Random.InitState(1);
		Scenes.RegisterAll();
	}

	protected void Start(string scene = "logo") { Engine.LoadFirst(scene); Engine.Frame(); }
	protected string Do(params string[] commands) => string.Join("\n", commands.Select(Host.Run));
	protected static system System => (system)GameObject.Find("system").GetComponent("system");
	protected static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();
	protected static bool Drawn(string text) => GUI.DrawList.Any(e => e.text == text);

	/// <summary>No script's message threw.</summary>
	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
