/*
 * Draws the bottom HUD strip: a middle arc with an electricity needle, a clock icon, the time and
 * the money, a right bar of speed, news, store, inventory and menu buttons, and a left bar of
 * area-jump buttons. Awake caches scene and sibling components, looked up by name, as dynamic
 * references. Update computes the clock, needle and attention values and handles keyboard
 * shortcuts. bottomBar must run inside a GUI pass and draws with those values and the rectangles
 * fixRect builds. jumpButton sets hoverMessage and hoverRect, which bottomBar reads last to show a
 * tooltip, and the open methods toggle fieldGUI's window flags.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GUIPanel : MonoBehaviour
{
	public Texture	middleArcTex;
	public Texture	barTex;
	public dynamic system;
	public dynamic recipeData;
	public dynamic news;
	public dynamic	cameraController;
	public dynamic storeWindow;
	public dynamic newsWindow;
	public dynamic storageWindow;
	public dynamic pauseWindow;
	public dynamic fieldGUI;
	
	public Rect leftRect;
	public Rect rightRect;
	public Rect middleRect;
	public Rect bottomButtonsRect;

	public Texture sunTex;
	public Texture moonTex;
	public Texture timeTex;
	
	public Transform clockPivot;
	
	public Vector2 electricityPivot;		
	public float electricityAngle;
	public Texture electricityTex;
	
	public float sunRadius;
	public Vector3 sunPos;
	
	public Texture newsTex;
	public Texture storeTex;
	public Texture storageTex;
	public Texture pauseTex;
	
	public dynamic sun;

	public Texture sunnyTex;
	public Texture rainyTex;
	public Texture thunderTex;
	public Texture weatherTex;

	/// <summary>
	/// Entries are arrays whose element 0 is a name, which getButton matches; the list is emptied
	/// every Update.
	/// </summary>
	public Array buttonStatus = new Array();

	/// <summary>
	/// Lock set by jumpButton on a click and released by unlockButton.
	/// </summary>
	public bool buttonIsPushed;
	
	public Texture[] fieldIcons;
	
	virtual public void Awake()
	{
		system = GameObject.Find("system").GetComponent("system");
		cameraController = Camera.main.gameObject.GetComponent("cameraController");
		storeWindow = GetComponent("storeGUI");
		newsWindow = GetComponent("fullNews");
		storageWindow = GetComponent("storageGUI");
		pauseWindow = GetComponent("pauseGUI");
		fieldGUI = GetComponent("fieldGUI");
		news = system.news;
		sun = fieldGUI.sun.GetComponent("sunLight");
		hoverMessage = null;
	}
	
	virtual public void fixRect()
	{
		// The side bars are 50 high and leave a 200-wide gap in the middle, which middleRect fills
		// at twice their height.
		leftRect = new Rect(0,Screen.height-50,Screen.width*0.5f-100,50);
		rightRect = new Rect(Screen.width*0.5f+100,Screen.height-50,Screen.width*0.5f-100,50);
		middleRect = new Rect(Screen.width*0.5f-100,Screen.height-100,200,100);
		electricityPivot = new Vector2(Screen.width*0.5f,Screen.height-20);
		
	}

	virtual public void beginDay()
	{
		if(sun.rainy)weatherTex = rainyTex;
		else if(sun.thundery)weatherTex = thunderTex;
		else weatherTex = sunnyTex;
	}

	virtual public void Update()
	{	
		// Maps time 6 to -55 degrees and time oneday to +55; for example, with oneday 24 and time
		// 15: 9/18*110-55 = 0, upright.
		var clockPosZ = (sun.time-6)/(sun.oneday-6)*110 - 55;
		var clockRotation = clockPivot.rotation;
		var eulerAngles = clockRotation.eulerAngles;
		eulerAngles.z = clockPosZ;
		clockRotation.eulerAngles = eulerAngles;
		clockPivot.rotation = clockRotation;
		
		var ray = new Ray(clockPivot.position , clockPivot.up);
		// sunPos lies sunRadius along the rotated pivot's up axis, so the icon follows an arc as
		// the pivot turns.
		sunPos = ray.GetPoint(sunRadius);
		
		// The moon icon appears from one hour before daytime.
		if(sun.time < sun.daytime-1)timeTex = sunTex;
		else timeTex = moonTex;
		
		// A lightBulb value of 0 gives -60 degrees and electricityMax gives +60; half of the
		// maximum gives 0.
		electricityAngle = fieldGUI.lightBulb / system.electricityMax * 120 - 60;
		
		buttonStatus.Clear ();

		// The keys a, s, d and f mirror the four buttons and work only while the matching button
		// is shown.
		if(fieldGUI.showNewsButton && Input.GetKeyDown ("a"))openNews();
		if(fieldGUI.showStoreButton && Input.GetKeyDown ("s"))openStore();
		if(fieldGUI.showStorageButton && Input.GetKeyDown ("d"))openStorage();
		if(fieldGUI.showPauseButton && Input.GetKeyDown ("f"))openPause();
		
		// Cleared each frame, so a tooltip appears only if a jumpButton call in the following GUI
		// pass finds the mouse over it.
		hoverMessage = null;

		// PingPong stays in 0..0.5, so the icon bobs between 0 and 5 pixels; the value freezes
		// once the news is read.
		if(news.newNews)attentionY = Mathf.PingPong(Time.time , 0.5f)*10;
	}

	virtual public void bottomBar()
	{
		// The matrix is saved and restored so that only the needle is rotated, not the drawing
		// that follows.
		Matrix4x4 savedMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(electricityAngle, electricityPivot);
		GUI.DrawTexture(new Rect(middleRect.x+middleRect.width*0.5f-10,middleRect.y-50,20,100), electricityTex);
		GUI.matrix = savedMatrix;
		
		GUI.BeginGroup(middleRect);
			GUI.DrawTexture(new Rect(0,0,200,100), middleArcTex);
			// The 30x30 icon is centred on the sunPos offset from the arc's bottom centre, raised
			// another 10 pixels.
			GUI.DrawTexture(new Rect(middleRect.width*0.5f-sunPos.x - 15,middleRect.height-sunPos.y - 10 - 15, 30,30), timeTex);
			GUI.Label (new Rect(middleRect.width*0.5f-30,52,60,25), sun.niceTime, GUI.skin.FindStyle("clock"));
			// The shadow is drawn first, 1 pixel right and down, so the main label covers it.
			GUI.Label (new Rect(middleRect.width*0.5f-99,76,200,25), "$ "+system.money, GUI.skin.FindStyle("moneyShadow"));
			GUI.Label (new Rect(middleRect.width*0.5f-100,75,200,25), "$ "+system.money, GUI.skin.FindStyle("money"));
		GUI.EndGroup();		

		GUI.DrawTexture(rightRect,barTex);		
		
		GUI.BeginGroup(rightRect);
			
			// Right-aligns the four buttons, spaced 60 apart, in the last 300 pixels; for example,
			// a width of 500 puts them at 260, 320, 380 and 440.
			var startN = (int)(rightRect.width - 300);
			var posY = 5;
			
			
			
			// The speed button cycles 1 -> 2 -> 4 -> 1; any other timeScale, such as 0 while
			// paused, shows no button.
			if(fieldGUI.showPauseButton){
				if(Time.timeScale == 4){
					if(jumpButton(new Rect(0,posY,40,40),normalTex,"Speed x1")){
						fastForward = false;
						Time.timeScale = 1;
					}
				}
				else if(Time.timeScale == 2){
					if(jumpButton(new Rect(0,posY,40,40),veryFastTex,"Speed x4")){
						fastForward = true;
						Time.timeScale = 4;
					}
				}
				else if(Time.timeScale == 1){
					if(jumpButton(new Rect(0,posY,40,40),fastTex,"Speed x2")){
						fastForward = true;
						Time.timeScale = 2;
					}
				}
			}
			
			
			if(fieldGUI.showNewsButton){
				if(jumpButton(new Rect(startN+60,posY,40,40),newsTex,"News")){
					openNews();
					news.newNews = false;
				}
				if(news.newNews)GUI.DrawTexture(new Rect(startN+60+20,posY+attentionY,30,30),attentionIcon);
			}
			
			if(fieldGUI.showStoreButton)
			 	if(jumpButton(new Rect(startN+120,posY,40,40),storeTex,"Store")){openStore();}
			if(fieldGUI.showStorageButton)
				if(jumpButton(new Rect(startN+180,posY,40,40),storageTex,"Inventory")){openStorage();}
			if(fieldGUI.showPauseButton)
				if(jumpButton(new Rect(startN+240,posY,40,40),pauseTex,"Menu")){openPause();}
			
		GUI.EndGroup();

		GUI.DrawTexture(leftRect,barTex);	
		GUI.BeginGroup(leftRect);
			// Area icons start at index 1 of fieldIcons, because index 0 is Home, so fieldIcons
			// needs at least fieldWidth+1 entries.
			for(var i = 0; i < system.fieldWidth; i++)
				if(jumpButton( new Rect(i*35+40,posY,35,35), fieldIcons[i+1],gateIntToName(i) )){
					// Areas are 12 camera units apart, and Home sits at -10, the camera's left limit.
					cameraController.moveTo(i*12);
				}
			
			if(jumpButton( new Rect(5,posY,35,35), fieldIcons[0],"Home" )){
				cameraController.moveTo(-10);
			
			}
				
		
		GUI.EndGroup();
		
		// Drawn last and outside the groups, because hoverRect is in screen coordinates and must
		// sit above the bars.
		if(hoverMessage != null)
			GUI.Box( hoverRect , hoverMessage ,GUI.skin.FindStyle("tabBox") );
	}		


	//----------------------panel buttons--------------------------
	
	public string hoverMessage;
	public Rect hoverRect;
	
	public Texture attentionIcon;
	
	public float attentionY;
	
	/// <summary>
	/// Returns true only in the GUI event where Fire1 goes down over the button while unlocked. A
	/// hovered icon is drawn 8 pixels larger and lifted, and a locked press draws it lower. The
	/// lock stops one click from firing twice, since OnGUI can run several times in the frame in
	/// which GetButtonDown stays true.
	/// </summary>
	virtual public bool jumpButton (Rect rec, Texture tex, string nam){
		if(rec.Contains(Event.current.mousePosition)){
				GUI.BeginGroup(rec);
					hoverMessage = nam;
					var pos = Vector2.zero;
					// Inside the group, the origin maps to the button's top-left in screen space;
					// the 140-wide tooltip is centred 35 pixels above it.
					pos = GUIUtility.GUIToScreenPoint(pos);
					hoverRect = new Rect(pos.x+rec.width*0.5f-70 , pos.y-35 , 140 , 30);
				GUI.EndGroup();
				if(Input.GetButtonDown("Fire1")){
					if(buttonIsPushed==false){
						buttonIsPushed = true;
						Invoke("unlockButton",0.01f);
						return true;						
					}
					else GUI.DrawTexture(new Rect(rec.x-4,rec.y-2,rec.width+8,rec.height+8),tex);
				}
				else GUI.DrawTexture(new Rect(rec.x-4,rec.y-6,rec.width+8,rec.height+8),tex);
		}
		else 
		GUI.DrawTexture(rec,tex);
			
		return false;
	}
	
	public bool fastForward = false;
	public Texture veryFastTex;
	public Texture fastTex;
	public Texture normalTex;
	
	virtual public void unlockButton()
	{
		buttonIsPushed = false;
	}

	/// <summary>
	/// Returns the first entry whose name matches, or null when none does.
	/// </summary>
	virtual public Array getButton( string nam){
		foreach(dynamic a in buttonStatus)
			if(nam == (a[0] as string))return a as Array;
		return null;
	}
	
	virtual public void openNews(){
		// Runs only on the first press: it adds tutorial news, starts a reward and queues
		// messages, then sets the flag so these do not repeat.
		if( !system.checkFlag("newsButtonPushed") ){
			system.GetComponent("news").getTutorialNews();
			fieldGUI.StartCoroutine(fieldGUI.reward());
			fieldGUI.message.Add("This is a news window.","This is where I find my newspaper, letters and flyers.", "I should check news everyday to seek for oppotunities to make more money!","Hmm what news do I have today...?" );
			system.flag.Add("newsButtonPushed");
			fieldGUI.realtimeMessage = null;
		}
		
		fieldGUI.showStorage = false;
		fieldGUI.showStore = false;
		
		// Store and storage close first, so at most one of the three windows is open.
		fieldGUI.showNewsWindow = !fieldGUI.showNewsWindow;
		newsWindow.openNews();
		
		// Allocates one scroll vector per current news item, which resets every item's scroll
		// position on each toggle.
		newsWindow.newsVectorVertical = new Vector2[(int)newsWindow.news.currentNews.length];
		
	}
	
	virtual public void openStore(){
		fieldGUI.showStorage = false;
		fieldGUI.showNewsWindow = false;
		fieldGUI.showStore = !fieldGUI.showStore;
		
		storeWindow.aboutToBuyBool = false;
		
		if( !system.checkFlag("storeButtonPushed") ){
			fieldGUI.realtimeMessage = "Hmm let's see what I can buy";
			system.flag.Add("storeButtonPushed");
		}
		
		storeWindow.openStore();
		
	}
	virtual public void openStorage(){
		
		// The first press also grants 6 pushPad machines.
		if( !system.checkFlag("storageButtonPushed") ){
			fieldGUI.realtimeMessage = "Where should I send the water to...?";
			system.flag.Add("storageButtonPushed");
			system.addStorage("machine","pushPad",6);
		}
		
		fieldGUI.showStore = false;
		fieldGUI.showNewsWindow = false;
		
		var a = fieldGUI.storageArray;
		// The storage array is handed to fieldGUI's storage window before it is toggled and
		// sorted.
		fieldGUI.storageWindow.storageArray = a;

		fieldGUI.showStorage = !fieldGUI.showStorage;
		system.sortStorage();
		storageWindow.openStorage();

	}
	virtual public void openPause(){
		// Unpausing always resumes at speed 1, so any 2x or 4x speed is dropped, while pausing
		// also calls getProgress.
		if(fieldGUI.pause){
			fieldGUI.pause = false;
			Time.timeScale = 1;
		}
		else{
			fieldGUI.pause = true;
			system.getProgress();
			Time.timeScale = 0;
		}
	}
	
	/// <summary>
	/// Indexes 0 to 7 give area names; any other index gives null.
	/// </summary>
	virtual public string gateIntToName( int i ){
		string s = null;
		switch(i){
			case 0 : s = "Grass Land"; break;
			case 1 : s = "Sand Field"; break;
			case 2 : s = "Windy Hill"; break;
			case 3 : s = "Tropical Beach"; break;
			case 4 : s = "Urban Street"; break;
			case 5 : s = "Snow Mountain"; break;
			case 6 : s = "Rusty Valley"; break;
			case 7 : s = "End Of Planet"; break;
		}
		return s;
	}

}
