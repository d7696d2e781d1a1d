/*
 * Plays longer stretches of the game: building the house with the piggy bank up to the final
 * meteor, buying land, talking to the character and signs, ending the guided days, the debug keys,
 * the cursor, music and sound effects, and the piggy bank's first day. Each test starts a new
 * game, with or without the guide or cheat, closes messages between steps and checks the system,
 * the HUD and found scene objects. Later days are reached by EndTheDay followed by pressing NEXT
 * DAY.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : Play
{
	[Fact]
	public void ThePiggyBankBuildsTheHouseUpToTheBiggestTheFinalMeteorFallsAndTheStoreStocksTier6()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		Do("key LeftShift+M", "press fieldIcon0", "wait 3");
		CloseMessages();
		int money = System.money;
		cameraController cam = Camera.main.GetComponent<cameraController>();
		InvestAll();
		// The first investment costs 1000 and raises houseLevel to 1, shaking the camera and
		// lighting a fadeLight where the piggy bank stands.
		Assert.Equal(money - 1000, System.money);
		Assert.Equal(1, System.houseLevel);
		Assert.True(cam.shaking > 1);
		Assert.Contains(Object.FindObjectsOfType(typeof(fadeLight)), l => ((fadeLight)l).transform.position == Piggy.transform.position);
		Do("wait 0.5");
		Assert.True(GameObject.Find("house1").activeSelf);
		Assert.Null(GameObject.Find("house0"));
		// Levels 2 to 4 are bought one second apart; with 1000 for the first, all four cost 32000,
		// so the last three take 31000.
		for (int level = 2; level <= 4; level++) { Do("wait 1"); CloseMessages(); InvestAll(); }
		Assert.Equal(4, System.houseLevel);
		Assert.Equal(money - 32000, System.money);
		Assert.True(Drawn("Congratulations! You have the biggest house on the planet!"));
		Do("press Close", "wait 1");
		Assert.True(GameObject.Find("finalMeteo").activeSelf);
		Assert.True(Hud.rewarding);
		Do("wait 1.2");
		Assert.True(Drawn("Wow what was that!? The sound came from the End of Planet..."));
		CloseMessages();

		// The biggest house puts progress past 0.4: the next day's store has tier 6, whose 3D TV a maker makes and a gate buys.
		EndTheDay();
		Do("press NEXT DAY", "wait 1");
		Assert.True(System.progress > 0.4f);
		CloseMessages();
		Do("key S", "press recipeTab");
		Assert.True(Drawn("Siamese Banana (Recipe)") && Drawn("Painting of Dora Lina (Recipe)"));
		Assert.Contains(Find<storeData>("storeData").inStock.Cast<UnityScript.Lang.Array>(), e => e[1] == "3DTV");
		Do("rclick 500 300");
		System.addStorage("recipe", "3DTV", 1);
		CloseMessages();
		Do("press fieldIcon1", "mouse 512 400", "wait 2");
		GameObject maker = Place("Maker", 2, -3);
		Option(maker, "Change Recipe");
		Do("press 3D TV");
		// The three parts are dropped above the maker half a second apart, after which exactly one
		// 3DTV item must exist.
		foreach (string part in new[] { "computer", "radio", "casetteTape" }) { Drop(part, maker.transform.position + Vector3.up); Do("wait 0.5"); }
		Do("wait 1");
		Transform tv = Items("3DTV").Single();
		// The TV is only moved onto the grass land gate once UntilTheGatesOpen returns.
		UntilTheGatesOpen();
		money = System.money;
		tv.position = GrassLandGate;
		Do("wait 0.5");
		Assert.Equal(money + 600 + 120, System.money); // $500 x 1.2, fresh from the maker +20%
	}

	[Fact]
	public void AnUnlockedFieldIsBoughtInTheStoreAndWidensTheField()
	{
		NewGame(guide: false);
		CloseMessages();
		System.addStorage("other", "unlockField", 1);
		Do("wait 1");
		Assert.True(Drawn("Check the store tomorrow!\nYou will be able to buy more land from 'Other' tab!"));
		CloseMessages();
		Do("key LeftShift+C");
		EndTheDay();
		Do("press NEXT DAY", "wait 1");
		CloseMessages();
		// The icon for the new field appears only after the land is bought and the store is
		// closed.
		Assert.False(Drawn("fieldIcon2"));
		Do("key LeftShift+P", "key LeftShift+P", "key S", "press otherTab", "press Expand Field");
		Do("press " + GUI.DrawList.First(e => e.text.StartsWith("Buy ")).text);
		Assert.Equal(2, System.fieldWidth);
		Assert.Equal(18.7f, GameObject.Find("rightFence").transform.position.x, 3);
		Assert.True(Hud.rewarding);
		GUIParticle burst = Object.FindObjectsOfType(typeof(GUIParticle)).Cast<GUIParticle>().Single(p => p.center);
		// Positions are copied before the wait, so the check finds a particle that began within 30
		// px of (512, 384), 900 being 30 squared, and has since moved.
		int[] x = burst.px.ToArray(), y = burst.py.ToArray();
		Do("wait 0.3");
		Assert.Contains(Enumerable.Range(0, x.Length), i => (x[i] - 512) * (x[i] - 512) + (y[i] - 384) * (y[i] - 384) < 900 && (burst.px[i] != x[i] || burst.py[i] != y[i]));
		Do("wait 1");
		Assert.True(Drawn("You bought more land!"));
		CloseMessages();
		Do("wait 1");
		// By now the burst has been destroyed; Unity's == null holds for a destroyed object.
		Assert.True(burst == null);
		Do("rclick 500 300");
		Assert.True(Drawn("fieldIcon2"));
	}

	[Fact]
	public void TheCharacterTalksAndTheSignsBatteryAndThanksAnswerClicks()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		Do("press fieldIcon0", "wait 3");
		CloseMessages();
		character ch = Find<character>("character");
		Assert.Contains(ch.model.animation.lastPlayed, new[] { "armSwing", "lookAround", "stretch", "hmm" });
		Assert.Contains(ch.faceModel.renderer.materials[1].mainTexture, ch.faces);
		// The character stays shrunk until the mouse hovers it, then grows to full size with its
		// current message drawn wider than 399 px.
		Assert.True(ch.transform.localScale.x < 1);
		Do(At("mouse", ch.transform.position + Vector3.up), "wait 0.5");
		GUIElement full = GUI.DrawList.Single(e => e.text == (string)ch.msg[ch.currentMsg]);
		Assert.True(full.rect.width > 399 && full.rect.y >= 0 && ch.transform.localScale.x > 0.99f);
		Vector3 head = Camera.main.WorldToScreenPoint(ch.transform.position + Vector3.up);
		// The screen point's y counts from the bottom, so it is flipped with Screen.height into
		// the top-down coordinates of the mouse steps; 59.5 px to the right still counts as near.
		Do($"mouse {head.x + 59.5f} {Screen.height - head.y}");
		Assert.True(ch.GetComponent<magnify>().ax); // within the 60 px radius on screen, however far the camera
		var says = new[]
		{
			("woodenSign", "Welcome home."),
			("bigBattery", "This big battery feeds all the machines in the field.\nBut it has limit to its capacity."),
		};
		// Each sign shows Double Click on hover and its first message after two clicks.
		foreach (var (thing, first) in says)
		{
			Vector3 p = GameObject.Find(thing).transform.position;
			Do(At("mouse", p));
			Assert.True(Drawn("Double Click"));
			Do(At("click", p), At("click", p), "wait 0.5");
			Assert.True(Drawn(first));
			CloseMessages();
		}
		thankYouMessage thanks = Find<thankYouMessage>("thankYouMessage");
		Do(At("mouse", thanks.transform.position), At("click", thanks.transform.position), "wait 0.5");
		Assert.True(Drawn(thanks.message[0]));
	}

	[Fact]
	public void TheStoresReturnEndsTheGuidedDaysAndUnlocksTime()
	{
		NewGame(guide: true);
		CloseMessages();
		sunLight sun = Find<sunLight>("sunBall");
		Assert.Equal(0, sun.hps);
		System.addStorage("other", "moreItemsInStore", 1);
		Do("frames 2");
		Assert.True(Hud.rewarding && Hud.showPauseButton && System.checkFlag("tutorialEnd"));
		// With the guide on, the sun's hps is 0; the moreItemsInStore reward ends the tutorial and
		// sets it to oneday / howManySeconds.
		Assert.Equal(sun.oneday / (float)sun.howManySeconds, sun.hps, 5);
		Do("wait 1.2");
		Assert.True(Drawn("Now the Store should be back to normal!"));
		CloseMessages();
		Do("wait 3");
		Assert.True(Drawn("There seems to be news you haven't seen yet. \nCheck them out!"));
	}

	[Fact]
	public void TheDebugKeysAndTheItemShowcase()
	{
		NewGame(guide: false);
		CloseMessages();
		PlayerPrefs.SetInt("kept", 1);
		int money = System.money;
		// Together these keys mute, hide the cursor, go full screen, add 1000 money, set
		// chargeCoefficient to 0 and move the clock before 21.
		Do("key V", "key M", "key LeftShift+F", "key LeftShift+P", "key LeftShift+T");
		Assert.True(System.mute && !Screen.showCursor && Screen.fullScreen);
		Assert.Equal(money + 1000, System.money);
		Assert.Equal(0, System.chargeCoefficient);
		Assert.True(Find<sunLight>("sunBall").time < 21);
		// This set brings money to 99999, moves the clock to between 21.8 and 22 and clears the
		// kept PlayerPrefs key.
		Do("key LeftShift+C", "key LeftShift+M", "key LeftShift+T", "key LeftShift+D");
		Assert.Equal(99999, System.money);
		Assert.InRange(Find<sunLight>("sunBall").time, 21.8f, 22);
		Assert.False(PlayerPrefs.HasKey("kept"));
		Do("key V", "key LeftShift+F");
		Assert.True(!System.mute && Screen.showCursor && !Screen.fullScreen);

		Restart();
		// After a restart, LeftShift+Q on the title loads itemShowcase, whose camera then moves 4
		// units along x in one second.
		Do("wait 4", "key LeftShift+Q", "wait 2");
		Assert.Equal("itemShowcase", Application.loadedLevelName);
		Assert.Equal(System.items.Length, GameObject.Find("items").transform.Cast<Transform>().Count());
		float x = Camera.main.transform.position.x;
		Do("wait 1");
		Assert.Equal(x + 4, Camera.main.transform.position.x, 1);
	}

	[Fact]
	public void TheSpecialCursorMusicBySkyAndSoundEffectsPlayAndFoliageGrows()
	{
		NewGame(guide: false);
		CloseMessages();
		// The foliage parent starts with 8 x 6 = 48 children.
		Assert.Equal(8 * 6, GameObject.Find("foliage").transform.Cast<Transform>().Count());
		Do("key Escape", "press Option", "press Special", "press Return To Game", "mouse 300 200");
		Assert.False(Screen.showCursor);
		// With the special cursor on, the system cursor is hidden and a cursor image is drawn 2 px
		// up and left of the mouse at (300, 200).
		Assert.Contains(GUI.DrawList, e => e.text == "cursor" && e.rect.x == 298 && e.rect.y == 198);
		sunLight sun = Find<sunLight>("sunBall");
		sun.causeRain();
		Assert.Equal("BGMrainy", GameObject.Find("BGM").audio.clip.name);
		Assert.True(GameObject.Find("BGM").audio.isPlaying && GameObject.Find("ambientSound").audio.clip.name == "ambientSoundrainy");
		System.playSE("coin", Vector3.zero);
		AudioSource se = Object.FindObjectsOfType(typeof(SE)).Cast<SE>().Last().audio;
		Assert.True(se.isPlaying && se.clip.name == "coin");
		Do("wait 1.2");
		Assert.True(se == null);
		Do("key V");
		System.playSE("coin", Vector3.zero);
		Do("frames 2");
		// Once V mutes, playSE creates no SE object at all.
		Assert.Empty(Object.FindObjectsOfType(typeof(SE)));
	}

	[Fact]
	public void AfterTheGuidedFirstDayThePiggyBankWakes()
	{
		NewGame(guide: true);
		Assert.True(Piggy.firstDay);
		GameObject.Find("GUI").SendMessage("endOfDay"); // as the clock does at midnight; the guided first day's clock stands still
		Do("wait 3", "key A", "press NEXT DAY", "wait 1");
		CloseMessages();
		Assert.False(Piggy.firstDay);
	}
}
