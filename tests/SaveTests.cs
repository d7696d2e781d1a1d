/*
 * Tests the pause menu and saving and loading. Options must survive switching between pause tabs,
 * and a slot must load exactly what its last save held, even after a Restart on the same prefs.
 * Machines on different cells must also keep their own settings after a load. Saves are made from
 * the end-of-day screen that EndTheDay reaches, and loads from the title or the pause menu.
 * UntilTheFieldIsLoaded waits on System.levelToLoad before any comparison, and FieldItems and
 * Sales turn the field's items and sale record into strings so before and after can be compared in
 * one assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class SaveTests : Play
{
	[Fact]
	public void ThePauseMenuShowsStatusItemsAndHelpAndKeepsTheOptions()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		System.findItem("water");
		Do("key Escape");
		Assert.True(Hud.pause && Drawn("Wealth Status") && Drawn("Wealth in total= 25 %"));
		Do("press Item Index", "press Water");
		Assert.True(Drawn("Water\nPlain water from the rain.\nAverage Price: $5") && Drawn("???"));
		Do("press Help", "press Shortcut Keys", "press NEXT");
		Assert.True(Drawn("BACK"));
		Do("press BACK");
		Assert.StartsWith("Shortcut Keys:\n", GUI.DrawList.Single(e => e.kind == "Box" && e.text.StartsWith("Shortcut Keys:")).text);
		// Frames pass between option presses, and all three settings must still hold after moving
		// to Status and back to Option.
		Do("press Option", "press Hide", "frames 5", "press Mute", "frames 5", "press As many as I have");
		Assert.True(!Hud.showHelpMessage && System.mute && Hud.placeMode == 1);
		Do("press Status", "press Option");
		Assert.True(!Hud.showHelpMessage && System.mute && Hud.placeMode == 1);
		Do("press Return To Game");
		Assert.False(Hud.pause);
		Assert.Equal(1, Time.timeScale);
	}

	static Transform[] Children(string parent) => GameObject.Find(parent).transform.Cast<Transform>().ToArray();
	/// <summary>
	/// Each item is written as its name with rounded x and z, and the list is sorted, so neither
	/// hierarchy order nor small drift changes the string.
	/// </summary>
	static string FieldItems => string.Join(",", Children("items").Select(t => $"{t.name} {Mathf.Round(t.position.x)} {Mathf.Round(t.position.z)}").OrderBy(n => n));

	static string Sales => string.Join(",", System.saleRecord.Cast<Array>().Select(r => r[0] + "/" + r[1]));

	/// <summary>Loads the slot whose button starts with that text from the pause menu and waits for the field.</summary>
	void LoadFromThePauseMenu(string slot)
	{
		Do("key Escape", "press Load Saved Data");
		// Slot and Load Data labels carry day counts and money, so each is found by its prefix and
		// pressed by its full text.
		Do("press " + GUI.DrawList.Single(e => e.text.StartsWith(slot)).text);
		Do("press " + GUI.DrawList.Single(e => e.text.StartsWith("Load Data ")).text);
		UntilTheFieldIsLoaded();
	}

	void UntilTheFieldIsLoaded()
	{
		// The loop runs while System.levelToLoad is set; one frame before and one after let the
		// load begin and the field's scripts run once.
		Do("frames 1");
		while (System.levelToLoad != null) Do("frames 1");
		Do("frames 1");
	}

	void SetBySlider(GameObject machine, string entry)
	{
		Option(machine, entry);
		GUIElement slider = Slider;
		// Clicks just inside the slider's top edge; later asserts show this gives '10/10' for the
		// count and 'F#+' for the pitch.
		Do($"click {slider.rect.center.x} {slider.rect.y + 1}", "press Apply");
	}

	[Fact]
	public void ALoadBringsBackWhatTheSlotsLastSaveHeldAndOnlyThatAlsoInANewRun()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		Do("key LeftShift+M");
		GameObject count = Place("Count Pad", -2, -3), sound = Place("Sound Pad", 0, -3), name = Place("Name Pad", 2, -3);
		freezer freezer = Place("Freezer", -3, -3).GetComponent<freezer>();
		SetBySlider(count, "Set Count");
		SetBySlider(sound, "Set Pitch");
		Option(name, "Set Name");
		GUIElement field = GUI.DrawList.Single(e => e.kind == "TextField");
		// Types 'a' followed by a backslash and n; the name must come back as those three literal
		// characters.
		Do($"click {field.rect.center.x} {field.rect.center.y}", "type a\\n", "press Apply");
		Do("press fieldIcon0", "wait 3");
		InvestAll();
		CloseMessages();
		Assert.Equal(1, System.houseLevel);
		EndTheDay();
		// Three waters go down in a row at z 0, and the loop below waits in ten-frame steps until
		// freezer.move is false before saving to Data 2.
		for (int x = -1; x <= 1; x++) Drop("water", new Vector3(x, 0.2f, 0));
		while (freezer.move) Do("frames 10");
		Do("frames 2", "press Data 2: EMPTY");
		string saved = FieldItems;

		// Restart keeps the same prefs file, so the title screen must offer the slot written
		// above.
		Restart();
		Do("wait 4", "key LeftShift+C", "key A");
		string label = GUI.DrawList.Single(e => e.text.StartsWith("Data 2: ")).text;
		Assert.StartsWith("Data 2: 1Days $", label);
		// Substring(8) drops the eight-character 'Data 2: ' prefix, so the auto save label must
		// show the same day and money.
		Assert.True(Drawn("Auto : " + label.Substring(8)));
		Do("press " + label);
		UntilTheFieldIsLoaded();
		Assert.Equal("testScene", Application.loadedLevelName);
		Assert.Equal(saved, FieldItems);
		Assert.Equal(new[] { "countPad", "freezer", "namePad", "pushPad", "soundPad" }, Children("machines").Select(t => t.name).OrderBy(n => n));
		Do("frames 2");
		Assert.Equal("10/10", Find<countPad>("countPad").textm.text);
		Assert.Equal("F#+", Find<soundPad>("soundPad").textm.text);
		Assert.Equal("a\\n", Find<namePad>("namePad").initial);
		Assert.Equal(1, System.houseLevel);
		Assert.Equal(System.housePrice[1], Piggy.housePrice);
		Assert.True(GameObject.Find("house1").activeSelf);

		CloseMessages();
		name = GameObject.Find("namePad");
		Option(name, "Remove");
		Do("wait 1");
		// The name pad is removed and every item cleared before the day ends, so the auto save
		// holds neither; the water dropped after it goes only into the manual save to Data 2.
		foreach (Transform t in Children("items")) Object.Destroy(t.gameObject);
		EndTheDay();
		string autoSaved = FieldItems, sales = Sales;
		Drop("water", new Vector3(0, 0.2f, 0));
		Do("frames 2", "press " + GUI.DrawList.Single(e => e.text.StartsWith("Data 2: ")).text);
		saved = FieldItems;
		Do("press NEXT DAY", "wait 1");
		foreach (string slot in new[] { "Data 2: ", "Auto Save :" })
		{
			// Each slot must bring back its own items, with no name pad and an unchanged sale
			// record.
			LoadFromThePauseMenu(slot);
			Assert.Equal(slot == "Data 2: " ? saved : autoSaved, FieldItems);
			Assert.Null(GameObject.Find("namePad"));
			Assert.Equal(sales, Sales);
			CloseMessages();
		}
	}

	[Fact]
	public void MachinesInPlacesWhoseCoordinatesAddUpAlikeLoadTheirOwnState()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		// Each pair's second sits where x + y + z comes to the same as the first's.
		GameObject count = Place("Count Pad", -2, -3), maker = Place("Maker", 1, -3), ex = Place("Maker EX", 0, -2);
		GameObject sound = Place("Sound Pad", 2, -3), name = Place("Name Pad", 3, -2);
		Place("Count Pad", -3, -2);
		Place("Maker", -3, 1);
		Place("Maker EX", -2, 0);
		Place("Sound Pad", -3, 2);
		Place("Name Pad", -2, 3);
		SetBySlider(count, "Set Count");
		SetBySlider(sound, "Set Pitch");
		// Only the first machine of each pair is configured, so the asserts below require each
		// twin to keep its own unset value after the load.
		foreach (GameObject m in new[] { maker, ex }) { Option(m, "Change Recipe"); Do("press Ice Cube"); }
		Option(name, "Set Name");
		GUIElement field = GUI.DrawList.Single(e => e.kind == "TextField");
		Do($"click {field.rect.center.x} {field.rect.center.y}", "type abc", "press Apply");
		EndTheDay();
		Do("frames 2", "press Data 2: EMPTY", "press NEXT DAY", "wait 1");
		CloseMessages();
		LoadFromThePauseMenu("Data 2: ");
		Do("frames 2");
		// Finds the one machine of type T whose position rounds to the cell (x, z).
		T At<T>(int x, int z) where T : Component => Children("machines").Select(t => t.GetComponent<T>()).Single(c => c != null && Mathf.Round(c.transform.position.x) == x && Mathf.Round(c.transform.position.z) == z);
		Assert.Equal("10/10", At<countPad>(-2, -3).textm.text);
		Assert.NotEqual("10/10", At<countPad>(-3, -2).textm.text);
		Assert.Equal("iceCube", At<maker>(1, -3).recipeName);
		Assert.Equal("", At<maker>(-3, 1).recipeName);
		Assert.Equal("iceCube", At<makerEx>(0, -2).recipeName);
		Assert.Equal("", At<makerEx>(-2, 0).recipeName);
		Assert.Equal("F#+", At<soundPad>(2, -3).textm.text);
		Assert.NotEqual("F#+", At<soundPad>(-3, 2).textm.text);
		Assert.Equal("abc", At<namePad>(3, -2).initial);
		Assert.NotEqual("abc", At<namePad>(-2, 3).initial);
	}
}
