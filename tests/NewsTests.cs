/*
 * Covers selling at the gates and the news missions. An item at a closed gate goes back to
 * storage, an item at an open gate is sold, and missions count what is sold at their gate and pay
 * their reward. Mission builds one entry of the news pool into a live newsInstance without waiting
 * for the day's news.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewsTests : Play
{
	[Fact]
	public void AClosedGateReturnsItemsAndAnOpenGateSellsThemAtItsPrice()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		// Before the gates open, the water dropped there must be returned to storage.
		Drop("water", GrassLandGate);
		Do("wait 0.5");
		Assert.Equal(1, System.searchStorage("water", "count"));
		Assert.True(Drawn("Water was returned to the Inventory"));
		UntilTheGatesOpen();
		int money = System.money;
		Drop("water", GrassLandGate);
		item fresh = Drop("water", GrassLandGate);
		fresh.fresh = true;
		Do("wait 0.5");
		// The plain water sells for $6 and the fresh one for $8, a $2 bonus, so money must rise by
		// 14.
		Assert.Equal(money + 6 + 8, System.money);
		Assert.True(Drawn("Water was sold at Grass Land gate for $8 ! (Fresh +$2)"));
		Assert.Equal(2, (int)Find<gate>("grassLand").record[0][1]);
		Assert.Contains(Object.FindObjectsOfType(typeof(floatText)), f => ((floatText)f).tm.text == "Water $6 ");
	}

	/// <summary>Lays out mission n of the news pool and hands it out, as the day's news does.</summary>
	static newsInstance Mission(int n)
	{
		news paper = System.GetComponent<news>();
		paper.allNews.Clear();
		// Clearing first makes allNews[0] the entry that createNews adds here.
		paper.createNews(n, false);
		newsInstance mission = ((GameObject)Object.Instantiate(paper.newsInstance)).GetComponent<newsInstance>();
		mission.transform.parent = GameObject.Find("newsInstances").transform;
		mission.applyNews((UnityScript.Lang.Array)paper.allNews[0]);
		return mission;
	}

	[Fact]
	public void MissionsCountTheirItemSoldAtTheirGateAndPayWhatTheirMessageShows()
	{
		NewGame(guide: false, cheat: true);
		CloseMessages();
		Do("press news");
		Assert.True(Drawn("Grass Land Mayor Craves More Power"));
		Do("press goRight", "wait 1");
		Assert.True(Drawn("Grass Land Orphanage Desperately Seeking Donations"));
		Do("rclick 500 300");
		// Tries missions 1 to 20 lazily and keeps the first whose gate is endOfPlanet; every
		// mission tried is instantiated too.
		newsInstance water = Mission(0), natives = Enumerable.Range(1, 20).Select(Mission).First(m => m.gateName == "endOfPlanet");
		UntilTheGatesOpen();
		Drop(natives.itemToSell, new Vector3(84, 1, 6.5f));
		Do("wait 0.5");
		Assert.Equal(1, natives.itemsSold);
		Assert.True(Drawn("1 / 10 of mission, 'Restless Natives ...' completed"));
		int money = System.money;
		// Twenty waters at the grass land gate, five frames apart, must complete the water
		// mission; money then rises by 20 × $6 plus the $500 reward.
		for (int i = 0; i < 20; i++) { Drop("water", new Vector3(12, 1, 6.5f)); Do("frames 5"); }
		Do("wait 0.5");
		Assert.True(water.completed);
		Assert.Contains("You've recieved $500!", Hud.message.Cast<object>());
		Assert.Equal(money + 20 * 6 + 500, System.money);
	}
}
