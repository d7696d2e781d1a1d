using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SystemTests
{
	static GameObject Item(string gameName, string niceName, int price, params string[] ingredients) => Engine.Asset(() =>
	{
		var g = new GameObject(gameName);
		var it = g.AddComponent<item>();
		it.gameName = gameName; it.niceName = niceName; it.price = price; it.ingredients = ingredients;
		return g;
	});

	[Fact]
	public void LoadRecipeTurnsItemPrefabsIntoRecipesWithMergedIngredients()
	{
		Engine.Reset();
		var items = new[] { Item("water", "Water", 10), Item("iceCube", "Ice Cube", 30, "water", "water", "water"), Item("tea", "Tea", 50, "water", "leaf", "water") };
		system sys = null;
		Engine.Build(() =>
		{
			var g = new GameObject("system");
			g.AddComponent<news>();
			sys = g.AddComponent<system>();
			sys.items = items;
		});
		sys.loadRecipe();
		Assert.Equal(2, sys.recipes.length);
		Array ice = sys.recipes[0], tea = sys.recipes[1];
		Assert.Equal(new object[] { "iceCube", 30 ^ 2, "Ice Cube", false }, new object[] { ice[0], ice[1], ice[3], ice[4] });
		Assert.Equal("water:3", string.Join(",", ((Array)ice[2]).Cast<Array>().Select(p => p[0] + ":" + p[1])));
		Assert.Equal("water:2,leaf:1", string.Join(",", ((Array)tea[2]).Cast<Array>().Select(p => p[0] + ":" + p[1])));
	}
}
