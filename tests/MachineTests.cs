/*
 * Checks the placeable machines in a cheat-mode field: pads that push items, the count, sound, LED
 * and switch pads, the attractor, returner and storage box, the makers, the rain catcher and
 * freezer, and how long loose items last. Place takes each machine from the inventory and Option
 * sets it up through its right-click menu. Drop then puts water or other items onto it, and Do
 * runs the clock. Results come from item positions, component fields and text drawn in the last
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MachineTests : Play
{
	[Fact]
	public void PadsPushItemsAlongTheirArrowsAndTheCountPadStopsAfterItsCount()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		// turns: 1 sends one scroll while placing, turning the count pad a quarter right so that
		// it pushes along x rather than z.
		GameObject push = Place("Push Pad", -3, -3), fast = Place("Fast Pad", 3, -3), count = Place("Count Pad", 0, -3, turns: 1);
		// Placed pads rest at height 0.2.
		Assert.Equal(0.2f, push.transform.position.y, 3);
		Option(count, "Set Count");
		GUIElement slider = Slider;
		// Clicks a tenth of the slider's height above its bottom edge, which must set the count to
		// one, shown as '1/1'.
		Do($"click {slider.rect.center.x} {slider.rect.yMax - slider.rect.height * 0.1f}", "press Apply");
		Assert.Equal("1/1", count.GetComponent<countPad>().textm.text);
		item onPush = Drop("water", push.transform.position + Vector3.up), onFast = Drop("water", fast.transform.position + Vector3.up);
		// The first item on the count pad must be pushed on to x 2..4; the second, dropped two
		// seconds later, must stay at x 0 because the pad stops working after its count of one.
		item first = Drop("water", count.transform.position + Vector3.up);
		Do("wait 2");
		item second = Drop("water", count.transform.position + Vector3.up);
		Do("wait 4");
		// In the same six seconds the push pad moves its item about 3 units along +z with x
		// unchanged, while the fast pad moves its item 5 to 9 units.
		Assert.Equal(-3, onPush.transform.position.x, 0);
		Assert.InRange(onPush.transform.position.z, -0.5f, 1);
		Assert.InRange(onFast.transform.position.z, 2, 6);
		Assert.InRange(first.transform.position.x, 2, 4);
		Assert.Equal(0, second.transform.position.x, 0);
		Assert.False(count.GetComponent<countPad>().working);
	}

	[Fact]
	public void AnArrowStopsAtTheNearestMachineAndMarksNoneBehindIt()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		// Three pads in a column at z -1, -2 and -3; the far and near pads are turned three
		// quarters.
		GameObject far = Place("Push Pad", 0, -1, turns: 3), near = Place("Push Pad", 0, -2, turns: 3);
		Place("Push Pad", 0, -3);
		Do("wait 1");
		Assert.True(((arrow)near.GetComponentInChildren(typeof(arrow))).square.renderer.enabled);
		Assert.False(((arrow)far.GetComponentInChildren(typeof(arrow))).square.renderer.enabled);
	}

	[Fact]
	public void TheSoundPadPlaysItsPitchAndTheLedPadLightsInItsColour()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject sound = Place("Sound Pad", -2, -3), led = Place("LED Pad", 2, -3);
		Option(sound, "Set Pitch");
		GUIElement slider = Slider;
		// Clicks one pixel below the slider's top, which must give the pitch labelled 'F#+'.
		Do($"click {slider.rect.center.x} {slider.rect.y + 1}", "press Apply");
		Assert.Equal("F#+", sound.GetComponent<soundPad>().textm.text);
		Option(led, "Set Colour");
		// All colour buttons are drawn with the text 'white', so the fifth is picked by index; it
		// must match colors[4].
		GUIElement green = GUI.DrawList.Where(e => e.text == "white").ElementAt(4);
		Do($"click {green.rect.center.x} {green.rect.center.y}", "rclick 500 100");
		ledPad pad = led.GetComponent<ledPad>();
		Assert.True(pad.on);
		Assert.Equal(pad.colors[4], pad.model.renderer.materials[1].color);
		// An arriving item makes the sound pad play at the pitch set above and turns the LED pad
		// off, its material dimmed to a fifth of white.
		Drop("water", sound.transform.position + Vector3.up);
		Drop("water", led.transform.position + Vector3.up);
		Do("wait 1");
		Assert.True(sound.audio.isPlaying);
		Assert.Equal(Mathf.Pow(1.05946f, 18), sound.audio.pitch, 3);
		Assert.False(pad.on);
		Assert.Equal(Color.white * 0.2f, pad.model.renderer.materials[1].color);
	}

	[Fact]
	public void SwitchPadsLinkMachinesWithOneBeamEachAndSwitchThemWhenAnItemArrives()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -1), toggle = Place("Switch Pad", -2, -3), off = Place("OFF Pad", 2, -3);
		Option(toggle, "Add Machine");
		// Add Machine is followed by hovering and clicking the pad and then a click at 5,5, after
		// which Hud.dontPlace must be false; for the OFF pad a right-click is sent at that step
		// instead.
		Do(At("mouse", pad.transform.position), At("click", pad.transform.position), "mouse 5 5", "click 5 5");
		Assert.False(Hud.dontPlace);
		Option(off, "Add Machine");
		Do(At("mouse", pad.transform.position), At("click", pad.transform.position), "rclick 5 5");
		Assert.Single(toggle.GetComponent<switchPad>().connected);
		Assert.Single(off.GetComponent<switchPad>().connected);
		// Each link must give the linked pad one watcher child, so two links give two.
		Assert.Equal(2, pad.transform.Cast<Transform>().Count(t => t.GetComponent<watcher>() != null));
		// Each item on the switch pad flips the pad, first off and then on again; an item on the
		// OFF pad only switches it off.
		Drop("water", toggle.transform.position + Vector3.up);
		Do("wait 1");
		Assert.False(pad.GetComponent<machine>().working);
		Drop("water", toggle.transform.position + Vector3.up);
		Do("wait 1");
		Assert.True(pad.GetComponent<machine>().working);
		Drop("water", off.transform.position + Vector3.up);
		Do("wait 1");
		Assert.False(pad.GetComponent<machine>().working);
		// After OFF then ON and ten seconds with the mouse over the switch pad, the beam's one
		// child must be drawn at full alpha.
		Option(toggle, "OFF");
		Option(toggle, "ON");
		Do("wait 10", At("mouse", toggle.transform.position));
		Transform beam = toggle.transform.Cast<Transform>().Single(t => t.name == "beam");
		Assert.Equal(1, beam.Cast<Transform>().Single().renderer.material.GetColor("_TintColor").a);
		// Clicking the switch pad itself must pick it up for placing.
		Do(At("click", toggle.transform.position));
		Assert.True(Hud.placingMachine);
	}

	[Fact]
	public void TheAttractorPullsWithoutTakingClicksTheReturnerStoresAndTheStorageBoxDropsAll()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject attractor = Place("Attractor", -3, -3), returner = Place("Returner", 1, -4);
		// Three waters are stored first; the returner must add the carried one to make four, and
		// the box set to ALL must then drop every stored water near itself.
		System.addStorage("item", "water", 3);
		GameObject box = Place("Water", 3, -2, tab: "itemTab");
		item pulled = Drop("water", new Vector3(-1, 1, -3)), carried = Drop("water", returner.transform.position + Vector3.up);
		Do("wait 2");
		Assert.InRange(pulled.transform.position.x, -4, -2);
		Assert.True(carried == null);
		Assert.Equal(4, System.searchStorage("water", "count"));
		Option(box, "Set Count");
		GUIElement slider = Slider;
		// Clicks one pixel above the slider's bottom, which must select ALL, shown as 'x0\n(ALL)'.
		Do($"click {slider.rect.center.x} {slider.rect.yMax - 1}", "press Apply", "wait 9");
		Assert.Equal(0, System.searchStorage("water", "count"));
		Assert.Equal("x0\n(ALL)", box.GetComponent<storage>().textm);
		// At least four waters must lie above ground within five units of the box's cell (3, -2),
		// with height left out of the distance.
		Assert.True(Items("water").Count(t => t.position.y > 0 && (t.position - new Vector3(3, t.position.y, -2)).magnitude < 5) >= 4);
		// The attractor's pull reaches three cells, yet a click there picks the machine under the mouse.
		GameObject pad = Place("Push Pad", -2, -4);
		Do(At("mouse", pad.transform.position));
		Assert.True(Drawn("Push Pad") && !Drawn("Attractor"));
		Do(At("click", pad.transform.position));
		// The first click on the pad must make it the object to place; a second click at the same
		// point comes before the mouse moves over the attractor, whose name must then be drawn.
		Assert.Equal(pad, Hud.objToPlace);
		Do(At("click", pad.transform.position), At("mouse", attractor.transform.position));
		Assert.True(Drawn("Attractor"));
	}

	[Fact]
	public void MakersCraftTheirRecipeAndTurnWrongItemsIntoGarbage()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject maker = Place("Maker", -2, -3), ex = Place("Maker EX", 2, -3);
		// Both makers get the Ice Cube recipe through the same menu steps; hovering the plain
		// maker must then show the recipe with progress 0/3.
		foreach (GameObject m in new[] { maker, ex }) Do(At("mouse", m.transform.position), At("rclick", m.transform.position), "press Change Recipe", "press Ice Cube");
		Do(At("mouse", maker.transform.position));
		Assert.True(Drawn("Ice Cube") && Drawn("0/3"));
		for (int i = 0; i < 3; i++) { Drop("water", maker.transform.position + Vector3.up); Drop("water", ex.transform.position + Vector3.up); Do("wait 0.5"); }
		Do("wait 1");
		Transform[] ice = Items("iceCube");
		// Three waters per maker yield one ice cube each, both above ground and past z -2.
		Assert.Equal(2, ice.Length);
		Assert.All(ice, t => Assert.True(t.position.y > 0 && t.position.z > -2));
		Drop("earth", maker.transform.position + Vector3.up);
		Do("wait 1");
		Assert.Contains(Items("garbage"), t => t.position.y > 0);
		// A wrong item must come out as garbage, raise the maker's damage above 10 and draw a
		// message.
		Assert.True(maker.GetComponent<machine>().damage > 10);
		Assert.True(Drawn("Oops, the Maker swarrowed something it doesn't need"));
	}

	[Fact]
	public void TheRainCatcherGivesWaterTheFreezerFreezesItAndWatersPushApart()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject catcher = Place("Rain Catcher", 2, -3), freezer = Place("Freezer", -2, -3);
		// The rain catcher stands at height 3.
		Assert.Equal(3, catcher.transform.position.y, 1);
		Find<sunLight>("sunBall").causeRain();
		// Two waters dropped at the same point must be more than 0.3 apart five seconds later.
		item a = Drop("water", new Vector3(0, 1, 0)), b = Drop("water", new Vector3(0, 1, 0));
		Do("wait 5");
		Assert.True((a.transform.position - b.transform.position).magnitude > 0.3f);
		Assert.Contains(Items("water"), t => Mathf.Abs(t.position.x - 2) < 1 && t.position.y > 0);
		Drop("water", new Vector3(-2, 1, 2));
		Do("wait 13");
		// Thirteen seconds after water is dropped at x -2, ice must lie within half a unit of that
		// column.
		Assert.Contains(Items("iceCube"), t => Mathf.Abs(t.position.x + 2) < 0.5f);
	}

	[Fact]
	public void ItemsHopWhileRestingAndExpireTwentySecondsAfterTheirLastPush()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -3);
		// With the pad switched off, the item dropped on it must wait in place; the other item
		// rests on bare ground.
		Option(pad, "OFF");
		item resting = Drop("water", new Vector3(-2, 1, -3)), waiting = Drop("water", pad.transform.position + Vector3.up);
		float highest = 0;
		// Only samples after the first twenty, about a second in, count, so the fall from the drop
		// height of 1 is not taken for a hop.
		for (int i = 0; i < 60; i++) { Do("wait 0.05"); if (i > 20) highest = global::System.Math.Max(highest, resting.transform.position.y); }
		Assert.True(highest > 0.3f);
		// Worked timing: the resting item is untouched for 3 + 7 + 11 = 21 s and must be gone; the
		// waiting one is pushed when ON is pressed at about 10 s, so it must be alive 11 s later
		// and gone 10 s after that, 21 s from its push.
		Do("wait 7");
		Assert.Equal(-3, waiting.transform.position.z, 0);
		Option(pad, "ON");
		Do("wait 11");
		Assert.True(resting == null);
		Assert.True(waiting != null && waiting.transform.position.z > -1);
		Do("wait 10");
		Assert.True(waiting == null);
	}
}
