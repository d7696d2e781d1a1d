/*
 * Drives the field's weather and hazards: rain clouds and thunder, a falling meteorite, coconuts,
 * nails, sand vortices, an insect, a gale, and an overload of the electricity meter. Spawn creates
 * each hazard from a prefab held by the sun object and puts it under the hazards parent. The clock
 * is then run, and the results are read from items, machines, drawn text and the HUD. Every test
 * starts a cheat-mode game without the guide and closes the story messages first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : Play
{
	static sunLight Sun => Find<sunLight>("sunBall");
	/// <summary>
	/// Instantiates a prefab at a point and reparents it under the hazards object, beside the
	/// game's own hazards.
	/// </summary>
	static GameObject Spawn(GameObject prefab, Vector3 at)
	{
		var g = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
		g.transform.parent = GameObject.Find("hazards").transform;
		return g;
	}

	[Fact]
	public void RainCloudsRainAndComeBackAndThunderSwitchesOffWhatItStrikes()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -3);
		// Destroy takes effect only at the end of the frame; the 'frames 1' step before the Find
		// lets that happen, so the Find can only return the cloud placed here.
		foreach (Transform h in GameObject.Find("hazards").transform) if (h.name == "rainCloud") Object.Destroy(h.gameObject);
		Sun.causeRain();
		Sun.placeRainCloud();
		Do("frames 1");
		GameObject cloud = GameObject.Find("rainCloud");
		Assert.Equal(3, cloud.transform.position.y);
		Spawn(Sun.thunder, pad.transform.position);
		// The strike switches the pad off by 4.2 seconds, but its message must appear only later,
		// between 4.2 and 5.4 seconds.
		Do("wait 4.2");
		Assert.False(pad.GetComponent<machine>().working);
		Assert.False(Drawn("Wow, the lightning struck the machine!"));
		Do("wait 1.2");
		Assert.True(Drawn("Wow, the lightning struck the machine!"));
		CloseMessages();
		// Seven lightning items must lie above ground within two units of x 0, the pad's column.
		Assert.Equal(7, Items("lightning").Count(t => t.position.y > 0 && Mathf.Abs(t.position.x) < 2));
		Do("press x2", "press x4");
		bool gold = false, water = false;
		// Runs for up to twenty seconds at x4 and stops early once the cloud is destroyed; the two
		// flags only ever turn true, so a fresh item seen once counts even if it is gone by the
		// end.
		for (int i = 0; i < 20 && cloud != null; i++)
		{
			Do("wait 1");
			gold |= Items("goldWater").Any(t => t.GetComponent<item>().fresh);
			water |= Items("water").Any(t => t.GetComponent<item>().fresh);
			CloseMessages();
		}
		Assert.True(cloud == null && gold && water);
		Do("wait 3");
		// Three seconds after the cloud is gone, a new rain cloud must exist.
		Assert.NotNull(GameObject.Find("rainCloud"));
	}

	[Fact]
	public void AMeteoriteFallsDestroysClaimsItsCellDropsMetalAndIsRemovedFromTheStore()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -3);
		// Dropped from height 100 straight above the pad's cell (0, -3).
		GameObject rock = Spawn(Sun.meteorite, new Vector3(0, 100, -3));
		Do("press x2", "press x4", "wait 4");
		// After four seconds at x4 the rock is still falling, between heights 15 and 25.
		Assert.InRange(rock.transform.position.y, 15, 25);
		Do("wait 1.5", "press x1", "wait 1");
		CloseMessages();
		// Landing destroys the pad, rests the rock at ground level on that cell and scatters seven
		// metal items; checkPlace then reports the cell as not free.
		Assert.True(pad == null);
		Assert.Equal(new Vector3(0, 0, -3), rock.transform.position);
		Assert.Equal(7, Items("metal").Count(t => t.position.y > 0));
		Assert.False(Hud.checkPlace(0, -3, 1));
		Do("key LeftShift+M", "key S", "press otherTab", "press Remove Meteorite");
		// Presses whatever 'Buy ...' button the store draws, so the price in its label does not
		// matter; afterwards the cell must be free again.
		Do("press " + GUI.DrawList.First(e => e.text.StartsWith("Buy ")).text);
		CloseMessages();
		Assert.True(rock == null);
		Assert.True(Hud.checkPlace(0, -3, 1));
	}

	[Fact]
	public void CoconutsTakeWaterNailsSinkVorticesMakeEarthAWalledInInsectDigsOutAndGalesDieOnMachines()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject bug = Spawn(Sun.insect, new Vector3(0, 0, -3));
		// Eight coconuts fill every cell with x in -1..1 and z in -4..-2 except the insect's own,
		// and each is registered as a taken place.
		GameObject[] walls = (from x in new[] { -1, 0, 1 } from z in new[] { -4, -3, -2 } where x != 0 || z != -3 select Spawn(Sun.coconut, new Vector3(x, 0, z))).ToArray();
		foreach (GameObject w in walls) Hud.registerPlace(w);
		GameObject coconut = Spawn(Sun.coconut, new Vector3(-3, 0, -4)), nail = Spawn(Sun.nail, new Vector3(3, 0, -4));
		GameObject vortex = Spawn(Sun.sandVortex, new Vector3(-3, 0.084f, -1));
		Hud.registerPlace(nail);
		Drop("water", new Vector3(-2.6f, 1, -1));
		// Three rounds, two seconds apart, each drop water onto the free coconut and onto the
		// nail.
		for (int i = 0; i < 3; i++) { Drop("water", coconut.transform.position + Vector3.up); Drop("water", nail.transform.position + Vector3.up); Do("wait 2"); }
		Do("wait 2");
		Assert.True(coconut == null);
		Assert.NotEmpty(Items("shyLife"));
		Assert.True(nail == null);
		Assert.Equal(8, Items("metal").Length);
		Assert.Contains(Items("earth"), t => (t.position - vortex.transform.position).magnitude < 1);
		// The insect must have left its cell inside the ring of coconuts.
		Assert.NotEqual(new Vector3(0, 0, -3), bug.transform.position);

		// A gale drifting toward -x pushes the items it meets and dies on the first machine in its path.
		GameObject gale = Spawn(Sun.gale, new Vector3(13, 3, 3));
		Spawn(Sun.coconut, new Vector3(9, 0, 3));
		item water = Drop("water", new Vector3(11, 0.2f, 3));
		Do("wait 3");
		Assert.True((water.transform.position - new Vector3(11, 0.2f, 3)).magnitude > 0.3f);
		float last = 0;
		// Steps one frame at a time; when the loop ends, last holds the gale's x from the frame
		// before it disappeared.
		for (int i = 0; i < 120 && gale != null; i++) { last = gale.transform.position.x; Do("frames 1"); }
		Assert.True(gale == null);
		Assert.InRange(last, 10, 11.5f); // its turned box reaches the coconut at x 9.5, not the end of its drift at 6
	}

	[Fact]
	public void MachinesChargeTheMeterOverloadBlowsOneUpAndMoreElectricityAddsACell()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		GameObject pad = Place("Push Pad", 0, -3);
		Transform machines = GameObject.Find("machines").transform;
		int count = machines.childCount;
		float peak = 0;
		Drop("water", pad.transform.position + Vector3.up);
		// Records the meter's highest reading over sixty frames after one water lands on the pad.
		for (int i = 0; i < 60; i++) { Do("frames 1"); peak = global::System.Math.Max(peak, Hud.lightBulb); }
		Assert.InRange(peak, 0.5f, 1);
		// Twenty frames each get six waters stacked a hundredth apart in height; the resulting
		// overload must remove one machine from the machines parent.
		for (int i = 0; i < 20; i++) { for (int j = 0; j < 6; j++) Drop("water", pad.transform.position + Vector3.up * (1 + j * 0.01f)); Do("frames 1"); }
		CloseMessages();
		Assert.Equal(count - 1, machines.childCount);
		GameObject[] cells = Find<bigBattery>("bigBattery").extraBattries;
		// No extra battery cell is active before the purchase; buying More Electricity must raise
		// electricityMax to 200 and activate only the first of the three.
		Assert.DoesNotContain(cells, c => c.activeSelf);
		Do("key LeftShift+M", "key S", "press otherTab", "press More Electricity");
		Do("press " + GUI.DrawList.First(e => e.text.StartsWith("Buy ")).text);
		Assert.Equal(200, System.electricityMax);
		Assert.True(Hud.rewarding);
		Assert.Equal(new[] { true, false, false }, cells.Select(c => c.activeSelf));
		Do("wait 1.2");
		Assert.True(Drawn("Now you can use more electricity!"));
	}
}
