/*
 * Runs a daily news board of missions and price-raising sales, and turns the chosen entries into
 * spawned news objects. beginDay drives the flow: getAllNews rebuilds allNews from every mission
 * in createNews plus two or three createSales entries, beginDay is broadcast under the
 * newsInstances object, and getTodaysNews keeps entries that are still running, filters new
 * candidates and instantiates one object per accepted entry. Each entry is an Array of [key,
 * value] rows in one fixed order, read both by key through getNewsInfo and by position.
 * completeNews, record and updateSold write results back, and the completion counts in newsRecord
 * later limit how often a mission returns.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class news : MonoBehaviour {

	public Rect newRect ;
	
	/// <summary>
	/// Candidate entries, cleared and rebuilt by getAllNews; getTutorialNews appends to it without
	/// clearing.
	/// </summary>
	public Array allNews = new Array() ;
	
	/// <summary>
	/// Entries on today's board, rebuilt by getTodaysNews from running instances plus newly
	/// accepted candidates; completeNews and updateSold search it by title.
	/// </summary>
	public Array currentNews = new Array() ; 
	
	/// <summary>
	/// One row per title, [title, completion count, day of last completion], written by record and
	/// read by checkRecord.
	/// </summary>
	public Array newsRecord = new Array();
	
	/// <summary>
	/// Prefab cloned once per accepted entry in getTodaysNews; the field of the same name below is
	/// the parent object the clones are attached to.
	/// </summary>
	public GameObject newsInstance ; 
	public GameObject newsInstances ; 
	
	/// <summary>
	/// Set true by getTodaysNews only when a mission (duration 0) is newly accepted; sales never
	/// set it.
	/// </summary>
	public bool newNews ; 
	
	/// <summary>
	/// Assigned in beginDay; createSales reads gates.az, so beginDay must run before getAllNews
	/// builds any sale.
	/// </summary>
	public dynamic gates ; 
	/// <summary>
	/// Assigned in Awake; the filters, createSales, record and beginDay all read fields or call
	/// methods on it.
	/// </summary>
	public dynamic system ;
	public dynamic recipeData ; 
	
	public dynamic fieldGUI ; 

	/// <summary>
	/// Running block counter inside createNews; createSales also resets it.
	/// </summary>
	public int totalNum ;
	/// <summary>
	/// Inside createNews the parameter with the same name hides this field.
	/// </summary>
	public bool checkNum ;

	/// <summary>
	/// The system object is found before the recipeData lookup, so if no object is named system,
	/// the component never searches for recipeData and its own GameObject is destroyed.
	/// </summary>
	public void Awake () {
		if (GameObject.Find ("system")){
			system = GameObject.Find ("system").GetComponent("system");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
		} else 
			Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Builds one mission into allNews, picked by its position num in the list below. With checkNum true
	/// nothing is added and the method returns how many missions exist (21 here). getAllNews relies
	/// on that count to loop num from 0 to count-1.
	/// </summary>
	public int createNews (int num, bool checkNum) {
	
		string title = "";
		string description = "";
		string type = "";
		var howManyTimes = 0;
		var rarity = 100 ;
		var progressRange = new Vector2(0,1);
		string prizeType = "";
		var prizeItems = new Array();
		var prizeMoney = 0 ;
		string gateName = "";
		string itemToSell = "";
		var howManyItemsToSell = 0;
		var modifyPrice = 100;
		var specialDeal = new Array();
		var completed = false ;
		var startingDate=0;
		string onCompletion = ""; 
	
		// Every block below compares the counter with num after an increment, so each block's
		// position in the method is its index. For example, num 2 skips the first two blocks and
		// fills the orphanage mission. With checkNum true no block fires and only the counting is
		// done. A num above 20 matches no block and still adds an entry with the default values
		// set above.
		totalNum = 0 ;
		if (totalNum == num && !checkNum){
			title = "Sand Field: Water Please!";
			// The text promises $500, and prizeItems below holds the matching "money" entry.
			// prizeMoney stays 0.
			description = "Sand Field is suffering from drought and they need water!"
					+"\nSell 20 Water to Grass Land Gate and receive extra $500";
			type = "mission" ;
			howManyTimes = 0;
			rarity = 60 ;
			progressRange = new Vector2(0.1f, 0.5f);
			
			prizeItems.Add(new Array("money",500)); 
			gateName = "sandField";
			itemToSell = "water" ;
			howManyItemsToSell = 20 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0 ;
			onCompletion  = "Great, we no longer need to drink hot chocolate!" ; 
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Grass Land Mayor Craves More Power";
			description = "The mayor of Grass Land has run out of batteries" 
					+ " for his battery-operated toy car.\n"
					+ 	"Will you provide him some so he can resume his extremely "
					+ " important mayor-ly duties immediately?";
			type = "mission" ;
			// howManyTimes caps how many completions newsRecord may hold before the mission stops
			// being offered. 0, as in the first block, means no cap.
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","toastedBread",5)); // type name number
			// Prize rows come in two shapes: kind, name and count for item, recipe and other, or
			// kind and amount for money, as in the first block. Code reading prizeItems must
			// handle both lengths.
			prizeItems.Add(new Array("recipe","toastedBread",1));
			gateName = "grassLand";
			itemToSell = "battery" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "Thanks to you, the mayor can now hone his car-drifting skills.\n"
				+ "He has rewarded you with 5 slices of perfectly toasted bread - a Grass Land speciality.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Grass Land Orphanage Desperately Seeking Donations";
			description = "The Grass Land orphanage is collecting donations for the underprivileged children. "
					+"Even a small donation of crappy unwanted stationery is welcome (or so the fliers say).";
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","teddyBear" ,5)); 
			prizeItems.Add(new Array("recipe","teddyBear" ,1)); 
			prizeItems.Add(new Array("other","unlockField", 1)); 
			gateName = "grassLand";
			itemToSell = "bluntPencil" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "Your meagre donation was received with looks of pity. "
				+ "The orphanage has given you some cheery-looking teddy bears as they feel you are even less well-off than their orphans.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "SFMS Discovery Day: Displays Wanted";
			description = "Most children in this drought-ridden land have never seen ice cubes before in their lives!"+
					 " Sand Field Middle School has ordered a shipment of freshly-frozen ice cubes for Discovery Day. " ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","logOfWood",5)) ; 
			prizeItems.Add(new Array("recipe","logOfWood",1)); 
			gateName = "sandField";
			itemToSell = "iceCube" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The ice cubes delivered were only partially melted on arrival."
				+" To express their gratitude, Sand Field MIddle School has presented you with logs of wood freshly harvested by their grateful students.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Freak Sandstorm Hits Sand Field Museum";
			description = "The audiophile section of the Sand Field Museum was"
					+" destroyed by a freak sandstorm. They need 10 cassette tapes to replenish their inventory.";
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","lightBulb" ,5)) ; 
			prizeItems.Add(new Array("recipe","lightBulb" ,1)) ; 
			prizeItems.Add(new Array("other","unlockField" , 1)); 
			gateName = "sandField";
			itemToSell = "casetteTape" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The Sand Field Museum is very grateful for your contribution. They have given you 5 light bulbs from their"
			+" Thomas Eddy's son's wing (which was not affected by the sandstorm.)";			
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Windy Hill Annual Balloon Race" ; 
			description = "It's an especially windy day over at Windy Hill. They need an "
					+ "abundant supply of helium gas for their Annual Balloon Race to take place, "
					+ "but unfortunately 2 canisters of gas was blown over a cliff." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","crocsShoes" , 5)); 
			prizeItems.Add(new Array("recipe","crocsShoes" , 1)); 
			gateName = "windyHill";
			itemToSell = "heliumGas" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The race must go on, and thanks to you, it did! You have been rewarded "
				+ "with gifts from their pool of consolation prizes.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Gift Exchange at Windy Hill Cultural Institute" ;
			description = "Windy Hill Cultural Institute has organized a gift exchange between nearby communities"
					+ " to facilitate neighbourly friendliness. Why don't you contribute something you already have and"
					+ " get something new in return?" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","tomeOfGoodCheer", 5)); 
			prizeItems.Add(new Array("recipe","tomeOfGoodCheer", 1)); 
			prizeItems.Add(new Array("other","unlockField", 1)); 
			gateName = "windyHill";
			itemToSell = "teddyBear" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The fluffy teddy bears you gave put a smile on the organizers' faces. They decided"
				+ " to do you the same courtesy and gave you 5 tomes of good cheer, guaranteed to make even the grumpiest"
				+ " old person smile.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Tropical Tourist Trouble" ; 
			description = "Tourists at Tropical Beach are lazy to take their shoes off, but still"
					+ " want to feel the fine sand between their toes. Maybe you can find a compromise!" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","sparklingWater" , 5)); 
			prizeItems.Add(new Array("recipe","sparklingWater" , 1)); 
			gateName = "tropicalBeach";
			itemToSell = "crocsShoes" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The tourists are amazed by these ingenious shoes. They have given you 5 bottles of "
				+ "famous sparkling water that Tropical Beach is famous for.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "More Tropical Tourist Trouble!" ; 
			description = "Now the tourists are complaining that they want to be close to nature, but don't want sand"
					+ " to get into their clothes when they sit on the beach. (Plastic chairs are SO unfriendly!)" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","humburger" , 5)); 
			prizeItems.Add(new Array("recipe","humburger" , 1)); 
			prizeItems.Add(new Array("other","unlockField", 1)) ; 
			gateName = "tropicalBeach";
			itemToSell = "logOfWood" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "Once again, your bright ideas have pulled through! The grateful tourists"
				+ " give you 5 humburgers that they bought from a vendor on the beach.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "The Urban Street Vandals" ; 
			description = "Vandals have destroyed the lamps on Urban Street. The citizens have promised"
					+ " to reward anyone who can repair them as soon as possible." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","radio" , 5)); 
			prizeItems.Add(new Array("recipe","radio", 1)); 
			gateName = "urbanStreet";
			itemToSell = "lightBulb" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The citizens of Urban Street thank you for lighting up their, er, street again."
				+ " They have caught the vandals and confiscated their prized possessions for you.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Urban Street Bakery's Bread Crisis" ; 
			description = "The legendary Urban Street Bakery has unexpectedly run out of their famous "
					+ "toasted bread and unsatisfied pilgrims refuse to leave until they've had some! " ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","oil" , 5)); 
			prizeItems.Add(new Array("recipe","oil" , 1)); 
			gateName = "urbanStreet";
			itemToSell = "toastedBread" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The Toasted Bread Pilgrims have packed up their sleeping bags and left, seemingly satisfied. "
			+ "They did not appear to notice the difference between the legendary bread and yours. "
			+ "Congratulations on your baking prowess!";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Down in the City" ; 
			description = "Urban Street is suffering from recession and the citizens "
					+"seem very depressed lately. If you cheer them up, they will be very grateful"
					+ " (and perhaps they will give you something in return!)" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","sharpenedPencil" , 5)) ; 
			prizeItems.Add(new Array("recipe","sharpenedPencil" , 1)); 
			prizeItems.Add(new Array("other","unlockField" , 1)); 
			gateName = "urbanStreet";
			itemToSell = "tomeOfGoodCheer" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The magical books had the desired effect! The citizens are now much more cheerful"
				+ " and productive. As a reward for saving their economy, they have given you...5 sharpened pencils?";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Mystery Illness at Snow Mountain" ; 
			description = "A mysterious illness plagues the inhabitants of Snow Mountain. " +
					"It is rumoured that a type of mystical liquid from a faraway land can cure them." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","gelato" , 5)); 
			prizeItems.Add(new Array("recipe","gelato" , 1)); 
			gateName = "snowMountain";
			itemToSell = "sparklingWater" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "It worked! The Snow Mountain locals have all been cured of what turned out to be the"
				+ " dread Hypohydration sickness. They have given you some of their finest gelato in return." ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Snow Mountain Lodge's TP Shortage" ; 
			description = "There seems to be a lack of TP at the Snow Mountain Lodge. This needs to be "
					+"solved ASAP." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","belgianChocolate", 5)); 
			prizeItems.Add(new Array("recipe","belgianChocolate", 1)); 
			gateName = "snowMountain";
			itemToSell = "TP" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The TP crisis has been successfully averted! You have received 5 bars of"
				+ " Chocgasmic Chocolate (which reminds you of what could have been, had you not come to their aid.)" ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Bone-Chilling Weather on Snow Mountain" ; 
			description = "It's an exceptionally cold day in this typically wintry area. The "
					+ "people of Snow Mountain are craving some food that will keep them warm." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","blackFlute" , 5)); 
			prizeItems.Add(new Array("recipe","blackFlute" , 1)); 
			prizeItems.Add(new Array("other","unlockField", 1)) ; 
			gateName = "snowMountain";
			itemToSell = "humburger" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The Humburgers kept them warm and toasty (the violent vibrations from the humming helped greatly.)"
				+ " You have received 5 beautiful black flutes that allegedly keep pests away when played.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Rusty Valley's Lubrication Revolution" ; 
			description = "Rusty Valley is trying to re-work their image of being a creaky land of brown. To help"
					+ " kickstart their efforts, they are requesting for donations of lubricants." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","blu-RayDisk" , 5)); 
			prizeItems.Add(new Array("recipe","blu-RayDisk" , 1)); 
			gateName = "rustyValley";
			itemToSell = "oil" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "Congratulations! You were the 1000th donor to contribute to their"
				+" re-branding campaign, you have been awarded with some new-fangled technology that you aren't really sure how to use." ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Rusty Valley's Feud with Snow Mountain" ; 
			description = "The governors of Rusty Valley and Snow Mountain had a big squabble over"
					+ " the weekend. Unfortunately, the Rusty Valley's governor's wife is having"
					+ " pregnancy cravings for sweet food, which incidentally is the specialty"
					+ " of Snow Mountain...or can you do better?" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","bottledDHMO" , 5)); 
			prizeItems.Add(new Array("recipe","bottledDHMO" , 1)); 
			gateName = "rustyValley";
			itemToSell = "belgianChocolate" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "By the time your chocolate arrived, the governor's wife was craving already"
				+ " for something else. The governor gave you a few bottles of dihydrogen monoxide (leftovers from"
				+ " past cravings) as thanks for trying anyway.";
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Rust Attack Hits Rusty Valley" ; 
			description = "The sharpeners in Rusty Valley have suddenly experienced a strong Rust"
					+ " Attack. They are now unusable; all the students have left are a bundle"
					+ " of nerves and a bunch of broken pencils as their bi-weekly exam quickly approaches." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","computer" , 5)); 
			prizeItems.Add(new Array("recipe","computer", 1)); 
			prizeItems.Add(new Array("other","unlockField" , 1)); 
			gateName = "rustyValley";
			itemToSell = "sharpenedPencil" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "Wow! You have received a surprisingly generous reward of 5 computers"
				+" in return! " ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Restless Natives are Dangerous Natives" ; 
			description = "There's nothing much to do at the end of the world, and the natives"
					+ " are getting restless. Try to keep them occupied before they come up with some"
					+ " diabolical scheme to blow up the planet...or something." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","terrifiedOnigiri" , 5)); 
			prizeItems.Add(new Array("recipe","terrifiedOnigiri", 1)); 
			gateName = "endOfPlanet";
			itemToSell = "gameBoy" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "The handheld GameGirls only kept them occupied for a while. They have given you some"
				+ " of their experimental...food in return. Maybe you shouldn't eat them." ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "Alien Invasion Paranoia" ; 
			description = "The End of the World natives are getting paranoid as news of a terrifying"
					+" alien race approaching their borders spreads. They beg you to provide"
					+ " some sort of protection against these unknown creatures." ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","dangerousChemical" , 5)); 
			prizeItems.Add(new Array("recipe","dangerousChemical" , 1)); 
			gateName = "endOfPlanet";
			itemToSell = "giantAmoeba" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "To your surprise, the natives insist that the giant amoeba have scared"
				+ " the aliens away. With great relief, they reward you with what was supposed to be their original"
				+ " line of defense - some  extremely dangerous-looking biochemical. Thank goodness they didn't resort to using it." ;
		}
		
		totalNum++;
		if (totalNum == num && !checkNum){
			title = "The Rose With No Thorns" ; 
			description = "For the first time, the End of the World natives have an innocuous-sounding"
					+" request for you. Maybe they've decided to give up with their experimenting"
					+ " and decided to decorate houses instead?" ;
			type = "mission" ;
			howManyTimes = 1;
			rarity = 100 ;
			progressRange = new Vector2(0, 1);
			
			prizeItems.Add(new Array("item","flatulentRose" , 5)); 
			prizeItems.Add(new Array("recipe","flatulentRose" , 1)); 
			gateName = "endOfPlanet";
			itemToSell = "tassledCushion" ;
			howManyItemsToSell = 10 ;
			modifyPrice  = 100 ;
			specialDeal.Add(new Array("", 1));
			completed = false ; 
			startingDate = 0;
			onCompletion  = "After handing over the cushions, the curious natives that you've started"
				+ " to grow attached to hand you a bouquet of gorgeous roses. You lean in for a quick whiff, "
				+ "and...oh no, that was a BIG mistake." ;
		}
		
		totalNum++;
	
		// The increment after the last block leaves totalNum one past that block's index, which is
		// the mission count that getAllNews loops up to.
		if (checkNum)
			return totalNum;
	
		// Starts at 0 for every new entry; updateSold later overwrites row 18 instead of adding to
		// it.
		var itemsSold = 0 ; 
		// getTodaysNews, completeNews and updateSold read rows 0, 3, 4, 5, 10, 15, 16 and 18 by
		// position, while getNewsInfo finds rows by key. Any new row must go at the end, and all
		// three builders in this class must keep the same order.
		allNews.Add ( 
			new Array(
			new Array("newsTitle",			title),  // 0
			new Array("newsDescription",		description),  // 1
			new Array("newsType",				type),  // 2
			new Array("howManyTimes",			howManyTimes),  // 3
			new Array("rarity",				rarity),  // 4
			new Array("progressRange",		progressRange),  // 5
			new Array("duration",				0),  // 6
			new Array("prizeType",			prizeType),  // 7
			new Array("prizeItems",			prizeItems),  // 8
			new Array("prizeMoney",			prizeMoney),  // 9
			new Array("gateName",				gateName),  // 10
			new Array("itemToSell",			itemToSell),  // 11
			new Array("howManyItemsToSell",	howManyItemsToSell),  // 12
			new Array("modifyPrice",			modifyPrice),  // 13
			new Array("specialDeal",			specialDeal),  // 14
			new Array("completed",			completed),  // 15
			new Array("startingDate",			startingDate),  // 16
			new Array("onComplition",			onCompletion),  // 17
			new Array("itemsSold"				, itemsSold)  // 18
			)
		) ;
		
		return 0 ;
	}
	
	/// <summary>
	/// Adds one random sale entry: a gate allowed by system.fieldWidth, one of that gate's items,
	/// and a price factor. Its duration row is 1, so getTodaysNews keeps its instance only on the
	/// day it starts.
	/// </summary>
	public void createSales () {
		string title = "";
		string description = "";
		var type = "sale" ;
		var howManyTimes= 0;
		var rarity = 100 ;
		var progressRange = new Vector2 (0,1) ;
		
		string prizeType = "";
		var prizeItems = new Array();
		var prizeMoney = 0 ;
		string gateName = "";
		string itemToSell = "";
		var howManyItemsToSell = 0 ;
		var modifyPrice = 100 ;
		var specialDeal = new Array ();
		var completed = false ;
		var startingDate = 0 ;
		string onCompletion = ""; 
		totalNum = 0 ;
	
		// The int Random.Range excludes its upper bound, so gateNumb runs from 0 to fieldWidth-1.
		// With fieldWidth 5, gates 0 to 4 can be picked.
		int gateNumb = Random.Range(0, (int)(system.fieldWidth));
		// Reads the gate's name from gates.az at the same index the switch uses, so the gate and
		// the item list come from one draw.
		gateName = gates.az[gateNumb].GetComponent("gate").gameName ;
		
		var itemsInGate = new Array() ; 
		// The case number is the gate's index in gates.az, and each case lists the items whose
		// price may be raised there. A gate index with no case leaves itemsInGate empty.
		switch (gateNumb){
			case 0:
				itemsInGate.Add("humburger") ;
				itemsInGate.Add("goldWater") ;
				itemsInGate.Add("harbalTea") ;
			break ;
			case 1:
				itemsInGate.Add("tomeOfGoodCheer") ;
				itemsInGate.Add("blackFlute") ;
				itemsInGate.Add("flatulentRose") ;
			break; 
			case 2:
				itemsInGate.Add("dangerousChemical") ;
				itemsInGate.Add("oil") ;
				itemsInGate.Add("logOfWood") ;
			break; 
			case 3:
				itemsInGate.Add("bottledDHMO") ;
				itemsInGate.Add("sharpenedPencil") ;
				itemsInGate.Add("crocsShoes") ;
			break; 
			case 4:
				itemsInGate.Add("giantAmoeba") ;
				itemsInGate.Add("blu-RayDisk") ;
				itemsInGate.Add("heliumGas") ;
			break; 
			case 5:
				itemsInGate.Add("goldWater") ;
				itemsInGate.Add("teddyBear") ;
				itemsInGate.Add("paintingOfDoraLina") ;
			break; 
			case 6:
				itemsInGate.Add("iceCube") ;
				itemsInGate.Add("bacon") ;
				itemsInGate.Add("blu-RayDisk") ;
			break;
			case 7:
				itemsInGate.Add("fishCake") ;
				itemsInGate.Add("terrifiedOnigiri") ;
				itemsInGate.Add("siameseBanana") ;
			break;
			case 8:
				itemsInGate.Add("sparklingWater") ;
				itemsInGate.Add("toastedBread") ;
			break;
		}
		
		// Scales a 0 to 1 roll to the last index and rounds it. With three items, a roll of 0.3
		// gives 0.6 and picks index 1. The middle item covers about half of all rolls, and each
		// end item about a quarter. With the two items of case 8, the roll is rounded to 0 or 1.
		var itemNumb = Mathf.RoundToInt(Random.value*(itemsInGate.length-1)) ;
		
		
		modifyPrice =100;
		itemToSell = (string)itemsInGate[itemNumb] ; 
		string gateNiceName = gates.az [gateNumb].GetComponent("gate").niceName;
		// The item's display name comes from system.getObject, and the gate's display name from
		// the gate component's niceName.
		description = "Price of " + system.getObject("item", itemToSell, "niceName") +" is temporarily increased at "
			+ gateNiceName +" Gate!"
			+"\nIt is a chance for you to sell the item if you have them in stock!";
			
		// The float Random.Range includes both ends, so the factor stored with the item is between
		// 1.2 and 2.0. modifyPrice stays at 100 for sales.
		specialDeal.Add(new Array(itemToSell , Random.Range(1.2f, 2.0f))) ; 
		
		var itemsSold = 0 ; 
		allNews.Add ( 
			new Array(
			new Array("newsTitle",			title),  // 0
			new Array("newsDescription",		description),  // 1
			new Array("newsType",				type),  // 2
			new Array("howManyTimes",			howManyTimes),  // 3
			new Array("rarity",				rarity),  // 4
			new Array("progressRange",		progressRange),  // 5
			new Array("duration",				1),  // 6
			new Array("prizeType",			prizeType),  // 7
			new Array("prizeItems",			prizeItems),  // 8
			new Array("prizeMoney",			prizeMoney),  // 9
			new Array("gateName",				gateName),  // 10
			new Array("itemToSell",			itemToSell),  // 11
			new Array("howManyItemsToSell",	howManyItemsToSell),  // 12
			new Array("modifyPrice",			modifyPrice),  // 13
			new Array("specialDeal",			specialDeal),  // 14
			new Array("completed",			completed),  // 15
			new Array("startingDate",			startingDate),  // 16
			new Array("onComplition",			onCompletion),  // 17
			new Array("itemsSold"				, itemsSold)  // 18
			)
		) ;
	}

	/// <summary>
	/// The order matters: gates must be set before getAllNews calls createSales, the broadcast runs
	/// before getTodaysNews reads each instance's duration, completed and startingDate, and
	/// newsInstances must be found before getTodaysNews walks its children.
	/// </summary>
	public void beginDay () {
		gates = GameObject.Find ("gates").GetComponent("gates");
	
		// When the showNews flag is off, nothing is rebuilt, and the board and the instances are
		// left as they were.
		if (system.checkFlag("showNews")){
			getAllNews() ;
			
			GameObject.Find("newsInstances").BroadcastMessage("beginDay", SendMessageOptions.DontRequireReceiver);
			
			fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
			newsInstances = GameObject.Find("newsInstances");
			
			getTodaysNews() ;
		}
	}
	public void getAllNews(){
		allNews.Clear () ;
	
		// The first call only counts missions (21) and adds nothing. The loop then builds indices
		// 0 to 20 in order, so missions fill the front of allNews.
		var newsCount = createNews(0, true);
		for (var x = 0; x < newsCount; x++)
			createNews(x, false);
			
		// The int Random.Range excludes its upper bound, so 2 or 3 sales are appended after all
		// missions.
		var salesCount = Random.Range(2,4) ;
		for (var y=0; y <salesCount ; y++)
			createSales() ;
	}

	/// <summary>
	/// Rebuilds currentNews. It first takes the instances still running, then adds new entries from
	/// allNews that pass every filter, and spawns an instance for each.
	/// </summary>
	public void getTodaysNews(){
		// Cleared here so that only candidates accepted on this call can set it again.
		newNews = false ;
	
		currentNews.Clear() ;
		
		bool good = true; 
		foreach (Transform newsInstance in newsInstances.transform){
			dynamic newsComponent = newsInstance.GetComponent("newsInstance");
			// Missions (duration 0) stay on the board until completed. Timed entries stay while
			// startingDate + duration is after today. For example, a sale started on day 5 with
			// duration 1 stays on day 5 (6 > 5) and drops on day 6.
			if (newsComponent.duration == 0){
				if (!newsComponent.completed){
					currentNews.Add((object)newsComponent.getNewsArray());
				}
			} else if (newsComponent.duration > 0 && newsComponent.startingDate + newsComponent.duration > system.day){
				currentNews.Add((object)newsComponent.getNewsArray());
			}
		}
		
		
		for (var i=0 ; i < allNews.length; i++){
			dynamic entry = allNews[i];
			good = true; 
			foreach (dynamic s in currentNews){
				// Titles act as identity. A candidate whose title is already on the board, whether
				// from a running instance or from an entry accepted earlier in this loop, is not
				// spawned again.
				if (entry[0][1] == s[0][1]){
					good = false;
					break ;
				}
			}
			
			if (good){
				// Gates are unlocked up to index fieldWidth - 1. With fieldWidth 3, windyHill (2)
				// can appear, while tropicalBeach (3) and anything farther waits. A gate name that
				// gateNameToInt does not know maps to 0 and passes this check.
				if (gateNameToInt((string)entry[10][1]) > Mathf.CeilToInt((float)(system.fieldWidth-1))){
					Debug.Log("gotta wait:" + gateNameToInt((string)entry[10][1])+"-"+system.fieldWidth);
					good = false ; 
				}
			}
			
			if (good){
				// A cap of 0 means the mission may come back without limit. Otherwise it stops
				// once newsRecord counts that many completions. With cap 1 and one recorded
				// completion, 1 >= 1 and the mission is skipped.
				if (getNewsInfo((Array)allNews[i], "howManyTimes") != 0 && checkRecord((string)entry[0][1], "howManyTimes") >= entry[3][1]){
					good = false; 
				}
			}
		
			if (good){
				// Random.value lies between 0 and 1 inclusive, so the roll lies between 0 and 100.
				// Rarity 100 always passes, and rarity 60 passes only when the roll is at most 60,
				// about 60% of the time.
				if (entry[4][1] < Random.value*100)
					good = false ; 
			}
			
			if (good){
				// system.progress must lie within progressRange, both ends included. For the first
				// mission, progress 0.3 passes and 0.6 fails because it is above 0.5.
				if ((system.progress > entry[5][1].y) || (system.progress < entry[5][1].x)){
					good = false ;
				}
			}
			
			if (good){
				// Resets the shared entry before handing it out, because allNews entries are rebuilt
				// daily but the same object is passed to the instance.
				entry[15][1] = false ;
				entry[16][1] = system.day ;
				currentNews.Add (allNews[i]);
				
				// Each accepted entry gets its own clone under the newsInstances object. applyNews
				// receives the same entry Array that was added to currentNews.
				GameObject newsInstance = (GameObject)Instantiate(this.newsInstance, Vector3.zero, Quaternion.identity);
				newsInstance.transform.parent = GameObject.Find("newsInstances").transform;
				newsInstance.SendMessage("applyNews", allNews[i]) ;
				
				// Only missions raise newNews; a sale, with duration 1, never sets it.
				if (getNewsInfo((Array)allNews[i], "duration") == 0){
					newNews = true;
				}
			}
				
			// The check comes after adding, so the list stops at 6 entries. Later entries in allNews,
			// including the sales added last, then get no chance that day.
			if (currentNews.length > 5){
				return ; 
			}
		}
	}
	
	/// <summary>
	/// Linear search of an entry's [key, value] rows. It returns the value of the first row whose
	/// key matches, or null when no row has that key. The key spellings, including onComplition,
	/// must match the builders exactly.
	/// </summary>
	public dynamic getNewsInfo(Array ar, string ind){
		foreach (dynamic a in ar){
			if (a[0] == ind){
				return a[1] ;
			}
		}
		return null; 
	}
	
	/*
	n = 0 ; title
	n = 1 ; numtime
	n = 2 ; last day
	*/
	public int checkRecord(string newsName, string wht){ 
		var num=0 ; 
		var lastDay = 0 ; 
		
		// The loop does not stop at the first hit, so if a title had several rows, the last one
		// would win. A title never recorded leaves both values at 0.
		foreach (dynamic a in newsRecord ){
			if (a[0] == newsName){
				num = (int)a[1] ;
				lastDay = (int)a[2] ;
			}
		}
	
		// Any other wht string returns 0, the same value as an unrecorded title.
		switch (wht){
			case "howManyTimes":
				return num ;
			case "lastDay":
				return lastDay ; 
		}
		return 0 ;
	}
	
	/// <summary>
	/// Records one completion of title: it increments the count and stamps system.day on the
	/// matching row, or appends [title, 1, day] if there is none. Because it only appends when no
	/// row matches, the rows it creates stay one per title.
	/// </summary>
	public void record (string title) {
		var found = false ;
		foreach (dynamic a in newsRecord){
			if (a[0] == title){
				a[1] +=1 ;	
				a[2] = system.day; 
				found = true ; 
			}
		}
		
		if (!found){
			newsRecord.Add(new Array(title, 1, (object)system.day));
		}
	}
	
	/// <summary>
	/// Marks row 15 of every board entry with this title as completed, and calls record once for
	/// each match. A completed mission is then dropped from the board by the duration-0 check in
	/// getTodaysNews, and its recorded count feeds the howManyTimes cap.
	/// </summary>
	public void completeNews (string title) {
		foreach (dynamic a in currentNews){
			if (getNewsInfo((Array)a, "newsTitle") == title){
				a[15][1] = true ; 
				record (title) ;
			}		
		}
	}
	
	/// <summary>
	/// Stores sld as the entry's sold total for every board entry with this title. It replaces the
	/// previous value, so callers pass the running total, not an increment.
	/// </summary>
	public void updateSold (string title, int sld) {
		foreach (dynamic a in currentNews){
			if (getNewsInfo((Array)a, "newsTitle") == title){
				a[18][1] = sld;
			}		
		}
	}
	
	/// <summary>
	/// Gives each gate name its position from grassLand (0) to endOfPlanet (7). getTodaysNews
	/// compares this position with system.fieldWidth to decide whether the gate is open yet.
	/// </summary>
	public int gateNameToInt(string s){
		if (s == "grassLand"){
			return 0 ; 
		} else if (s=="sandField"){
			return 1 ; 
		} else if (s=="windyHill"){
			return 2 ; 
		} else if (s=="tropicalBeach"){
			return 3 ; 
		} else if (s=="urbanStreet"){
			return 4 ; 
		} else if (s=="snowMountain"){
			return 5 ; 
		}else if (s=="rustyValley"){
			return 6 ; 
		} else if (s=="endOfPlanet"){
			return 7 ; 
		}
	
		// An unknown name is logged and treated as grassLand, index 0.
		Debug.Log("sth wrong with: "+s) ;
		return 0 ; 
	}
	
	// For the first encounter with a gate, introduce why we want to offer the user water :
	
	public void getTutorialNews () {
		var title = "Please send Golden Water to Grass Land gate";
		var description = "All the workers from the Store caught the flu and we can't bring in new items to sell." 
					+ "If only we could get a few droplets of Golden Water; they are said to heal any illness..."
					+ "then we can run the Store as usual.";
		var type = "mission" ;
		// With a cap of 1, once completeNews has recorded this title, the howManyTimes filter
		// blocks it from being accepted again.
		var howManyTimes = 1;
		var rarity = 100 ;
		var progressRange = new Vector2(0, 1);
		var prizeType = ""; 
		var prizeItems = new Array() ; 
		// The prize list mixes both row shapes: an other row with name and count, and a money row
		// with only an amount.
		prizeItems.Add(new Array("other","moreItemsInStore", 1));
		prizeItems.Add(new Array("money",200));
		var prizeMoney = 0 ;
		var gateName = "grassLand";
		var itemToSell = "goldWater" ;
		var howManyItemsToSell = 3 ;
		var modifyPrice  = 100 ;
		var specialDeal = new Array();
		specialDeal.Add(new Array("", 1));
		var completed = false ; 
		var startingDate = 0;
		var onCompletion  = "Perfect, now the Store is up and running again!";
		
		var itemsSold = 0 ; 
		allNews.Add ( 
			new Array(
			new Array("newsTitle",			title),  // 0
			new Array("newsDescription",		description),  // 1
			new Array("newsType",				type),  // 2
			new Array("howManyTimes",			howManyTimes),  // 3
			new Array("rarity",				rarity),  // 4
			new Array("progressRange",		progressRange),  // 5
			new Array("duration",				0),  // 6
			new Array("prizeType",			prizeType),  // 7
			new Array("prizeItems",			prizeItems),  // 8
			new Array("prizeMoney",			prizeMoney),  // 9
			new Array("gateName",				gateName),  // 10
			new Array("itemToSell",			itemToSell),  // 11
			new Array("howManyItemsToSell",	howManyItemsToSell),  // 12
			new Array("modifyPrice",			modifyPrice),  // 13
			new Array("specialDeal",			specialDeal),  // 14
			new Array("completed",			completed),  // 15
			new Array("startingDate",			startingDate),  // 16
			new Array("onComplition",			onCompletion),  // 17
			new Array("itemsSold"				, itemsSold)  // 18
			)
		) ;
		
		// Looked up here as well, because getTodaysNews walks newsInstances and this method may
		// run without beginDay. system must already be set by Awake.
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		newsInstances = GameObject.Find("newsInstances");
		
		getTodaysNews() ;
	}
}
