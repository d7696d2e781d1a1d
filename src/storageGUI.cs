using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class storageGUI : MonoBehaviour //Shows the storage window with its item, machine and recipe tabs
{
	public bool[] tabBools; //which tab is open
	public Vector2[] tabVectors; //scroll position of each tab
	public int buttonHeight; //height of each button
	public Rect storageRect; //area of the storage window
	public Vector2 storageVec = Vector2.zero; //scroll position of the storage list
	
	public dynamic system; //link to the global script, though small its inexpensive and saves problems later
	public dynamic fieldGUI; //link to (this) global script, though small its inexpensive and saves problems later
	
	public Array storageArray = new Array();
	public Array itemArray = new Array();
	public Array machineArray = new Array();
	public Array recipeArray = new Array();

	public int storageHeight; //height of the window thats open
	
	public int currentTabId;
	
	public Texture tabOff;
	public Texture recipeTex;
	public Texture itemTex;
	public Texture machineTex;
	
	public Texture storageTitle;
	
	public bool buttonIsPushed; //is a button locked after being pushed

	public void Start()
	{
		buttonHeight = 60;
		tabBools = new bool[3];
		tabVectors = new Vector2[3];
		tabBools[0] = true;
		fieldGUI = GetComponent("fieldGUI");
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public void fixRect()
	{
		storageRect = new Rect(Screen.width - 190, 40, 180, Screen.height - 100);
	}
	
	public void storageWindow() //Draws the storage window
	{			
			// The backdrop's height follows storageHeight, so it grows together with the sliding
			// content.
			GUI.Box(new Rect(storageRect.x-6, storageRect.y-10, storageRect.width+12, storageHeight-18),"", GUI.skin.FindStyle("darkBox"));

			GUI.BeginGroup (new Rect (storageRect.x, storageRect.y, storageRect.width, storageHeight));
			// The inner group is shifted up by the part of the window not yet revealed. While
			// storageHeight grows from 0 to storageRect.height, the content slides down into view;
			// at full height the offset is 0.
			GUI.BeginGroup (new Rect (0,  -(storageRect.height-storageHeight), storageRect.width, storageRect.height));
			
				Rect rec = new Rect(0, 30, storageRect.width, storageRect.height-30);
				
				tab(0, rec, 0, itemTex);
				tab(1, rec, 45, machineTex);
				tab(2, rec, 90, recipeTex);
				
				// Only the box for currentTabId is drawn, and tabBox checks tabBools again, so
				// both must be kept in step the way tab does.
				tabBox(currentTabId, new Rect(4, 80, rec.width-8, rec.height-80));
				
				if(jumpButton(new Rect(storageRect.width-35, 35, 30, 30), (Texture)fieldGUI.closeButtonTex, ""))
					fieldGUI.showStorage = false;
			
			GUI.EndGroup ();
			GUI.EndGroup ();
			
			GUI.DrawTexture(new Rect(storageRect.x, 10, 180, 60), storageTitle);
	}
	
	public void tab(int id, object rec, int left, Texture tex)
	{
			GUI.BeginGroup ((Rect)rec);
			if(tabBools[id])
				GUI.Box(new Rect(left+10, 0, 40, 55),tex,GUI.skin.FindStyle("tabOn"));
			else if(GUI.Button(new Rect(left+10, 0, 40, 55),tex,GUI.skin.FindStyle("tabOff")))
			{
				for(var a = 0; a < tabBools.Length; a++)
					tabBools[a] = false;
				tabBools[id] = true;
				currentTabId = id;
				
				getArrays();
			}
			GUI.EndGroup();
	}
	
	public void tabBox(int id, Rect rec)
	{
			GUI.BeginGroup (rec);
			var recPar = new Rect(0, 0, rec.width, rec.height-3);
			
			if(tabBools[id])
			{
				GUI.Box(new Rect(0,0, rec.width-20, rec.height),"",GUI.skin.FindStyle("tabBox")); 

				int l = 0;
				if(id == 0) l = itemArray.length;
				else if(id == 1) l = machineArray.length;
				else if(id == 2) l = recipeArray.length;
				
				// The scroll height assumes every entry is shown. Entries with zero count or a
				// false flag are skipped, so the content can be taller than the drawn buttons.
				var recChild = new Rect(0, 0, recPar.width-20, buttonHeight*l);
						
				tabVectors[id] = GUI.BeginScrollView (recPar, tabVectors[id], recChild);
				
				var cnt = 0;
				int i;
				
				if(id == 0)
				{
					for(i = 0; i < itemArray.length; i++)
					{
						// Slot [2] is the stored count; objects with zero left stay in the list
						// but are not drawn.
						if(((dynamic)itemArray[i])[2] > 0)
						{
							itemButton(new Rect(2,buttonHeight*cnt+2,recChild.width-4,buttonHeight-2),(Array)itemArray[i]);
							cnt++;
						}
					}
				}
				
				if(id == 1)
				{
					for(i = 0; i < machineArray.length; i++)
					{
						if(((dynamic)machineArray[i])[2] > 0)
						{
							itemButton(new Rect(2,buttonHeight*cnt+2,recChild.width-4,buttonHeight-2),(Array)machineArray[i]);
							cnt++;
						}
					}
				}
				
				if(id == 2)
				{
					for(i = 0; i < recipeArray.length; i++)
					{
						// Slot [4] is the recipe flag that recipeData sets to false by default;
						// only recipes where it is true are listed.
						if(((dynamic)recipeArray[i])[4])
						{
							recipeButton(new Rect(2,buttonHeight*cnt+2,recChild.width-4,buttonHeight-2),(Array)recipeArray[i]);
							cnt++;
						}
					}
				}

				GUI.EndScrollView();
			}
			GUI.EndGroup();
	}
	
	public void itemButton(Rect rec, Array ar)
	{
		GUI.Box(new Rect(rec.x+2, rec.y+2, rec.width-4, rec.height-4),"", GUI.skin.FindStyle("thinRing"));
		
		
		if(GUI.Button(rec,"", GUI.skin.FindStyle("buttonCursor")))
		{
			// An object already being placed goes back into storage and its placed copy is
			// destroyed before the new one is taken out, so at most one object is held at a time.
			if(fieldGUI.placingItem || fieldGUI.placingMachine) //put it back if placing
			{
				system.addStorage(fieldGUI.objTakenArray[0], fieldGUI.objTakenArray[1], fieldGUI.objTakenNum);
				Destroy((Object)fieldGUI.objToPlace);
				fieldGUI.placingItem = false;
				fieldGUI.placingMachine = false;
			}
				
			fieldGUI.takeOut(ar[0], ar[1], ar[2]);
			
			// The first take-out after the "showStorageC04" flag opens the gates once; the
			// "pushPadIsOut" flag stops it from happening again.
			if(system.checkFlag("showStorageC04") && !system.checkFlag("pushPadIsOut"))
			{		
				system.flag.Add("pushPadIsOut");
				
				GameObject.Find("gates").BroadcastMessage("open");
			}
		}

		if(rec.Contains(Event.current.mousePosition))
		{
			fieldGUI.buttonTip = ar[5];
			// The tooltip counter is set to about 0.2 seconds' worth of frames, for example 12 at
			// 60 fps, so the tip fades shortly after the mouse leaves.
			fieldGUI.buttonTipCount = (int)(0.2f/Time.deltaTime);
		}
		
		GUI.BeginGroup(rec);
			GUI.DrawTexture(new Rect(4, 4, 45, 45), (Texture)ar[3]); //draw the icon
			GUI.Label(new Rect(50, 2, 100, 30), (dynamic)ar[4], GUI.skin.FindStyle("storageLabel"));
			GUI.Box(new Rect(70, 28, 60, 25), "" + ar[2], GUI.skin.FindStyle("storageBox"));
		GUI.EndGroup();
	}
	
	public void recipeButton(Rect rec, Array ar)
	{
		if(GUI.Button(rec,"", GUI.skin.FindStyle("buttonCursor")))
		{

		}

		if(rec.Contains(Event.current.mousePosition))
		{
			// Slot [6] is the description and [5] the icon that getArrays sets after the five
			// recipe fields.
			fieldGUI.buttonTip = ar[6];
			fieldGUI.buttonTipCount = (int)(0.2f/Time.deltaTime);
		}
	
		GUI.BeginGroup(rec);
		
		GUI.DrawTexture(new Rect(4, 4, 50, 50), recipeTex); //draw the icon
		GUI.DrawTexture(new Rect(13, 13, 33, 33), (Texture)ar[5]); //draw the icon
		GUI.Label(new Rect(50, 2, 100, 30), (dynamic)ar[3], GUI.skin.FindStyle("storageLabel"));
		
		GUI.EndGroup();
	}
	
	public bool jumpButton(Rect rec, Texture tex, string nam) //shows a button and waits for it to be pushed, then does an action, unlocks later
	{
		if(rec.Contains(Event.current.mousePosition))
		{
			// This reads the input axis directly instead of a GUI event, so the lock keeps one
			// click from firing again during the same or following OnGUI passes.
			if (Input.GetButtonDown ("Fire1"))
			{
				if(!buttonIsPushed)
				{
					buttonIsPushed = true; //lock the button until it is unlocked
					Invoke("unlockButton", 0.01f); // button can be pressed again shortly
					return true;
				}
				GUI.DrawTexture(new Rect(rec.x-4,rec.y-2,rec.width+8,rec.height+8),tex); //push it down if pressed
			}
			else	
				GUI.DrawTexture(new Rect(rec.x-4,rec.y-6,rec.width+8,rec.height+8),tex); //normal hovered
		}
		else
			GUI.DrawTexture(rec,tex); // normal texture
		
		return false;
	}
	
	public void unlockButton()
	{
		buttonIsPushed = false;
	}
	
	public void Update()
	{
		var b  = fieldGUI.showStorage;
	
		if(!b)
			return;
		
		// Opens the window at up to 2000 pixels per second, starting from the 0 that openStorage
		// sets.
		storageHeight = (int)Mathf.MoveTowards(storageHeight, storageRect.height, Time.deltaTime*2000);
	}

	public void getArrays()
	{
		// Cancelling first keeps a single pending refresh when a tab click triggers this again
		// early; the method schedules itself every second.
		CancelInvoke("getArrays");
		
		itemArray.Clear();
		machineArray.Clear();
		recipeArray.Clear();
		
		foreach(dynamic a in storageArray)
		{
			if(Equals(a[0], "item"))
			{
				itemArray.Add(a);
			}
			else if(Equals(a[0], "machine"))
			{
				machineArray.Add(a);
			}
		}
		
		foreach(dynamic b in system.recipes)
		{
			if(b[4])
			{
				recipeArray.Add(b);
			}
		}

		// These are set into slots [5] and [6] of the recipe arrays taken from system.recipes, so
		// every refresh rewrites the same two slots.
		foreach(dynamic c in recipeArray)
		{
			c[5] = system.getObject("recipe", c[0], "icon"); //icon
			c[6] = system.getObject("recipe", c[0], "description"); //recipe description
		}
		
		Invoke("getArrays", 1);
	}

	public void openStorage()
	{
		storageArray = (Array)system.storageArray;
		storageHeight = 0;
		getArrays();
	}

	public void window()
	{
		if(GUI.Button(new Rect(storageRect.width-47,7,39,16),"", GUI.skin.GetStyle("closeButton")))
			fieldGUI.showStorage = false;
			
		// When every entry fits, the scroll view uses a fixed zero position and a content size no
		// larger than the view, so nothing scrolls.
		if(storageRect.height-40 > storageArray.length*50+10)
		{
			GUI.BeginScrollView (new Rect (13,33,storageRect.width-17, storageRect.height-40), Vector2.zero, new Rect (0,0,storageRect.width-40, storageRect.height-40),false, true);
		}
		else
		{
			storageVec = GUI.BeginScrollView (new Rect (13,33,storageRect.width-17, storageRect.height-40), storageVec, new Rect (0,0,storageRect.width-40, storageArray.length*50+10),false, true);
		}
		
		var cnt = 0;
		
		for(var a = 0; a < storageArray.length; a++) //draw all the stored objects
		{
			if(storageArray[a][2] > 0)
			{	
				string lab = storageArray[a][4] + " \nx " + storageArray[a][2];
				string tip = storageArray[a][4] + "\n" + storageArray[a][5];
				
				var content = new GUIContent(lab, tip);
				
				if(GUI.Button(new Rect(0, cnt*50, storageRect.width-40, 45) ,content ,GUI.skin.GetStyle((string)storageArray[a][0])))
				{
				}
				else
				{
					GUI.DrawTexture(new Rect(storageRect.width-76 ,cnt*50+10 ,30 ,30),(Texture)storageArray[a][3]);
				}
				
				// GUI.tooltip holds the tip of whatever control is hovered at that point of the
				// pass, so the tip is copied inside the loop.
				if(GUI.tooltip.Length > 0)
				{
					fieldGUI.buttonTip = GUI.tooltip;
					fieldGUI.buttonTipCount = (int)(0.2f/Time.deltaTime);
				}
				
				cnt++;
			}
		}
		GUI.EndScrollView();
	}
}
