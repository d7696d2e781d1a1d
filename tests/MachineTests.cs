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
		GameObject push = Place("Push Pad", -3, -3), fast = Place("Fast Pad", 3, -3), count = Place("Count Pad", 0, -3, turns: 1);
		Assert.Equal(0.2f, push.transform.position.y, 3);
		Option(count, "Set Count");
		GUIElement slider = GUI.DrawList.Single(e => e.kind == "Slider");
		Do($"click {slider.rect.center.x} {slider.rect.yMax - slider.rect.height * 0.1f}", "press Apply");
		Assert.Equal("1/1", count.GetComponent<countPad>().textm.text);
		item onPush = Drop("water", push.transform.position + Vector3.up), onFast = Drop("water", fast.transform.position + Vector3.up);
		item first = Drop("water", count.transform.position + Vector3.up);
		Do("wait 2");
		item second = Drop("water", count.transform.position + Vector3.up);
		Do("wait 4");
		Assert.Equal(-3, onPush.transform.position.x, 0);
		Assert.InRange(onPush.transform.position.z, -0.5f, 1);
		Assert.InRange(onFast.transform.position.z, 2, 6);
		Assert.InRange(first.transform.position.x, 2, 4);
		Assert.Equal(0, second.transform.position.x, 0);
		Assert.False(count.GetComponent<countPad>().working);
	}

	[Fact]
	public void TheSoundPadPlaysItsPitchAndTheLedPadLightsInItsColour()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject sound = Place("Sound Pad", -2, -3), led = Place("LED Pad", 2, -3);
		Option(sound, "Set Pitch");
		GUIElement slider = GUI.DrawList.Single(e => e.kind == "Slider");
		Do($"click {slider.rect.center.x} {slider.rect.y + 1}", "press Apply");
		Assert.Equal("F#+", sound.GetComponent<soundPad>().textm.text);
		Option(led, "Set Colour");
		GUIElement green = GUI.DrawList.Where(e => e.text == "white").ElementAt(4);
		Do($"click {green.rect.center.x} {green.rect.center.y}", "rclick 500 100");
		ledPad pad = led.GetComponent<ledPad>();
		Assert.True(pad.on);
		Assert.Equal(pad.colors[4], pad.model.renderer.materials[1].color);
		Drop("water", sound.transform.position + Vector3.up);
		Drop("water", led.transform.position + Vector3.up);
		Do("wait 1");
		Assert.True(sound.audio.isPlaying);
		Assert.Equal(Mathf.Pow(1.05946f, 18), sound.audio.pitch, 3);
		Assert.False(pad.on);
		Assert.Equal(Color.white * 0.2f, pad.model.renderer.materials[1].color);
	}

	[Fact]
	public void SwitchPadsLinkMachinesAndSwitchThemWhenAnItemArrives()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -1), toggle = Place("Switch Pad", -2, -3), off = Place("OFF Pad", 2, -3);
		Option(toggle, "Add Machine");
		Do(At("mouse", pad.transform.position), At("click", pad.transform.position), "mouse 5 5", "click 5 5");
		Assert.False(Hud.dontPlace);
		Option(off, "Add Machine");
		Do(At("mouse", pad.transform.position), At("click", pad.transform.position), "rclick 5 5");
		Assert.Single(toggle.GetComponent<switchPad>().connected);
		Assert.Single(off.GetComponent<switchPad>().connected);
		Assert.Equal(2, pad.transform.Cast<Transform>().Count(t => t.GetComponent<watcher>() != null));
		Drop("water", toggle.transform.position + Vector3.up);
		Do("wait 1");
		Assert.False(pad.GetComponent<machine>().working);
		Drop("water", toggle.transform.position + Vector3.up);
		Do("wait 1");
		Assert.True(pad.GetComponent<machine>().working);
		Drop("water", off.transform.position + Vector3.up);
		Do("wait 1");
		Assert.False(pad.GetComponent<machine>().working);
		Do(At("mouse", toggle.transform.position), At("click", toggle.transform.position));
		Assert.True(Hud.placingMachine);
	}
}
