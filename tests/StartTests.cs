/*
 * Drives the game from boot through the title screen and the new-game intro with Do steps,
 * checking the loaded level, found objects, drawn GUI text and system state after each stage. Each
 * test starts the game fresh, so the waits decide which level or message is current when an
 * assertion runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void BootShowsTheLogoThenLoadsSystemAndTheTitle()
	{
		Start();
		Do("wait 2.5");
		// The logo level is still loaded after 2.5 seconds; one second later the opening level is
		// loaded and the system object with its recipes exists.
		Assert.Equal("logo", Application.loadedLevelName);
		Do("wait 1");
		Assert.Equal("opening", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("system"));
		Assert.True(System.recipes.length > 0);
	}

	[Fact]
	public void ASceneStartedOnItsOwnFetchesTheSystemAndReturns()
	{
		Start("itemShowcase");
		// Before the system exists the showcase's Start fails, as it did in the editor.
		Assert.Contains("showcase.Start", Assert.Single(Engine.Errors).StackTrace);
		Engine.Errors.Clear();
		Do("wait 1");
		Assert.Equal("itemShowcase", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("system"));
		Assert.Null(GameObject.Find("redirect"));
		Assert.Equal(System.items.Length, GameObject.Find("items").transform.childCount);
	}

	[Fact]
	public void TitleShowsButtonsOnAnyKeyAndCreditsOpenAndClose()
	{
		// Only save slot 1 is named, so the title labels it Data 2 and pressing it selects
		// currentSave 1.
		PlayerPrefs.SetString("saveDataName1", "Day 3");
		Start();
		Do("wait 4");
		Assert.False(Drawn("NEW GAME"));
		Do("key A");
		Assert.True(Drawn("NEW GAME"));
		Assert.True(Drawn("Data 2: Day 3"));
		Assert.DoesNotContain(GUI.DrawList, e => e.text.StartsWith("Data 1") || e.text.StartsWith("Auto"));
		Do("press Credit");
		Assert.True(Drawn("Close"));
		Do("press Close");
		Assert.False(Drawn("Close"));
		// A right click closes the credits just as the Close button does.
		Do("press Credit", "rclick 10 10");
		Assert.False(Drawn("Close"));
		Do("press Data 2: Day 3");
		Assert.Equal(1, System.currentSave);
		Assert.Equal("testScene", System.levelToLoad);
	}

	[Fact]
	public void NewGameRunsTheIntroAndTheGuideChoiceYes()
	{
		Start();
		Do("wait 4", "key A", "press NEW GAME", "wait 2");
		Assert.Equal("openingCG", Application.loadedLevelName);
		Do("wait 1");
		Assert.True(Drawn("I bought a dream house with a garden!"));
		Do("key A", "wait 1");
		Assert.True(Drawn("But now it's gone..."));
		Do("key A");
		Assert.True(Drawn("Do you want to start the game with a guide?"));
		Do("press Yes (Recommended)");
		Assert.True(System.isNewGame);
		Assert.Equal(0, System.money);
		Assert.Equal("testScene", System.levelToLoad);
	}

	[Fact]
	public void GuideChoiceNoSkipsTheTutorial()
	{
		Start();
		// Here the intro lines are not keyed through; 27 seconds pass before the guide choice is
		// pressed.
		Do("wait 4", "key A", "press NEW GAME", "wait 27");
		Do("press No");
		system s = System;
		Assert.Equal(150, s.money);
		Assert.True(s.checkFlag("tutorialEnd") == false && s.checkFlag("showStore") && s.checkFlag("makerIsPlaced"));
		Assert.Equal(1, s.searchStorage("maker", "count"));
		Assert.True((bool)s.getRecipe("iceCube")[4]);
		Assert.Equal("testScene", s.levelToLoad);
	}

	[Fact]
	public void TitleDemoLineTurnsTheTapeIntoAHum()
	{
		Start();
		Do("wait 16");
		Assert.NotNull(GameObject.Find("hum"));
		Assert.Null(GameObject.Find("cassetTape"));
		Assert.True(GameObject.Find("hum").transform.position.x > 5);
	}
}
