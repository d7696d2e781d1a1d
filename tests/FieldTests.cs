/*
 * Plays the opening of the field scene through the Play harness: a new game with and without the
 * guide, a whole day with its gates, the evening pay check and save screen, and the HUD's buttons
 * and camera controls. Each test begins with NewGame, which walks from the title to testScene.
 * Most then call CloseMessages before any timed command, because an open story message holds
 * timeScale at 0. Assertions read live state through Hud, System, Sun and Find, and drawn text
 * through Drawn, so they reflect only the last frame the commands produced.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class FieldTests : Play
{
	/// <summary>
	/// GameObject.Find runs again on every read, so this follows the sun object of whatever scene
	/// is loaded at the time.
	/// </summary>
	static sunLight Sun => Find<sunLight>("sunBall");

	[Fact]
	public void NewGameWithTheGuideBeginsDayOneWithThePushPadPlaced()
	{
		NewGame(guide: true);
		// Single fails the test unless the machines parent holds exactly one child, so the guided
		// start must place nothing but this pad.
		GameObject pad = GameObject.Find("machines").transform.Cast<Transform>().Single().gameObject;
		Assert.Equal("pushPad", pad.name);
		Assert.Equal(new Vector3(4, 0.2f, -1), pad.transform.position);
		Assert.True(pad.GetComponent<pushPad>().working);
		Assert.Equal(0, System.money);
		Assert.Equal(1, System.day);
		Assert.NotNull(GameObject.Find("pushPadArrow"));
		// One second in, the opening message must be drawn with the clock frozen at timeScale 0,
		// and closing the messages must bring it back to 1.
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("I need a lot of money to rebuild the house...\nMy life is a disaster..."));
		CloseMessages();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(8, Sun.time);
	}

	[Fact]
	public void NewGameWithoutTheGuideStartsWithTheKitAndStock()
	{
		NewGame(guide: false);
		Assert.Equal(150, System.money);
		Assert.Equal(1, System.searchStorage("maker", "count"));
		Assert.Equal(6, System.searchStorage("pushPad", "count"));
		Assert.True(Hud.showStoreButton && Hud.showStorageButton && Hud.showPauseButton);
		// The store's inventory is an Array of Arrays; summing their lengths only checks that at
		// least one group holds goods.
		Assert.True(Find<storeData>("storeData").inventory.Cast<Array>().Sum(g => g.length) > 0);
	}

	[Fact]
	public void TheDayRunsOpensAndClosesTheGatesAndEnds()
	{
		NewGame(guide: false);
		CloseMessages();
		gate first = Find<gate>("grassLand");
		Assert.Contains(Sun.todaysWeather, new[] { "sunny", "rainy", "thunder" });
		Assert.False(first.openGate);
		// x2 then x4 leaves timeScale at 4, as the HUD test shows, so eight real seconds carry the
		// sun past 7 and the gate opens.
		Do("press x2", "press x4", "wait 8");
		Assert.True(Sun.time > 7);
		CloseMessages();
		Assert.True(first.openGate);
		Assert.Equal("open", first.shutter.animation.lastPlayed);
		// Stops at 21.2 or at the day's end, whichever comes first; each pass closes messages so
		// none can freeze the clock between waits.
		while (Sun.time < 21.2f && !Hud.itsEndOfDay) { Do("wait 5"); CloseMessages(); }
		Assert.False(first.openGate);
		Assert.Equal("close", first.shutter.animation.lastPlayed);
		// Once the gate has closed, waiting on must reach the end of day, where timeScale drops to
		// 0.
		while (!Hud.itsEndOfDay) { Do("wait 5"); CloseMessages(); }
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void EndOfDayRevealsThePayCheckSavesAndBeginsTheNextDay()
	{
		NewGame(guide: false);
		CloseMessages();
		Do("key LeftShift+C"); // cheat keys on the starting money of $150
		for (int evening = 1; evening <= 2; evening++)
		{
			// Shift+P is sent only on the first evening, and only that evening asserts the copper
			// bonus below.
			if (evening == 1) Do("key LeftShift+P");
			Do("key LeftShift+T", "wait 0.5", "press x2", "press x4");
			CloseMessages();
			while (Sun.time < 23.8f) Do("wait 0.1");
			// The loop above brings the clock just past 23.8 in tenth-second steps, then x1
			// restores normal speed for the last stretch, which the next loop waits out in the
			// same steps.
			Do("press x1");
			while (!Hud.itsEndOfDay) Do("wait 0.1");
			// The pay check is revealed in stages: after half a second only the starting money
			// shows, after two seconds the earnings too, and current money appears only after key
			// A.
			Do("wait 0.5");
			Assert.True(Drawn("Starting Money:"));
			Assert.False(Drawn("Current Money:"));
			Do("wait 1.5");
			Assert.True(Drawn("Money Earned:"));
			Assert.False(Drawn("Current Money:"));
			Do("key A");
			Assert.True(Drawn("Current Money:") && Drawn("NEXT DAY") && Drawn("Earned") && Drawn("Net Gain"));
			GUIElement fee = GUI.DrawList.Single(e => e.text == "Electricity Fee:");
			// Picks the text drawn on the fee label's row and to its right, which is the fee's
			// amount.
			Assert.Equal("+ $0", GUI.DrawList.Single(e => e.rect.y == fee.rect.y && e.rect.x > fee.rect.x).text);
			if (evening == 1)
			{
				// A day's profit of about $970 earns ten copper per $100, with copper's own icon.
				Assert.True(Drawn("Bonus x90") && Drawn("copperIcon"));
				Assert.Equal(90, System.searchStorage("copper", "count"));
			}
			// After the evening's auto save, System.currentSave reads 3, and the auto save label
			// must begin with the day count and a dollar sign.
			Assert.Equal(3, System.currentSave);
			Assert.StartsWith("Auto Save : " + evening + "Days $", GUI.DrawList.First(e => e.text.StartsWith("Auto Save")).text);
			Do("press Data 1: EMPTY");
			Assert.True(Drawn("Saved in Data 1") && PlayerPrefs.GetString("saveDataName0").StartsWith(evening + "Days"));
			// The manual save is undone in both the prefs and the in-memory name list, so the next
			// evening again finds a 'Data 1: EMPTY' button to press.
			PlayerPrefs.DeleteKey("saveDataName0");
			System.saveDataName[0] = "EMPTY";
			// NEXT DAY must clear the end-of-day state and add one to the day counter.
			Do("press NEXT DAY", "wait 1");
			Assert.False(Hud.itsEndOfDay);
			Assert.Equal(evening + 1, System.day);
			CloseMessages();
		}
	}

	[Fact]
	public void TheHudShowsClockMoneyAndPowerAndItsButtonsAndKeysWork()
	{
		NewGame(guide: false);
		CloseMessages();
		// '$ 150' matches a guideless game's starting money, and the clock text must equal the
		// sun's niceTime in the same frame.
		Assert.True(Drawn("$ 150") && Drawn(Sun.niceTime) && Drawn("electricity"));
		Do("press x2");
		Assert.Equal(2, Time.timeScale);
		Do("press x4");
		Assert.Equal(4, Time.timeScale);
		Do("press x1");
		Assert.Equal(1, Time.timeScale);
		Do("press store");
		Assert.True(Hud.showStore);
		// A right-click at 500,300 is sent between windows; then D must open the storage, F the
		// pause menu, and Escape followed by A the news window.
		Do("rclick 500 300", "key D");
		Assert.True(Hud.showStorage);
		Do("rclick 500 300", "key F");
		Assert.True(Hud.pause);
		Do("key Escape", "key A");
		Assert.True(Hud.showNewsWindow);
		Do("rclick 500 300", "press fieldIcon0");
		// Pressing an area icon sets the camera moving toward that area.
		Assert.True(Camera.main.GetComponent<cameraController>().moving);
	}

	[Fact]
	public void TheCameraPansAndPitchesWhileAButtonIsHeldGlidesZoomsAndJumpsToAreas()
	{
		// Cheat mode is on here; the area icons pressed below must bring the camera to rest at x
		// 12 and at x -10 within three seconds each.
		NewGame(guide: false, cheat: true);
		CloseMessages();
		cameraController cam = Camera.main.GetComponent<cameraController>();
		Transform t = cam.transform;
		Do("press fieldIcon2");
		CloseMessages();
		Do("wait 3");
		Assert.False(cam.moving);
		Assert.Equal(12, t.position.x, 2);
		Do("press fieldIcon0");
		CloseMessages();
		Do("wait 3");
		Assert.False(cam.moving);
		Assert.Equal(-10, t.position.x, 2);
		float x = t.position.x;
		// Holding the middle button while the mouse moves 200 right and 100 down pans the camera
		// right and tilts the pivot; two seconds after release the pitch must be back at 20.
		Do("mouse 500 400", "hold Mouse2", "mouse 700 500", "wait 1", "release Mouse2");
		Assert.True(t.position.x > x + 0.5f);
		Assert.True(cam.pivot.rotation.eulerAngles.x > 1);
		Do("wait 2");
		Assert.Equal(20, cam.pivot.rotation.eulerAngles.x, 1);
		Do("key X");
		Assert.Equal(1, cam.navigationMode);
		// In navigation mode 1, a leftward drag with Control held leaves momentum that keeps
		// moving the camera after the drag ends.
		Do("hold LeftControl", "mouse 300 300", "mouse 200 300", "release LeftControl");
		Assert.NotEqual(0, cam.momentum);
		x = t.position.x;
		Do("wait 0.5");
		Assert.NotEqual(x, t.position.x);
		// C zooms in, narrowing the field of view below 30.
		Do("key C", "wait 2");
		Assert.True(cam.zoom && cam.camera.fieldOfView < 30);
		// A shaking value of 1 set by hand must decay within half a second without reaching 0.
		cam.shaking = 1;
		Do("wait 0.5");
		Assert.True(cam.shaking < 1 && cam.shaking > 0);
	}
}
