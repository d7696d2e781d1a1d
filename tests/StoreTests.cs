/*
 * Exercises the store, the inventory and machine placement through the GUI: buying goods, taking
 * them out of storage, placing, rotating, moving and removing machines, and setting machine
 * options, then checking money, storage counts and shelves. Shelf entries are UnityScript arrays
 * read by index: 1 is the id, 2 the stock, 3 the shown name and 6 the price, and a stock of -1 is
 * handled as unlimited. Stock and Shelf look up storeData on each use, so they see the state after
 * each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class StoreTests : Play
{
	static storeData Stock => Find<storeData>("storeData");
	/// <summary>
	/// Tab 0 holds items, 1 recipes and 2 machines, matching the itemTab, recipeTab and machineTab
	/// buttons the tests press.
	/// </summary>
	static Array Shelf(int tab) => (Array)Stock.inventory[tab];

	/// <summary>Clicks the right end of the quantity slider (the most that can be bought) and returns the Buy button's text.</summary>
	string MostOnSlider()
	{
		GUIElement slider = Slider;
		// xMax - 1 keeps the click just inside the slider's right edge; Single fails unless
		// exactly one Buy button is drawn.
		Do($"click {slider.rect.xMax - 1} {slider.rect.center.y}");
		return GUI.DrawList.Single(e => e.text.StartsWith("Buy ")).text;
	}

	[Fact]
	public void BeforeTheStoreIsShownOnlyTheStarterStockIsOffered()
	{
		NewGame(guide: true);
		// All entries of tabs 0 to 3 are flattened and sorted maker, water, then the rest, so the
		// assertion needs exactly these three ids and no others.
		Assert.Equal(new[] { "maker", "water", "iceCube" }, Enumerable.Range(0, 4).SelectMany(t => Shelf(t).Cast<Array>()).Select(e => (string)e[1]).OrderBy(n => n == "maker" ? 0 : n == "water" ? 1 : 2));
	}

	[Fact]
	public void ANarrowStoreHasRowsForEveryGood()
	{
		Screen.SetResolution(640, 480, false);
		NewGame(guide: false);
		CloseMessages();
		storeGUI store = Find<storeGUI>("GUI");
		Do("key S", "press recipeTab", "frames 2");
		Assert.Equal(3, store.storeButtonColumn);
		// Rows times columns must cover every recipe on the shelf, so no good lacks a button when
		// only three columns fit.
		Assert.True(store.storeButtonRow * store.storeButtonColumn >= Shelf(1).length);
		Screen.SetResolution(480, 640, false);
		Do("press itemTab", "frames 2");
		Assert.Equal(2, store.storeButtonColumn);
		Assert.True(Shelf(0).Cast<Array>().All(e => Drawn((string)e[3])));
	}

	[Fact]
	public void AnItemIsShelvedBesideTheRecipeOfTheSameName()
	{
		NewGame(guide: false);
		CloseMessages();
		Stock.unlockPercentage[0] = Stock.unlockPercentage[7] = -1; // tier 0 shelves the Crocs recipe, tier 7 the Crocs
		Stock.refreshInventory();
		// After the refresh the Crocs recipe sits on the recipe shelf with a stock of 1, and the
		// Crocs item on the item shelf.
		Assert.Equal(1, (int)Shelf(1).Cast<Array>().Single(e => e[1] == "crocsShoes")[2]);
		Assert.Contains(Shelf(0).Cast<Array>(), e => e[1] == "crocsShoes");
	}

	[Fact]
	public void BuyingTakesMoneyAddsToStorageAndLowersTheStock()
	{
		NewGame(guide: false);
		CloseMessages();
		Do("key S");
		Assert.True(Hud.showStore);
		Do("press recipeTab");
		// Picks the first recipe the money can pay for; buying it marks it known, sets its -recipe
		// flag and takes it off the shelf.
		Array recipe = Shelf(1).Cast<Array>().First(r => (int)r[6] <= System.money);
		Do("press " + (string)recipe[3]);
		CloseMessages();
		Do("press " + GUI.DrawList.Single(e => e.text.StartsWith("Buy ")).text);
		Assert.True((bool)System.getRecipe((string)recipe[1])[4]);
		Assert.True(System.checkFlag((string)recipe[1] + "-recipe"));
		CloseMessages();
		Assert.DoesNotContain(recipe, Shelf(1).Cast<Array>());
		Do("press itemTab");
		Array entry = Shelf(0).Cast<Array>().First();
		string name = entry[1];
		int price = entry[6], stock = entry[2], money = System.money;
		Do("press " + (string)entry[3]);
		Assert.StartsWith($"Buy 1 {entry[3]} (${price})", GUI.DrawList.Single(e => e.text.StartsWith("Buy ")).text);
		// The slider's top is the smallest of what the money buys, the stock and maxStorage; with
		// $150, a price of 20 and unlimited stock it is 7 unless maxStorage is lower.
		int most = new[] { money / price, stock == -1 ? int.MaxValue : stock, System.maxStorage }.Min();
		Assert.Equal($"Buy {most} {entry[3]} (${most * price})", MostOnSlider());
		Do("press " + $"Buy {most} {entry[3]} (${most * price})");
		Assert.Equal(money - most * price, System.money);
		Assert.Equal(most, System.searchStorage(name, "count"));
		// A buy that empties the stock removes the entry; otherwise a limited stock drops by the
		// amount bought.
		Assert.Equal(stock == most, !Shelf(0).Cast<Array>().Contains(entry));
		if (stock != most && stock != -1) Assert.Equal(stock - most, (int)entry[2]);

		Do("press machineTab");
		Assert.True(Drawn(System.getObject("machine", (string)Shelf(2)[0][1], "niceName") as string));
		Do("rclick 500 300");
		Assert.False(Hud.showStore);
	}

	[Fact]
	public void TheInventoryListsStorageAndTakesOutAndPutsBack()
	{
		NewGame(guide: false);
		CloseMessages();
		System.addStorage("item", "water", 4);
		Do("key D", "wait 0.5", "press itemTab");
		Assert.True(Drawn("Water"));
		Do("press recipeTab", "wait 2.5");
		Assert.True(Drawn("Ice Cube"));
		Assert.Equal(7, System.getRecipe("iceCube").length); // name, price, ingredients, nice name, known, icon, description
		Do("press machineTab");
		// The 6 is the stored count, which falls to 5 while one pad is out for placing and returns
		// to 6 when a right click cancels it.
		Assert.True(Drawn("Push Pad") && Drawn("6"));
		GUIElement pad = GUI.DrawList.Last(e => e.text == "Push Pad");
		Do($"mouse {pad.rect.center.x} {pad.rect.center.y}");
		Assert.StartsWith("Pushes what sits on it.", Hud.buttonTip);
		Do("press Push Pad");
		Assert.True(Hud.placingMachine);
		Assert.Equal(5, System.searchStorage("pushPad", "count"));
		Do("mouse 500 400", "rclick 500 400");
		Assert.False(Hud.placingMachine);
		Assert.Equal(6, System.searchStorage("pushPad", "count"));
	}

	[Fact]
	public void MachinesArePlacedRotatedMovedRemovedAndOptioned()
	{
		NewGame(guide: false);
		CloseMessages();
		Do("key D", "wait 0.5", "press machineTab", "press Push Pad", "mouse 500 400", "wait 0.3");
		GameObject pad = Hud.objToPlace;
		Vector3 cell = pad.transform.position;
		Do("scroll 1");
		// Each scroll step turns the pad 90 degrees and DownArrow turns it back; the last argument
		// compares to one decimal place.
		Assert.Equal(90, pad.transform.eulerAngles.y, 1);
		Do("key DownArrow");
		Assert.Equal(0, pad.transform.eulerAngles.y, 1);
		Do("click 500 400");
		Assert.False(Hud.placingMachine);
		Assert.Same(GameObject.Find("machines").transform, pad.transform.parent);
		Assert.True(pad.GetComponent<pushPad>().working);
		// checkPlace on the first cell is false while the pad stands there and true again once it
		// has been moved off below.
		Assert.False(Hud.checkPlace((int)cell.x, (int)cell.z, 0));

		Do("press Push Pad", "mouse 500 400", "wait 0.3", "click 500 400");
		Assert.True(Hud.placingMachine);
		Do("mouse 560 400", "wait 0.3");
		Input.Press(KeyCode.LeftShift, true);
		// A LeftShift click places a pad and keeps placing on, so yet another pad leaves storage,
		// which reaches 3.
		Do("click 560 400");
		Input.Release(KeyCode.LeftShift);
		Assert.True(Hud.placingMachine);
		Assert.Equal(3, System.searchStorage("pushPad", "count"));
		Do("rclick 560 400", "rclick 500 300", "wait 0.2");

		Do("mouse 500 400", "rclick 500 400");
		Assert.True(Hud.showWindow && Drawn("Choose Action") && Drawn("OFF"));
		Do("press OFF");
		Assert.False(pad.GetComponent<pushPad>().working);
		Do("mouse 500 400", "rclick 500 400", "press ON");
		Assert.True(pad.GetComponent<pushPad>().working);

		Do("mouse 500 400", "click 500 400");
		Assert.True(Hud.placingMachine);
		Assert.Same(pad, Hud.objToPlace);
		Do("mouse 440 400", "wait 0.3", "click 440 400");
		Assert.NotEqual(cell.x, pad.transform.position.x);
		Assert.True(Hud.checkPlace((int)cell.x, (int)cell.z, 0));

		int stored = System.searchStorage("pushPad", "count");
		Input.Press(KeyCode.R, true);
		Do("mouse 440 400", "click 440 400");
		Input.Release(KeyCode.R);
		Assert.Equal(stored + 1, System.searchStorage("pushPad", "count"));
		// Clicking with R held returns the pad to storage and destroys it; Unity's == null is true
		// for a destroyed object.
		Assert.True(pad == null);
	}

	[Fact]
	public void AnItemGoesOutInAStorageBoxThatDropsIt()
	{
		NewGame(guide: false);
		CloseMessages();
		System.addStorage("item", "water", 4);
		Vector3 cell = new Vector3(-3, 0, -1);
		Do("key D", "wait 0.5", "press itemTab", "press Water", At("mouse", cell), "wait 0.3");
		GameObject box = Hud.objToPlace;
		Assert.NotNull(box.GetComponent<storage>());
		Input.Press(KeyCode.LeftShift, true);
		Do(At("click", cell));
		Input.Release(KeyCode.LeftShift);
		Assert.True(Hud.placingItem);
		Do(At("rclick", cell), "key D", "wait 0.5");
		CloseMessages();
		Option(box, "Set Count");
		GUIElement field = GUI.DrawList.Single(e => e.kind == "TextField");
		// After a count of 2 is applied, storage holds 2 water and at least two water items lie
		// within 1.5 units of the box above y 0.
		Do($"click {field.rect.center.x} {field.rect.center.y}", "type 2", "press Apply", "wait 6");
		Assert.Equal(2, System.searchStorage("water", "count"));
		Vector3 p = box.transform.position;
		Assert.True(Items("water").Count(t => Mathf.Abs(t.position.x - p.x) < 1.5f && Mathf.Abs(t.position.z - p.z) < 1.5f && t.position.y > 0) >= 2);
	}

	[Fact]
	public void TheNamePadPushesOnlyItemsWhoseNameStartsWithItsLetters()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		Do("key D", "wait 0.5", "press machineTab", "press Name Pad", "mouse 500 400", "wait 0.3", "click 500 400", "key D");
		CloseMessages();
		Do("mouse 500 400", "rclick 500 400", "press Set Name");
		GUIElement field = GUI.DrawList.Single(e => e.kind == "TextField");
		Do($"click {field.rect.center.x} {field.rect.center.y}", "type WAt", "press Apply");
		namePad pad = GameObject.Find("machines").GetComponentInChildren(typeof(namePad)) as namePad;
		// The typed letters are kept lower-cased, so the pad pushes water, whose id starts with
		// wat, and leaves iceCube still.
		Assert.Equal("wat", pad.initial);
		item water = ((GameObject)Object.Instantiate(System.getItem("water"), pad.transform.position + Vector3.up, Quaternion.identity)).GetComponent<item>();
		item ice = ((GameObject)Object.Instantiate(System.getItem("iceCube"), pad.transform.position + Vector3.up, Quaternion.identity)).GetComponent<item>();
		Do("wait 2");
		Assert.NotEqual(Vector3.zero, water.mv);
		Assert.Equal(Vector3.zero, ice.mv);
	}
}
