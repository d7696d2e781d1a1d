/*
 * Draws the pause screen: a dimmed backdrop, a column of menu buttons, and one of five panels
 * (status, load, item index, help, options). Each panel sits in a window that shares the rect
 * `itemIndexRect`. The panels read and write game state through late-bound property lookups on the
 * `system`, `fieldGUI`, `help` and `storeData` objects that `Start` gathers. `pauseWindow` and its
 * window callbacks use immediate-mode GUI calls, so they only work inside a GUI pass. `checkBox`
 * and `Update` share the `buttonIsPushed` countdown, which debounces option clicks.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class pauseGUI : MonoBehaviour {
	/// <summary>
	/// Scroll position of the item list; its y value picks which rows are drawn.
	/// </summary>
	public Vector2 itemIndexVector = Vector2.zero;
	/// <summary>
	/// Null means no item is chosen, which hides the item detail panel; any menu change resets it
	/// to null.
	/// </summary>
	public string itemIndexSelected;
	public GameObject itemIndexObject;
	public Vector2 helpVector = Vector2.zero;
	/// <summary>
	/// Index into the help entries; -1 means no topic is chosen and hides the help text box.
	/// </summary>
	public int helpSelected = -1;
	/// <summary>
	/// Zero-based page within the chosen help topic; it resets to 0 whenever a new topic is
	/// clicked.
	/// </summary>
	public int helpPage;
	public object system;
	public object fieldGUI;
	public Texture blackOut;
	/// <summary>
	/// Shared bounds for every panel window; child layouts are sized from its width and height
	/// rather than from the screen.
	/// </summary>
	public Rect itemIndexRect;
	public bool showItemIndex;
	public bool showHelp;
	public bool showLoad;
	public bool showOption;
	public object storeData;
	public object helps;
	public bool showStatus = true;
	/// <summary>
	/// Save slot chosen in the load panel (0–3); -1 hides the load button and its warning.
	/// </summary>
	public int selectedData = -1;
	/// <summary>
	/// Countdown that `checkBox` sets to 5 on an accepted click and `Update` lowers by one each
	/// paused frame; a checkbox only accepts another click once it is back to 0.
	/// </summary>
	public int buttonIsPushed;
	public Texture emptyBox;
	public Texture checkedBox;
	public virtual void Start(){
		// Both components are looked up by name on this same object, and `storeData` is read
		// through `fieldGUI`. The window methods dereference all four fields, so they must be set
		// here before any window is drawn.
		helps = GetComponent("help");
		fieldGUI = GetComponent("fieldGUI");
		storeData = UnityRuntimeServices.GetProperty(fieldGUI,"storeData");
		system = GameObject.Find("system").GetComponent("system");
	}

	
	public virtual void fixRect(){
		// Sets the panel area as fractions of the screen; for example a 1000×800 screen gives
		// x=300, y=40, width 650, height 560.
		itemIndexRect = new Rect(Screen.width*0.3f,Screen.height*0.05f,Screen.width*0.65f,Screen.height*0.7f);
	}
	public virtual void Update(){
		// The click countdown only moves while the game is paused, so it stays frozen during
		// normal play.
		if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(fieldGUI,"pause"))){
			return;
		}
		if (buttonIsPushed>0){
			--buttonIsPushed;
		}
	}
	public virtual void pauseWindow(){
		// Covers the whole screen with the `blackOut` texture before the buttons are drawn, so the
		// menu appears on top of it.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
		// Starting at row 2 puts the first button at y=60; each later button is 30 px lower, so
		// the six buttons span y=60 to 210.
		var row = 2;
		// Each menu button toggles its own panel and clears the other panel flags, so at most one
		// panel flag stays on after a click.
		if (GUI.Button(new Rect(20,row*30,200,30),"Status")){
			showStatus = !showStatus;
			showItemIndex = false;
			itemIndexSelected = null;
			showHelp = false;
			showLoad = false;
			showOption = false;
		}
		++row;
		if (GUI.Button(new Rect(20,row*30,200,30),"Load Saved Data")){
			showLoad = !showLoad;
			showStatus = false;
			showItemIndex = false;
			itemIndexSelected = null;
			showHelp = false;
			showOption = false;
			selectedData = -1;
		}
		++row;
		if (GUI.Button(new Rect(20,row*30,200,30),"Item Index")){
			showItemIndex = !showItemIndex;
			itemIndexSelected = null;
			showHelp = false;
			showOption = false;
			showStatus = false;
			showLoad = false;
		}
		++row;
		if (GUI.Button(new Rect(20,row*30,200,30),"Help")){
			showHelp = !showHelp;
			helpSelected = -1;
			showItemIndex = false;
			showStatus = false;
			showLoad = false;
			showOption = false;
		}
		++row;
		if (GUI.Button(new Rect(20,row*30,200,30),"Option")){
			showHelp = false;
			helpSelected = -1;
			showItemIndex = false;
			showStatus = false;
			showLoad = false;
			showOption = !showOption;
		}
		++row;
		// The second fire button closes the pause as well as the on-screen button. Resetting the
		// time scale to 1 resumes time, and the status panel is set up as the default for the next
		// pause.
		if (GUI.Button(new Rect(20,row*30,200,30),"Return To Game") || Input.GetButtonDown("Fire2")){
			RuntimeServices.SetProperty(fieldGUI,"pause",false);
			Time.timeScale = 1;
			showStatus = true;
			showItemIndex = false;
			itemIndexSelected = null;
			showHelp = false;
			showLoad = false;
			showOption = false;
		}
		// Every panel reuses window id 1 and the same rect; the flags decide which callback fills
		// it.
		if (showItemIndex){
			GUI.Window(1,itemIndexRect,itemIndexWindow,"Item Index");
		}
		if (showHelp){
			GUI.Window(1,itemIndexRect,helpWindow,"Help");
		}
		if (showLoad){
			GUI.Window(1,itemIndexRect,loadWindow,"Load Saved Data");
		}
		if (showStatus){
			GUI.Window(1,itemIndexRect,statusWindow,"Wealth Status");
		}
		if (showOption){
			GUI.Window(1,itemIndexRect,optionWindow,"Option");
		}
		// Progress is treated as a fraction, so 0.456 is shown as "Wealth: 46%".
		GUI.Label(new Rect(20,Screen.height-60,200,30),"Wealth: " + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",UnityRuntimeServices.GetProperty(system,"progress"),100))) + "%");
	}
	
	public virtual void itemIndexWindow(int id){
		// The content height is 30 px per item, so the scroll range covers every item even though
		// only a few rows are built.
		itemIndexVector = GUI.BeginScrollView(new Rect(20,60,itemIndexRect.width-40,itemIndexRect.height-200),itemIndexVector,new Rect(0,0,itemIndexRect.width-70,RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(system,"items"),"length"),30))));
		// Only rows near the scroll offset are drawn, and at most 8 per pass. For example a scroll
		// y of 95 gives firstRow 3, which draws rows 3 to 10 at y = 30*row in content space so
		// they line up with the scrolled view.
		var firstRow = Mathf.FloorToInt(itemIndexVector.y/30);
		var row = firstRow;
		while ( RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",row,UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(system,"items"),"length"))) && row<firstRow+8 ){
			GUI.Label(new Rect(0,30*row,30,30),row + " ",GUI.skin.FindStyle("windowLabel"));
			// Items not marked in `itemsFound` show a plain "???" box instead of a clickable name.
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(system,"itemsFound",new object[]{row}))){
				if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI),"Button",new object[]{new Rect(30,30*row,itemIndexRect.width-90,30),UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(system,"items",new object[]{row}),"GetComponent",new object[]{"item"}),"niceName")}))){
					// Clicking an item stores both its `gameName` and its object. The object is
					// what the detail panel below reads from.
					object gameName = UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(system,"items",new object[]{row}),"GetComponent",new object[]{"item"}),"gameName");
					if (!(gameName is string)){
						gameName = RuntimeServices.Coerce(gameName,typeof(string));
					}
					itemIndexSelected = (string)gameName;
					object itemObject = RuntimeServices.GetSlice(system,"items",new object[]{row});
					if (!(itemObject is GameObject)){
						itemObject = RuntimeServices.Coerce(itemObject,typeof(GameObject));
					}
					itemIndexObject = (GameObject)itemObject;
				}
			}
			else {
				GUI.Box(new Rect(30,30*row,itemIndexRect.width-90,30),"???");
			}
			++row;
		}
		GUI.EndScrollView();
		// The detail panel joins the name, description and average price into one box and draws
		// the 128 px icon in the bottom-right corner of the window.
		if (itemIndexSelected!=null){
			object description = RuntimeServices.InvokeBinaryOperator("op_Addition",UnityRuntimeServices.GetProperty(itemIndexObject.GetComponent("item"),"niceName"),"\n");
			description = RuntimeServices.InvokeBinaryOperator("op_Addition",description,UnityRuntimeServices.GetProperty(itemIndexObject.GetComponent("item"),"description"));
			description = RuntimeServices.InvokeBinaryOperator("op_Addition",description,"\nAverage Price: $");
			description = RuntimeServices.InvokeBinaryOperator("op_Addition",description,UnityRuntimeServices.GetProperty(itemIndexObject.GetComponent("item"),"price"));
			UnityRuntimeServices.Invoke(typeof(GUI),"Box",new object[]{new Rect(20,itemIndexRect.height-120,itemIndexRect.width-140,100),description},typeof(MonoBehaviour));
			var iconRect = new Rect(itemIndexRect.width-135,itemIndexRect.height-135,128,128);
			object icon;
			icon = UnityRuntimeServices.GetProperty(itemIndexObject.GetComponent("item"),"icon");
			if (!(icon is Texture)){
				icon = RuntimeServices.Coerce(icon,typeof(Texture));
			}
			GUI.DrawTexture(iconRect,(Texture)icon);
		}
	}
	public virtual void helpWindow(int id){
		// Each help entry is used as a pair: element 0 is the title and element 1 is its list of
		// pages. Each page is itself a pair of picture (element 0, may be null) and text (element
		// 1).
		helpVector = GUI.BeginScrollView(new Rect(20,60,itemIndexRect.width-40,itemIndexRect.height-200),helpVector,new Rect(0,0,itemIndexRect.width-90,RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(helps,"helps"),"length"),30))));
		var firstRow = Mathf.FloorToInt(helpVector.y/30);
		// Clamps the first visible row so a negative scroll offset cannot produce a negative
		// index.
		if (firstRow<0){
			firstRow = 0;
		}
		var row = firstRow;
		while ( RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",row,UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(helps,"helps"),"length"))) && row<firstRow+8 ){
			object title;
			// Reads element 0 of the entry, its title, to use as the button label.
			title = RuntimeServices.GetSlice(RuntimeServices.GetSlice(helps,"helps",new object[]{row}),"",new object[]{0});
			if (!(title is string)){
				title = RuntimeServices.Coerce(title,typeof(string));
			}
			var st = (string)title;
			if (GUI.Button(new Rect(5,30*row,itemIndexRect.width-80,30),st)){
				helpSelected = row;
				helpPage = 0;
			}
			++row;
		}
		GUI.EndScrollView();
		if (helpSelected>=0){
			object selectedHelp = RuntimeServices.GetSlice(helps,"helps",new object[]{helpSelected});
			object pages = RuntimeServices.GetSlice(selectedHelp,"",new object[]{1});
			object page = RuntimeServices.GetSlice(pages,"",new object[]{helpPage});
			// The box text is the topic title, a colon and a line break, followed by the current
			// page's text.
			object helpText = RuntimeServices.InvokeBinaryOperator("op_Addition",RuntimeServices.InvokeBinaryOperator("op_Addition",RuntimeServices.GetSlice(selectedHelp,"",new object[]{0}),":\n"),RuntimeServices.GetSlice(page,"",new object[]{1}));
			UnityRuntimeServices.Invoke(typeof(GUI),"Box",new object[]{new Rect(20,itemIndexRect.height-120,itemIndexRect.width-40,100),helpText},typeof(MonoBehaviour));
			// The picture is only drawn when the page has one. It is centred horizontally,
			// 200×100, above the text box.
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(page,"",new object[]{0}),null)){
				object picture;
				picture = RuntimeServices.GetSlice(page,"",new object[]{0});
				if (!(picture is Texture)){
					picture = RuntimeServices.Coerce(picture,typeof(Texture));
				}
				GUI.DrawTexture(new Rect(itemIndexRect.width*0.5f-100,itemIndexRect.height-200,200,100),(Texture)picture);
			}
			// NEXT appears while pages remain and BACK appears from page 1 on. With 3 pages, page
			// 0 shows only NEXT, page 1 shows both and page 2 shows only BACK.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",helpPage,RuntimeServices.InvokeBinaryOperator("op_Subtraction",UnityRuntimeServices.GetProperty(pages,"length"),1))) && GUI.Button(new Rect(itemIndexRect.width-100,itemIndexRect.height-40,80,30),"NEXT")){
				++helpPage;
			}
			if (helpPage>=1 && GUI.Button(new Rect(itemIndexRect.width-200,itemIndexRect.height-40,80,30),"BACK")){
				--helpPage;
			}
		}
	}
	
	public virtual void statusWindow(int id){
		// Lays out four columns, each 22% of the window width, placed at 0%, 25%, 50% and 75% plus
		// a 20 px margin.
		var groupWidth = (int)(itemIndexRect.width*0.22f);
		var groupHeight = (int)(itemIndexRect.height-100);
		GUI.BeginGroup(new Rect(20,35,groupWidth,groupHeight));
		GUI.Label(new Rect(0,0,groupWidth-10,30),"House",GUI.skin.FindStyle("windowLabel"));
		var houseLevel = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(system,"houseLevelP"));
		// The bar height is the fraction times the track height (groupHeight−60), clamped to
		// 30..groupHeight. With groupHeight 460, a value of 0.5 gives 200 px, while 0.05 gives 20,
		// which is raised to 30 so the percent label stays readable.
		var barHeight = (int)(houseLevel*(groupHeight-60));
		barHeight = Mathf.Clamp(barHeight,30,groupHeight);
		var barWidth = groupWidth-20;
		GUI.Box(new Rect(0,60,barWidth,groupHeight-60),"",GUI.skin.FindStyle("statusBarBack"));
		// The bar is anchored to the bottom of the group (y = groupHeight − barHeight), so it
		// fills upward over the track box drawn at y=60.
		GUI.Box(new Rect(0,groupHeight-barHeight,barWidth,barHeight),"" + Mathf.Round(houseLevel*100) + " %",GUI.skin.FindStyle("statusBar"));
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(itemIndexRect.width*0.25f+20,35,groupWidth,groupHeight));
		GUI.Label(new Rect(0,0,groupWidth-10,30),"Field",GUI.skin.FindStyle("windowLabel"));
		object field = UnityRuntimeServices.GetProperty(system,"fieldP");
		// The other three columns use the same bar math, but the value stays late-bound until it
		// is multiplied and unboxed.
		barHeight = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply",field,groupHeight-60));
		barHeight = Mathf.Clamp(barHeight,30,groupHeight);
		GUI.Box(new Rect(0,60,barWidth,groupHeight-60),"",GUI.skin.FindStyle("statusBarBack"));
		GUI.Box(new Rect(0,groupHeight-barHeight,barWidth,barHeight),"" + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",field,100))) + " %",GUI.skin.FindStyle("statusBar"));
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(itemIndexRect.width*0.5f+20,35,groupWidth,groupHeight));
		GUI.Label(new Rect(0,0,groupWidth-10,30),"Item Index",GUI.skin.FindStyle("windowLabel"));
		object itemIndex = UnityRuntimeServices.GetProperty(system,"itemP");
		barHeight = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply",itemIndex,groupHeight-60));
		barHeight = Mathf.Clamp(barHeight,30,groupHeight);
		GUI.Box(new Rect(0,60,barWidth,groupHeight-60),"",GUI.skin.FindStyle("statusBarBack"));
		GUI.Box(new Rect(0,groupHeight-barHeight,barWidth,barHeight),"" + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",itemIndex,100))) + " %",GUI.skin.FindStyle("statusBar"));
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(itemIndexRect.width*0.75f+20,35,groupWidth,groupHeight));
		GUI.Label(new Rect(0,0,groupWidth-10,30),"Missions Done",GUI.skin.FindStyle("windowLabel"));
		object missions = UnityRuntimeServices.GetProperty(system,"newsP");
		barHeight = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply",missions,groupHeight-60));
		barHeight = Mathf.Clamp(barHeight,30,groupHeight);
		GUI.Box(new Rect(0,60,barWidth,groupHeight-60),"",GUI.skin.FindStyle("statusBarBack"));
		GUI.Box(new Rect(0,groupHeight-barHeight,barWidth,barHeight),"" + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",missions,100))) + " %",GUI.skin.FindStyle("statusBar"));
		GUI.EndGroup();
		GUI.Label(new Rect(itemIndexRect.width*0.5f-170,(groupHeight+45),200,30),"Wealth in total= " + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",UnityRuntimeServices.GetProperty(system,"progress"),100))) + " %",GUI.skin.FindStyle("windowLabel"));
		// The next threshold is taken from index `currentUnlock`+1. Once that index would run past
		// the `unlockPercentage` list, the completion message is shown instead.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",RuntimeServices.InvokeBinaryOperator("op_Addition",UnityRuntimeServices.GetProperty(storeData,"currentUnlock"),1),UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(storeData,"unlockPercentage"),"length")))){
			object nextUnlock = RuntimeServices.GetSlice(storeData,"unlockPercentage",new object[]{RuntimeServices.InvokeBinaryOperator("op_Addition",UnityRuntimeServices.GetProperty(storeData,"currentUnlock"),1)});
			GUI.Label(new Rect(itemIndexRect.width*0.5f+20,(groupHeight+45),200,30),"Next Item Unlock: " + Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply",nextUnlock,100))) + " %",GUI.skin.FindStyle("windowLabel"));
		}
		else {
			GUI.Label(new Rect(itemIndexRect.width*0.5f+20,(groupHeight+45),200,30),"Item Unlock Completed!",GUI.skin.FindStyle("windowLabel"));
		}
	}
	
	public virtual void loadWindow(int id){
		GUI.BeginGroup(new Rect(10,100,itemIndexRect.width-20,itemIndexRect.height-50));
		// Four fixed save slots are laid out 40 px apart. Slots whose name is "EMPTY" get no
		// button, which leaves a gap at their position.
		var slot = 0;
		while ( slot<4 ){
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(system,"saveDataName",new object[]{slot}),"EMPTY")){
				// Slot 3 is labelled as the auto save; slots 0–2 are numbered from 1 for display.
				if (slot==3){
					if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI),"Button",new object[]{new Rect(0,slot*40,itemIndexRect.width-40,35),RuntimeServices.InvokeBinaryOperator("op_Addition","Auto Save :",RuntimeServices.GetSlice(system,"saveDataName",new object[]{slot}))}))){
						selectedData = slot;
					}
				}
				else {
					if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI),"Button",new object[]{new Rect(0,slot*40,itemIndexRect.width-40,35),RuntimeServices.InvokeBinaryOperator("op_Addition","Data " + (slot+1) + ": ",RuntimeServices.GetSlice(system,"saveDataName",new object[]{slot}))}))){
						selectedData = slot;
					}
				}
			}
			++slot;
		}
		GUI.EndGroup();
		if (selectedData!=-1){
			GUI.Label(new Rect(itemIndexRect.width-320,itemIndexRect.height-100,300,30),"Unsaved progress will be lost",GUI.skin.FindStyle("windowLabel"));
		}
		// The button label shows the slot number plus 1, so the auto-save slot appears as "Load
		// Data 4". The chosen slot is written to `currentSave` before `load` is called.
		if (selectedData!=-1 && GUI.Button(new Rect(itemIndexRect.width-320,itemIndexRect.height-50,300,30),"Load Data " + (selectedData+1))){
			RuntimeServices.SetProperty(system,"currentSave",selectedData);
			UnityRuntimeServices.Invoke(system,"load",new object[0],typeof(MonoBehaviour));
		}
	}
	
	public virtual void optionWindow(int id){
		GUI.BeginGroup(new Rect(10,10,itemIndexRect.width-20,itemIndexRect.height-50));
		// Each row holds one setting whose two checkboxes act like radio buttons: a click only
		// takes effect for the option that is not already current.
		var row = 1;
		GUI.Label(new Rect(0,35*row,200,30),"Camera Mode:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,150,30),"Push",UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI,"cameraController"),"navigationMode"),0)){
			object cameraController = UnityRuntimeServices.GetProperty(fieldGUI,"cameraController");
			RuntimeServices.SetProperty(cameraController,"navigationMode",0);
			// Writes the changed `cameraController` value back into `fieldGUI`, so the mode change
			// also sticks when that member holds a value type.
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(fieldGUI,"cameraController",cameraController)});
		}
		if (checkBox(new Rect(360,35*row,150,30),"Drag",UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI,"cameraController"),"navigationMode"),1)){
			object cameraController = UnityRuntimeServices.GetProperty(fieldGUI,"cameraController");
			RuntimeServices.SetProperty(cameraController,"navigationMode",1);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(fieldGUI,"cameraController",cameraController)});
		}
		++row;
		GUI.Label(new Rect(0,35*row,200,30),"Mouseover Note:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,150,30),"Show",UnityRuntimeServices.GetProperty(fieldGUI,"showHelpMessage"),true)){
			RuntimeServices.SetProperty(fieldGUI,"showHelpMessage",true);
		}
		if (checkBox(new Rect(360,35*row,150,30),"Hide",UnityRuntimeServices.GetProperty(fieldGUI,"showHelpMessage"),false)){
			RuntimeServices.SetProperty(fieldGUI,"showHelpMessage",false);
		}
		++row;
		GUI.Label(new Rect(0,35*row,200,30),"Sound:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,150,30),"ON",UnityRuntimeServices.GetProperty(system,"mute"),false)){
			RuntimeServices.SetProperty(system,"mute",false);
		}
		if (checkBox(new Rect(360,35*row,150,30),"Mute",UnityRuntimeServices.GetProperty(system,"mute"),true)){
			RuntimeServices.SetProperty(system,"mute",true);
		}
		++row;
		GUI.Label(new Rect(0,35*row,200,30),"Screen Mode:",GUI.skin.FindStyle("windowLabel"));
		// The window/full choice is compared against the live `Screen.fullScreen`, and
		// `system.toggleScreen` is asked to make the switch.
		if (checkBox(new Rect(205,35*row,150,30),"Window",Screen.fullScreen,false)){
			UnityRuntimeServices.Invoke(system,"toggleScreen",new object[]{false},typeof(MonoBehaviour));
		}
		if (checkBox(new Rect(360,35*row,150,30),"Full",Screen.fullScreen,true)){
			UnityRuntimeServices.Invoke(system,"toggleScreen",new object[]{true},typeof(MonoBehaviour));
		}
		++row;
		// This option and the placement option stack their two choices vertically, 35 px apart, so
		// `row` is advanced twice after each of them.
		GUI.Label(new Rect(0,35*row,200,30),"Apply change made to a machine when:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,200,30),"'Apply' is pressed",UnityRuntimeServices.GetProperty(fieldGUI,"applyOnClose"),false)){
			RuntimeServices.SetProperty(fieldGUI,"applyOnClose",false);
		}
		if (checkBox(new Rect(205,(35*row+35),200,30),"window is closed",UnityRuntimeServices.GetProperty(fieldGUI,"applyOnClose"),true)){
			RuntimeServices.SetProperty(fieldGUI,"applyOnClose",true);
		}
		++row;
		++row;
		GUI.Label(new Rect(0,35*row,200,30),"Machines are placed:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,200,30),"One by one",UnityRuntimeServices.GetProperty(fieldGUI,"placeMode"),0)){
			RuntimeServices.SetProperty(fieldGUI,"placeMode",0);
		}
		if (checkBox(new Rect(205,(35*row+35),200,30),"As many as I have",UnityRuntimeServices.GetProperty(fieldGUI,"placeMode"),1)){
			RuntimeServices.SetProperty(fieldGUI,"placeMode",1);
		}
		++row;
		++row;
		GUI.Label(new Rect(0,35*row,200,30),"Cursor:",GUI.skin.FindStyle("windowLabel"));
		if (checkBox(new Rect(205,35*row,150,30),"Default",Screen.showCursor,true)){
			Screen.showCursor = true;
		}
		if (checkBox(new Rect(360,35*row,150,30),"Special",Screen.showCursor,false)){
			Screen.showCursor = false;
		}
		GUI.EndGroup();
	}
	
	public virtual void applyOption(){
	}

	/// <summary>
	/// Returns true only on a fresh fire-button press inside `rec` when `current` differs from
	/// `want` and the countdown is 0; it then restarts the countdown at 5. A press made while the
	/// countdown is still running draws the icon as pressed and returns false. Because the press
	/// state lasts for the whole frame while the GUI may run several passes, the countdown lets one
	/// press change the setting only once.
	/// </summary>
	public virtual bool checkBox(Rect rec,string st,object current,object want){
		Texture tex = null;
		if (RuntimeServices.EqualityOperator(current,want)){
			tex = checkedBox;
		}
		else {
			tex = emptyBox;
		}
		// The label box starts one rect-height to the right, leaving a square for the tick icon.
		// For rec (205,35,150,30), the label spans x=235 to 355 and the icon is 30×30 at (205,35).
		GUI.Box(new Rect(rec.x+rec.height,rec.y,rec.width-rec.height,rec.height),st);
		if (rec.Contains(Event.current.mousePosition)){
			if (Input.GetButtonDown("Fire1") && !RuntimeServices.EqualityOperator(current,want)){
				if (buttonIsPushed==0){
					buttonIsPushed = 5;
					return true;
				}
				// Pressed look: the icon is enlarged by 8 px and shifted 4 px left and 2 px up.
				GUI.DrawTexture(new Rect(rec.x-4,rec.y-2,rec.height+8,rec.height+8),tex);
			}
			else {
				// Hover look: the same enlarged icon is lifted 6 px, so with the rec above it is
				// 38×38 at (201,29).
				GUI.DrawTexture(new Rect(rec.x-4,rec.y-6,rec.height+8,rec.height+8),tex);
			}
		}
		else {
			GUI.DrawTexture(new Rect(rec.x,rec.y,rec.height,rec.height),tex);
		}
		return false;
	}
	public virtual void Main(){
	}
}
