using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class recipeData : MonoBehaviour //Holds the table of recipes in the game
{
	public dynamic system; //link to the global script, though small its inexpensive and saves problems later
	public int totalRecipeNum; //the total number of recipes in the game
	
	public void Awake()
	{
		DontDestroyOnLoad(gameObject); //Keep between levels

		system = GameObject.Find("system").GetComponent("system");
	}
	
	public void getTotalRecipe() //set the number of recipes and store it for later
	{
		// Must match the number of cases in getRecipe; a larger value would reach the "error"
		// default.
		totalRecipeNum = 10; 
	}
	
	public int recipeGameNameToInt(string nm) //get the corresponding integer number of any given recipe
	{
		// Only indices below totalRecipeNum are searched, and it stays 0 until getTotalRecipe
		// runs, so until then every name resolves to 0.
		for(var a = 0; a < totalRecipeNum; a++) //check all recipes until a match is found
		{
			if(Equals(nm, getRecipe(a)[0])) //compare the given name to every object name
			{
				return a; //return the matching index
			}
		}
		// An unknown name also returns 0, so it cannot be told apart from the first recipe and the
		// caller gets the iceCube recipe.
		return 0; //ERROR
	}
	
	public Array getRecipeByName(string nm)
	{
		var rec = new Array();
		rec = getRecipe(recipeGameNameToInt(nm));
		return rec; //return the recipe gathered
	}
	
	/// <summary>
	/// Builds a recipe as a flat Array: [0] product name, [1] time, [2] list of [ingredient, count]
	/// pairs, [3] display name, [4] false. Callers index by these positions, so keep the order.
	/// </summary>
	public Array getRecipe(int num) //returns the objects in an diff type of recipe
	{
		var rec = new Array();
		string mat; //the name of the final product
		int tim; //the time this recipe will take to complete
		var mt = new Array(); //create an array to store the ingredients
		
			switch(num)
			{
				case 0: //iceCube
					mat = "iceCube"; //set the final product
					tim = 5;
					
					mt.Add(new Array( //needs water
						"water", //of water
						3 //3 units
					));
				  break;
				  
				case 1: //chocolate
					mat = "chocolate";
					// Several times are written as n*25, for example 10*25 = 250 here, while most
					// later recipes use a flat 300.
					tim = 10*25;
					
					mt.Add(new Array( //needs soil
						"soil", //of soil
						2 //2 units
					));
					mt.Add(new Array( //needs heat
						"heat", //of heat
						2 //2 units
					));
				  break;
				
				case 2: //iceCream
					mat = "iceCream";
					tim = 4*25;
					
					mt.Add(new Array( //needs ice cubes
						"iceCube", //of ice cubes
						2 //2 units
					));
				  break;
				  
				case 3: //bread
					mat = "bread";
					tim = 12*25;
					
					mt.Add(new Array( //needs soil
						"soil", //of soil
						5 //5 units
					));
					mt.Add(new Array( //needs electricity
						"electricity", //of electricity
						2 //2 units
					));
					mt.Add(new Array( //needs water
						"water", //of water
						1 //1 units
					));
				  break;
				  
				case 4: //banana
					mat = "banana";
					tim = 300;
					
					mt.Add(new Array( //needs life
						"life", //of life
						5 //5 units
					));
				  break;
				  
				case 5: //battery
					mat = "battery";
					tim = 300;
					
					mt.Add(new Array( //needs electricity
						"electricity", //of electricity
						5 //5 units
					));
				  break;
				  
				case 6: //lightBulb
					mat = "lightBulb";
					tim = 300;
					
					mt.Add(new Array( //needs electricity
						"electricity", //of electricity
						3 //3 units
					));
					mt.Add(new Array( //needs metal
						"metal", //of metal
						1 //1 units
					));
				  break;
				  
				case 7: //wood
					mat = "wood";
					tim = 300;
					
					mt.Add(new Array( //needs life
						"life", //of life
						3 //3 units
					));
					mt.Add(new Array( //needs heat
						"heat", //of heat
						2 //2 units
					));
				  break;
				  
				case 8: //oil
					mat = "oil";
					tim = 300;
					
					mt.Add(new Array( //needs life
						"life", //of life
						2 //2 units
					));
				  break;
				  
				case 9: //bottledWater
					mat = "bottledWater";
					tim = 300;
					
					mt.Add(new Array( //needs water
						"water", //of water
						1 //1 units
					));
					mt.Add(new Array( //needs oil
						"oil", //of oil
						1 //1 units
					));
				  break;
				  
				// Any index outside 0-9 gives an "error" recipe with time 1 and a single "error"
				// ingredient of 0 units, not an exception.
				default:
					mat = "error";
					tim = 1;
					
					mt.Add(new Array( //needs nothing
						"error",
						0 //0 units
					));
				  break;
			}
			
			rec.Add(mat); //store the material in the recipe
			rec.Add(tim); //store the time in the recipe
			rec.Add(mt); //store all the ingredients in the recipe
			// Without the system link the display name is "error", so slot [3] is filled either
			// way and later slots keep their positions.
			if(system != null)
				rec.Add(system.getItem(mat).GetComponent("item").niceName); //the display name of this recipe
			else
				rec.Add("error");
			rec.Add(false); //does this recipe use the system (Used for storage)

		return rec; //return the recipe gathered
	}
	
	public Array item(string nm, int count) //returns a name and count pair
	{
		var itm = new Array();
		
		itm.Add(nm);
		itm.Add(count);
	
		return itm;
	}
}
