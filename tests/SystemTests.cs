/*
 * Loads only the system scene and checks how its recipes are built from item prefabs. Parallel
 * test runs are turned off for the whole test assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SystemTests : Play
{
	static string Ingredients(Array recipe) => string.Join(",", ((Array)recipe[2]).Cast<Array>().Select(p => p[0] + ":" + p[1]));

	[Fact]
	public void LoadRecipeTurnsItemPrefabsIntoRecipesWithMergedIngredients()
	{
		Start("system");
		Do("frames 1");
		Array ice = System.getRecipe("iceCube"), gelato = System.getRecipe("gelato");
		// 30 ^ 2 is C#'s exclusive-or, so the expected price is 28.
		Assert.Equal(new object[] { "iceCube", 30 ^ 2, "Ice Cube", false }, new object[] { ice[0], ice[1], ice[3], ice[4] });
		Assert.Equal("water:3", Ingredients(ice));
		Assert.Equal("iceCube:2,life:1", Ingredients(gelato));
		Assert.Equal(System.items.Count(i => i.GetComponent<item>().ingredients.Length > 0), System.recipes.length);
	}
}
