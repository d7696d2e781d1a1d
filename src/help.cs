/*
 * Builds a list of help topics, each a title with lines of text, when a "system" object exists in
 * the scene; otherwise the object removes itself in Awake. Start calls getAllHelp, which first
 * calls createHelp in counting mode to learn how many topics exist. It then calls createHelp once
 * per index to append that topic to helps. Inside createHelp, every topic is a block guarded by a
 * running counter, so a topic's index is its position in the method.
 */
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class help : MonoBehaviour
{
	/// <summary>
	/// Each entry is an Array of [title, contents], where contents is an Array of two-element
	/// Arrays whose second slot is a text line.
	/// </summary>
	public Array helps=new Array();
	public Texture[] helpTex;

	public dynamic system;
	public dynamic fieldGUI;

	
	public void Start ()
	{
		getAllHelp();
	}

	public void Awake()
	{
		// Find is called twice; the first call only tests whether the object exists.
		if(GameObject.Find("system"))
		{
			system=GameObject.Find("system").GetComponent("system");
			// fieldGUI is taken from this same GameObject, not from the "system" object.
			fieldGUI=GetComponent("fieldGUI");
		}
		else Destroy(gameObject);
	}

	public void getAllHelp()
	{
		int maxHelpNum;
		// In counting mode no block matches, so the call returns only the final counter value,
		// which is 11 here.
		maxHelpNum=createHelp(0,true);
		// Indices run from 0 up to the count minus one, so each block is built exactly once, in
		// order.
		for(var i=0;i<maxHelpNum;i++)	createHelp(i,false);
	}

	public int createHelp(int num,bool checkNum)
	{
		var _name="";
		var contents=new Array();
		
		// Each block compares num to this counter, which is then incremented; a new topic needs
		// its own block followed by now++, or the indices of later topics shift.
		var now=0;//make sure the nums are arranged in the right order
		////////////
		if(num==now&&!checkNum)
		{
			_name="Shortcut Keys";
			// The first slot of each line pair is null for every shown entry.
			contents.Add(new Array(null,"A: open News  S: open Store\nD: open Storage  Esc: Menu"));
			contents.Add(new Array(null,"C: Zoom  R+Click: Remove Machines\nH: Hide hovering messages  V:mute Sound"));
		}
		now++;			
		if(num==now&&!checkNum)
		{
			_name="Why was the house gone?";
			contents.Add(new Array(null,"The house was crushed by a huge meteorite..."));
			contents.Add(new Array(null,"I was wondering why the house was so cheap,"));
			contents.Add(new Array(null,"but I guess I know why now..."));
		}
		now++;		
		if(num==now&&!checkNum)
		{
			_name="How do I get a better house?";
			contents.Add(new Array(null,"Have you tried talking to the piggy bank?"));
			contents.Add(new Array(null,"He is always next to the house."));
			contents.Add(new Array(null,"You should talk to him for advice!"));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="What is a Push Pad?";
			contents.Add(new Array(null,"A Push Pad is one of the machines you can place on the field."));
			contents.Add(new Array(null,"It pushes any item that sits on it."));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="What is a Maker?";
			contents.Add(new Array(null,"A Maker is a machine that uses nuclear fusion to combine multiple items to create a new item."));
			contents.Add(new Array(null,"To create an item, you first need a recipe for it."));
			contents.Add(new Array(null,"You can buy recipes from the Store."));
			contents.Add(new Array(null,"After buying the recipe, you can right click on the Maker to choose which recipe to use."));
			contents.Add(new Array(null,"Then the Maker will start producing new items when they are given the required ingredients."));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="Is the Maker really a machine?";
			contents.Add(new Array(null,"It is difficult to argue whether a machine is alive or not."));
			contents.Add(new Array(null,"Especially Makers which have organic parts and an artificial brain."));
			contents.Add(new Array(null,"So that it can auto-repair itself when it gets damaged."));
			contents.Add(new Array(null,"However it can break if you give it too many unecessary items. So be careful!"));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="What should I do with meteorites?";
			contents.Add(new Array(null,"Meteorites are dangerous."));
			contents.Add(new Array(null,"They will destroy the machines it lands on."));
			contents.Add(new Array(null,"You can predict their arrival by looking out for a big round shadow appearing somewhere in the farm."));
			contents.Add(new Array(null,"Once they have landed, you can remove them by buying 'Remove Meteorites' in the store."));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="How do I expand the field?";
			contents.Add(new Array(null,"Sometimes, you will find 'Buy Land' in the store."));
			contents.Add(new Array(null,"This is when the owner of the field is trying to sell the land."));
			contents.Add(new Array(null,"That's your chance to expand the field."));
			contents.Add(new Array(null,"So don't forget to check the store often!"));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="What are those gates?";
			contents.Add(new Array(null,"Gates are where you can sell items to different places in the world."));
			contents.Add(new Array(null,"They will buy any items you send, but they are also the ones to decide the price."));
			contents.Add(new Array(null,"Gates have preferences and each gate gives different prices to a single item."));
			contents.Add(new Array(null,"So, find the best gate for the items you want to sell!"));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="How do I reduce the electricity fee?";
			contents.Add(new Array(null,"Electricity fee is charged every time you place a machine and when machines work."));
			contents.Add(new Array(null,"Also, each machine has a different cost."));
			contents.Add(new Array(null,"So try to use the cheapest and the fewest number of machines."));
		}
		now++;
		if(num==now&&!checkNum)
		{
			_name="There are worms in the farm!";
			contents.Add(new Array(null,"The worms are hungry."));
			contents.Add(new Array(null,"They will eat anything that thhey touch."));
			contents.Add(new Array(null,"However, there seems to be something that even the worms don't like to eat..."));
		}
		now++;

		//////////////
		if(checkNum) return now;
		else
		{
			// An index that matches no block still appends an entry, with an empty title and no
			// lines.
			helps.push(new Array(_name,contents));
			return 0;
		}
	}
}
