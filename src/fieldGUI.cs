/*
 * Runs the main field screen of the game. Update reads input and the sun's clock. It then routes
 * the mouse into placing, for dragging a machine or stored item onto the grid, or into notPlacing,
 * for hover, click-to-move and the right-click menu. OnGUI draws the windows, the stacked notices,
 * the hover help, the paged modal messages and the sliding tip box. takeOut and moveObj fill
 * objTaken, objTakenArray and objTakenNum, which placing uses when a click commits; placeRegister
 * records which grid cells are taken. Time.timeScale is shared state: pause, message pages and
 * endOfDay set it to 0, and several input paths return while it is 0.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public class fieldGUI : MonoBehaviour
{
	public Vector2 defaultScreen;
	public Vector2 GUIratio;
	public GUISkin menuSkin;
	public bool showObjMenu;
	public bool showStore;
	public Vector3 menuPos;
	public Texture machineIcon;
	public Texture itemIcon;
	public Texture recipeIcon;
	public Texture blackOut;
	public Texture[] lightBulbTex;
	public bool showStorageButton;
	public bool showStoreButton;
	public bool showNewsButton;
	/// <summary>
	/// Each entry is an Array of [text, row]. Row is a float slot that Update slides toward the
	/// entry's index, and addStuck puts the newest entry at index 0.
	/// </summary>
	public Array stuckedMessage=new Array();
	/// <summary>
	/// Seconds left before the whole notice stack is cleared. OnGUI clamps it to 0..1 as alpha, so
	/// the stack fades out during its last second.
	/// </summary>
	public float lastStucked;
	public Texture stuckedShade;
	/// <summary>
	/// Number of fully visible notice rows, toggled between 3 and 1 by the +/- button. addStuck
	/// keeps at most one more entry than this, and that extra entry fades out.
	/// </summary>
	public int stuckedMessageMax=3;
	
	public bool showNewsWindow;
	public GameObject attentionParticle;
	public string hoveringMachineName;
	public GameObject chargeParticle;
	public ParticleEmitter damageSmoke;
	public bool showHelpMessage=true;
	public GameObject explosion;
	public bool showStorage;
	public bool placingItem;
	public bool placingMachine;
	public bool showWindow;
	public bool pause;

	public bool itsEndOfDay;
	public bool showPauseButton;
	public Array storageArray=new Array();
	/// <summary>
	/// Entries are Arrays of [gameName, heightLevel, rounded x, rounded z, Transform]. checkPlace
	/// drops any entry whose Transform has been destroyed.
	/// </summary>
	public Array placeRegister=new Array();
	/// <summary>
	/// Holds [kind, gameName, count] for the object being placed. Committing a placement names the
	/// object from index 1; cancelling returns the object to storage using indexes 0 and 1.
	/// </summary>
	public Array objTakenArray=new Array();
	
	/// <summary>
	/// Paged modal messages. Each page is a string, a Texture2D, or an Array of [texture, caption].
	/// While any page remains and rewarding is false, OnGUI holds timeScale at 0.
	/// </summary>
	public Array message=new Array();
	/// <summary>
	/// Filled by endOfDay with [label, signed amount] rows, where costs are negative.
	/// </summary>
	public Array payCheck=new Array();


	public GameObject objTaken;
	public GameObject objToPlace;
	public GameObject selectedObj;

	public GameObject pCursor;
	public GameObject pc;
	public GameObject sun;
	public GameObject gates;

	public float WR;
	public float lightBulb;

	/// <summary>
	/// Count handed back to storage if placement is cancelled: 0 for items and 1 for machines.
	/// </summary>
	public int objTakenNum;

	/// <summary>
	/// Frames that buttonTip stays visible. Update clears buttonTip once this reaches 0.
	/// </summary>
	public int buttonTipCount;

	public int storageMachineCount;

	public int descriptionFrame;

	public Collider fieldCollider;
	public Vector3 placement;

	public Vector3 selectedObjPos;
	public Vector3 mousePos;
	public Vector3 mouseOverPlace;
	public Vector3 objTakenRotation=Vector3.zero;

	public Quaternion selectedObjRotation;
	public Rect objMenuRect;
	public Rect menuRect;
	public Rect mr;
	public Rect currentWindowRect;
	public Rect realtimeMessageRect;
	public Rect realtimeMessageShakeRect;
	public Rect timeIndicatorRect=new Rect(20,450,600,50);
	/// <summary>
	/// Seconds before the tip box slides off the left edge. Any value of 1 or more keeps it fully
	/// shown.
	/// </summary>
	public float realtimeMessageHide;
	
	public dynamic storeData;


	public Texture whiteTex;
	public Texture timeTex;

	public Texture[] mouseTex;
	public Texture[] messageTexture;

	public Rect messageRect;
	/// <summary>
	/// -2 means no window, -1 means the built-in action menu, and 0 or more indexes the selected
	/// machine's buttons list.
	/// </summary>
	public int currentWindow;
	public string realtimeMessage;
	/// <summary>
	/// Toggled between 1 and 0 by shakeMessage; while it is above 0, a glow box is drawn over the
	/// tip.
	/// </summary>
	public float realtimeMessageShake;
	public string lastRealtimeMessage;
	public string buttonTip;
	public string description;
	public int currentMessage;

	
	public ParticleEmitter fireFly;
	
	/// <summary>
	/// When true and nothing is being placed, Update skips notPlacing and OnGUI shows no click
	/// hints.
	/// </summary>
	public bool dontPlace;
	public GameObject character;

	/// <summary>
	/// Seconds the time-of-day banner stays. It is set to 3 when the phase changes and fades during
	/// its last second.
	/// </summary>
	public float timeChange;
	public Texture timeChangeBar;
	public string timeChangeName;

	public Transform[] fences;

	public Vector2 screenBefore;

	public GameObject piggyBank;
	public GameObject GUIParticle;

	/// <summary>
	/// Set by the reward and wasteTime coroutines. While true, message pages are not drawn and time
	/// is not frozen.
	/// </summary>
	public bool rewarding;

	public bool mouseIsOccupied;
	public bool applyOnClose;
	/// <summary>
	/// A value of 1 makes every placement act as if Shift were held, which chains another takeOut
	/// of the same thing.
	/// </summary>
	public int placeMode;
	public LayerMask layerMask=1536;
	public dynamic system;
	public object recipeData;
	public object news;
	public object cameraController;
	public dynamic storeWindow;
	public dynamic newsWindow;
	public dynamic storageWindow;
	public dynamic pauseWindow;
	public dynamic bottomBar;
	public Texture closeButtonTex;
	public bool showStorageMachineWindow;
	/// <summary>
	/// Components are looked up by string name and held as dynamic, so member calls on them are
	/// resolved at run time. If no object named "system" exists, this GUI destroys its own
	/// GameObject.
	/// </summary>
	public void Awake()
	{
		if(GameObject.Find("system")){
			system=GameObject.Find("system").GetComponent("system");
			recipeData=GameObject.Find("recipeData").GetComponent("recipeData");
			cameraController=Camera.main.gameObject.GetComponent("cameraController");
			storeWindow=GetComponent("storeGUI");
			newsWindow=GetComponent("fullNews");
			storageWindow=GetComponent("storageGUI");
			pauseWindow=GetComponent("pauseGUI");
			bottomBar=GetComponent("GUIPanel");
			storeData=GameObject.Find("storeData").GetComponent("storeData");
		} else {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Adjusts loaded field size before the first day. An expandable value strictly between 1 and 2
	/// becomes 2, and a width of 1.5 becomes 2. Once the sandstorm news record has appeared at
	/// least once, expandable is raised to at least 3, and a width of 2 becomes 3.
	/// </summary>
	public void Start()
	{	
		if(system.expandable>1 && system.expandable<2){
			system.expandable=2;
			if(system.fieldWidth==1.5f) system.fieldWidth=2;
			Debug.Log("bug has been fixed1");
		}
		if(system.news.checkRecord("Freak Sandstorm Hits Sand Field Museum","howManyTimes")>0 && system.expandable<3){
			system.expandable=3;
			if(system.fieldWidth==2) system.fieldWidth=3;
			Debug.Log("bug has been fixed2");
		}

		// Rects are sized before beginDay so the sibling windows have layout ready for the first
		// OnGUI.
		realtimeMessage=null;
		getStorageArray();
		fixRect();
		beginDay();
	}
	/// <summary>
	/// Builds pixel layouts from the current screen size. At 1280x720, the time bar sits at y 685,
	/// the tip box is 768 wide at y 570, and the message box's top-left corner is at (430,210).
	/// screenBefore is recorded so Update calls this only when the resolution changes.
	/// </summary>
	public void fixRect()
	{	
		screenBefore=new Vector2(Screen.width,Screen.height);
		timeIndicatorRect=new Rect(20,Screen.height-35,500,30);
		realtimeMessageRect=new Rect(50,Screen.height-150,Screen.width*0.6f,80);
		messageRect=new Rect(Screen.width*0.5f-210,Screen.height*0.5f-150,420,350);
		storeWindow.fixRect();
		newsWindow.fixRect();
		storageWindow.fixRect();
		pauseWindow.fixRect();
		bottomBar.fixRect();
	}
	public Rect adjustRect(Rect r) // scale rect according to the resolution
	{
		// Base resolution is 720x480. At 1440x960, a rect of (10,20,100,50) becomes
		// (20,40,200,100).
		float rx=Screen.width/720f;
		float ry=Screen.height/480f;
		r.x=r.x*rx;
		r.y=r.y*ry;
		r.width=r.width*rx;
		r.height=r.height*ry;
		return r;
	}	
	/// <summary>
	/// Later calls draw on top, so message pages and the tip box cover the windows. The notice
	/// stack and the side windows are skipped while time is frozen, but the action menu, end-of-day
	/// screens and message pages still draw.
	/// </summary>
	public void OnGUI()
	{
		GUI.skin=menuSkin;
		if(pause) pauseWindow.pauseWindow();
		if(Time.timeScale!=0){
			if(stuckedMessage.length>0){
				var stuckAlpha=Mathf.Clamp01(lastStucked);
				var gc=GUI.color;
				gc.a=stuckAlpha;
				GUI.color=gc;
				if(stuckedMessageMax==1){
					if(GUI.Button(new Rect(0,3,30,30),"+"))stuckedMessageMax=3;
				}else{
					if(GUI.Button(new Rect(0,3,30,30),"-"))stuckedMessageMax=1;
				}

				GUI.BeginGroup(new Rect(30,0,550,150));
				// Draws up to stuckedMessageMax+1 entries. The extra one fades by how far its row
				// sits past the last visible slot: with max 3, a row of 2.5 gives alpha 0.5 and a
				// row of 3 gives 0.
				for(var i=0;i<stuckedMessage.length && i<=stuckedMessageMax;i++){
					dynamic stuck=stuckedMessage[i];
					float row=(float)stuck[1];
					if(i>=stuckedMessageMax){
						var alpha=1-(row-(stuckedMessageMax-1))/1;
						gc=GUI.color;
						gc.a=alpha;
						GUI.color=gc;
					}
					// Row is fractional while Update animates it, so boxes slide in 30-pixel steps
					// per row unit.
					GUI.Box(new Rect(7,30*row+5,500,30),"",GUI.skin.FindStyle("smshade"));
					GUI.Label(new Rect(13,30*row+9,500,30),(string)stuck[0],GUI.skin.FindStyle("sms"));
					GUI.Label(new Rect(12,30*row+8,500,30),(string)stuck[0],GUI.skin.FindStyle("sm"));
					

				}
				// Alpha is restored so the rest of the GUI is drawn opaque.
				gc=GUI.color;
				gc.a=1;
				GUI.color=gc;
				GUI.EndGroup();
			}
			bottomBar.bottomBar();
			if(showNewsWindow) newsWindow.newsWindow();
			if(showStore) storeWindow.storeWindow();
			else{
				// Closing the store drops any pending purchase confirmation, so reopening starts
				// clean.
				storeWindow.buyConfirm=false;
				storeWindow.aboutToBuyBool=false;
			}
			if(showStorage) storageWindow.storageWindow();
		}
			// For a machine-defined window, element 2 of that button entry is a callable that
			// receives the window rect and draws the contents itself.
			if(showWindow && selectedObj){
				if(currentWindow==-1){
					GUI.Window(0,currentWindowRect,objectMenuWindow,"Choose Action");
				}else{
					dynamic machine=selectedObj.GetComponent("machine");
					RuntimeServices.InvokeCallable(machine.buttons[currentWindow][2],new object[]{currentWindowRect});
				}
			}
		if(timeChange>0){
			var tcAlpha=Mathf.Clamp01(timeChange);
				var gc=GUI.color;
				gc.a=tcAlpha;
				GUI.color=gc;
				GUI.DrawTexture(new Rect(0,Screen.height*0.5f-20,Screen.width,40),timeChangeBar);
				GUI.Label(new Rect(Screen.width*0.5f-100,Screen.height*0.5f-12,200,30),timeChangeName);
			// Restores full opacity after the fading banner.
			var alpha=1;
			gc=GUI.color;
			gc.a=alpha;
			GUI.color=gc;

		}
		// The hover panel follows the mouse at offset (30,10). H toggles between the full help
		// with click hints and the bare machine name.
		if(hoveringMachineName!=null && Time.timeScale!=0){
			GUI.BeginGroup(new Rect(mousePos.x+30,mousePos.y+10,250,250));
			if (showHelpMessage){
				GUI.Box(new Rect(0,0,180,120),"",GUI.skin.FindStyle("smshade"));
				GUI.Label(new Rect(11,11,200,30),hoveringMachineName,GUI.skin.FindStyle("sms"));
				GUI.Label(new Rect(10,10,200,30),hoveringMachineName,GUI.skin.FindStyle("sm"));
				if(placingItem || placingMachine){
					GUI.Label(new Rect(11,41,200,90),"Left-Click: Place\nRight-Click: Remove\nScroll/L-Ctrl: Rotate\nHold Shift:Copy",GUI.skin.FindStyle("sms"));
					GUI.Label(new Rect(10,40,200,90),"Left-Click: Place\nRight-Click: Remove\nScroll/L-Ctrl: Rotate\nHold Shift:Copy",GUI.skin.FindStyle("sm"));
				} else if(!dontPlace){
					if(Input.GetKey(KeyCode.R)){
						GUI.Label(new Rect(11,41,200,90),"Left-Click: Remove",GUI.skin.FindStyle("sms"));
						GUI.Label(new Rect(10,40,200,90),"Left-Click: Remove",GUI.skin.FindStyle("sm"));
					} else {
						GUI.Label(new Rect(11,41,200,90),"Left-Click: Move\nRight-Click: Option",GUI.skin.FindStyle("sms"));
						GUI.Label(new Rect(10,40,200,90),"Left-Click: Move\nRight-Click: Option",GUI.skin.FindStyle("sm"));
					}
				}
			} else {
				GUI.Label(new Rect(4,4,200,30),hoveringMachineName,GUI.skin.FindStyle("sms"));
				GUI.Label(new Rect(3,3,200,30),hoveringMachineName,GUI.skin.FindStyle("sm"));
			}

			GUI.EndGroup();
		}
		if(itsEndOfDay){
			((dynamic)GetComponent("endOfDay")).endOfDayWindow();
			((dynamic)GetComponent("graph")).displayGraph();
		}
		// Pages freeze time on every frame they show, and Close restores timeScale to 1. Holding
		// pages back while rewarding lets the reward coroutine's WaitForSeconds finish, since it
		// runs on scaled time.
		if(message.length>0 && !rewarding){
			Time.timeScale=0;
			GUI.BeginGroup(messageRect);
			GUI.Box(new Rect(0,0,messageRect.width,messageRect.height),"");
			if(message[currentMessage].GetType()==typeof(string)){
				outlineLabel(new Rect(20,120,messageRect.width-40,40),(string)message[currentMessage]);
			} else if(message[currentMessage].GetType()==typeof(Texture2D)){
				GUI.DrawTexture(new Rect(10,10,messageRect.width-20,220),(Texture)message[currentMessage],ScaleMode.ScaleToFit);
			} else if(message[currentMessage].GetType()==typeof(Array)){
				GUI.DrawTexture(new Rect(10,10,messageRect.width-20,200),(Texture)((Array)message[currentMessage])[0],ScaleMode.ScaleToFit);
				outlineLabel(new Rect(20,220,messageRect.width-40,40),(string)((Array)message[currentMessage])[1]);
			}
			// Page counter, for example "2 / 3".
			outlineLabel(new Rect(messageRect.width*0.5f-50,messageRect.height-60,100,40),(currentMessage+1)+" / "+message.length);
			if(currentMessage<message.length-1){
				if(GUI.Button(new Rect(messageRect.width-120,messageRect.height-60,100,40),"Next")) currentMessage+=1;
			} else {
				if(GUI.Button(new Rect(messageRect.width-120,messageRect.height-60,100,40),"Close")) {
					message.Clear();
					currentMessage=0;
					Time.timeScale=1;
				}
			}
			if(currentMessage>=1 && GUI.Button(new Rect(20,messageRect.height-60,100,40),"Back")) {
				currentMessage-=1;
			}
			GUI.EndGroup();
		}
		// The box slides left as realtimeMessageHide falls below 1: x = 20 - (w - w*hide). With w
		// 768 and hide 0.5, x is -364, so the box is half off-screen. Hovering over it or showing
		// a buttonTip pins it fully visible.
		if((realtimeMessage!=null && message.length<1) || buttonTip!=null){
			var rRect=new Rect(20-(realtimeMessageRect.width-(realtimeMessageRect.width*Mathf.Clamp01(realtimeMessageHide))),realtimeMessageRect.y,realtimeMessageRect.width,realtimeMessageRect.height);
			if(rRect.Contains(mousePos)) realtimeMessageHide=5;
			if(buttonTip!=null){
				GUI.Box(rRect,buttonTip);
				realtimeMessageHide=5;
			}else{
				GUI.Box(rRect,realtimeMessage);
				if(realtimeMessageShake>0) GUI.Box(rRect,"",GUI.skin.FindStyle("glowBox"));
			}
		}

	}
	/// <summary>
	/// The order matters. Layout is checked first, pause input comes next, and everything after the
	/// pause check is skipped while paused, including all placement and hover input.
	/// </summary>
	public void Update()
	{   
		if(Screen.height!=screenBefore.y || Screen.width != screenBefore.x) fixRect();
		if(buttonTipCount <=0) buttonTip=null;
		else buttonTipCount-=1;
		// Escape works only once showPauseButton is on, which beginDay sets after the "showNews"
		// flag. Pausing also asks system for its progress.
		if(Input.GetKeyDown(KeyCode.Escape) && showPauseButton){
			if(pause){
				pause=false;
				Time.timeScale=1;
			}else{
				pause=true;
				system.getProgress();
				Time.timeScale=0;
			}

		}
		if(pause) return;
		if(Input.GetKeyDown(KeyCode.H)) showHelpMessage = showHelpMessage ? false : true;

		// Phases are: before 12 Morning, before 19 Afternoon, before 21.5 Night, otherwise Time To
		// Sleep. The banner restarts only when the phase name changes, so time 20 shows Night
		// once.
		float timeNow=(float)((dynamic)sun.GetComponent("sunLight")).time;
		if(timeNow<12){
			if(timeChangeName != "Morning"){
				timeChangeName="Morning";
				timeChange=3;
			}
		}else if(timeNow<19){
			if(timeChangeName != "Afternoon"){
				timeChangeName="Afternoon";
				timeChange=3;

			}
		}else if(timeNow<21.5f){
			if(timeChangeName != "Night"){
				timeChangeName="Night";
				timeChange=3;

			}
		}else{
			if(timeChangeName != "Time To Sleep"){
				timeChangeName="Time To Sleep";
				timeChange=3;

			}
		}
		if(timeChange>0){
			timeChange-=Time.deltaTime;
		}
		// Charge drains faster as it rises: 10 per second at 0 and 20 per second at 100, since
		// 10*(100*0.01)^2+10 = 20. It is then kept within 0..electricityMax.
		lightBulb-=Time.deltaTime*(10*Mathf.Pow(lightBulb*0.01f,2)+10);
		lightBulb=Mathf.Clamp(lightBulb,0,(float)system.electricityMax);
		// Input gives y upward from the bottom, and GUI rects use y downward from the top, so y is
		// flipped here.
		mousePos=new Vector3(Input.mousePosition.x,Screen.height-Input.mousePosition.y,0);
		mr=new Rect(menuPos.x-50,Screen.height-menuPos.y-50,100,100);
		if(showWindow){
			var window=new Rect(currentWindowRect.x-30,currentWindowRect.y-30,currentWindowRect.width+60,currentWindowRect.height+60);
			// The action window closes on a right-click, or when the mouse is outside both the
			// anchor square and the window grown by 30 pixels on every side.
			if(!mr.Contains(mousePos) && !window.Contains(mousePos) || Input.GetButtonDown("Fire2")){
				showWindow=false;
				if(applyOnClose) selectedObj.SendMessage("closeWindow",SendMessageOptions.DontRequireReceiver);
				currentWindow=-2;
			}
		} else if(currentWindow != -2) {
			currentWindow=-2;
		} else if(showStorage && Input.GetButtonDown("Fire2") && !placingMachine && !placingItem){
			showStorage=false;
		}
		if(showStore && Input.GetButtonDown("Fire2")){
			showStore=false;
		}
		if(showNewsWindow && Input.GetButtonDown("Fire2")){
			showNewsWindow=false;
		}
		if(placingItem || placingMachine){
			placing();
		}else if(!dontPlace){
			notPlacing();
		}
		// Recomputed every unpaused frame from all open windows and placement states.
		if(showStore || showNewsWindow || showStorage || showObjMenu || placingItem || placingMachine || showWindow) mouseIsOccupied=true;
		else mouseIsOccupied=false;
		// A tip string that differs from the last one triggers an attention particle, a shake and
		// 7 seconds of full display. Comparison is by string value.
		if(realtimeMessage!=null && message.length<1){
			if(realtimeMessage!=lastRealtimeMessage){
				attention((int)(realtimeMessageRect.x+100),(int)(realtimeMessageRect.y+50));
				StartCoroutine(shakeMessage());
				lastRealtimeMessage=realtimeMessage;
				realtimeMessageHide=7;
			}
			if(realtimeMessageShake>0){
				realtimeMessageShake-=Time.deltaTime;
			}
			if(realtimeMessageHide>0){
				realtimeMessageHide-=Time.deltaTime;
			}
		} else {
			lastRealtimeMessage=null;
		}
		if(stuckedMessage.length>0){
			// Rows slide toward their index at 2 rows per second.
			for(var i=0;i<stuckedMessage.length && i<=stuckedMessageMax;i++){
				dynamic stuck=stuckedMessage[i];
				if(stuck[1] != i){
					stuck[1]=Mathf.MoveTowards((float)stuck[1],i,Time.deltaTime*2);
				}
			}
			lastStucked-=Time.deltaTime;
			if(lastStucked<=0){
				stuckedMessage.Clear();
			}
		}
		
	}
	/// <summary>
	/// Moves the placement preview with the mouse, snaps it to the grid, rotates it, and commits or
	/// cancels it. It does nothing while time is frozen.
	/// </summary>
	public void placing()
	{	var stop=false;
	if(Time.timeScale==0) return;
		// Edge scrolling happens within 200 pixels of either side, with speed proportional to
		// depth into the band. At Screen.width-100, the camera moves 2.5 units per second.
		if(mousePos.x > Screen.width-200){
			var tm=Camera.main.transform.position.x+Time.deltaTime*((mousePos.x-(Screen.width-200))/200)*5;
			var pos=Camera.main.transform.position;
			pos.x=tm;
			Camera.main.transform.position=pos;
		} else if(mousePos.x < 200){
			var tm=Camera.main.transform.position.x-Time.deltaTime*((200-mousePos.x)/200)*5;
			var pos=Camera.main.transform.position;
			pos.x=tm;
			Camera.main.transform.position=pos;
		}
		var ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit= new RaycastHit();
		// The ray is tested only against the field collider, so other objects never block the
		// cursor.
		if(fieldCollider.Raycast(ray,out hit,500)){
			if(!pCursor) pCursor=(GameObject)Instantiate(pc,new Vector3(0,-10,0),Quaternion.identity);
			// Machines taken from storage get their preview built here, from objTaken with the
			// saved rotation. Items and moved machines already have objToPlace set.
			if(!objToPlace && objTaken){
				objToPlace=(GameObject)Instantiate(objTaken,hit.point,Quaternion.identity);
				var takenRotation=objToPlace.transform.rotation;
				takenRotation.eulerAngles=objTakenRotation;
				objToPlace.transform.rotation=takenRotation;
			}
			if(!pCursor.active) pCursor.SetActiveRecursively(true);
			if(!objToPlace.active) objToPlace.SetActiveRecursively(true);
			if(placingMachine||placingItem){
				var point=hit.point;
				// x is clamped to -6..fieldWidth*12-6, which is -6..18 for a width of 2. z is
				// clamped to -5..5.
				point.x=Mathf.Clamp(point.x,-6,(float)((system.fieldWidth*12)-6));
				point.z=Mathf.Clamp(point.z,-5,5);
				hit.point=point;
				// On a taken cell, placement keeps its last valid value and stop blocks the commit
				// click.
				if(checkPlace((int)Mathf.Round(hit.point.x),(int)Mathf.Round(hit.point.z),(int)((dynamic)objToPlace.GetComponent("machine")).heightLevel)){
				placement=new Vector3(Mathf.Round(hit.point.x),Mathf.Round(hit.point.y),Mathf.Round(hit.point.z));
				placement.y+=(float)((dynamic)objToPlace.GetComponent("machine")).height;
				// The move sound and arrow refresh fire only when the snapped cell changes, not on
				// every frame.
				if(mouseOverPlace!=placement){
					mouseOverPlace=placement;
					system.playSE("move",placement);
					objToPlace.BroadcastMessage("makeArrowLate",SendMessageOptions.DontRequireReceiver);
				}
				} else {
					stop=true;
				}
				((dynamic)objToPlace.GetComponent("machine")).lift();
			} else {
				placement=new Vector3(Mathf.Round(hit.point.x),Mathf.Round(hit.point.y),Mathf.Round(hit.point.z));
			}
			pCursor.transform.position=new Vector3(placement.x,0.2f,placement.z);
			objToPlace.transform.position=placement;
			// Each scroll notch or key press turns the preview 90 degrees about the vertical axis.
			if(Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftControl) ){
				system.playSE("move",Vector3.zero);
				objToPlace.BroadcastMessage("makeArrowLate",SendMessageOptions.DontRequireReceiver);
				objToPlace.transform.Rotate(Vector3.up*90);
			}
			else if(Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.DownArrow)){
				system.playSE("move",Vector3.zero);
				objToPlace.BroadcastMessage("makeArrowLate",SendMessageOptions.DontRequireReceiver);
				objToPlace.transform.Rotate(Vector3.up*-90);
			}
			if(Input.GetButtonDown("Fire1") && !stop){
				// A click that lands inside the open storage window does not place the object.
				if(!showStorage || !storageWindow.storageRect.Contains(mousePos)){
					objToPlace.BroadcastMessage("activate",SendMessageOptions.DontRequireReceiver);
					objToPlace.name=(string)objTakenArray[1];
					objToPlace.transform.parent=GameObject.Find("machines").transform;
					string gameName=null;
					string store=null;
					var angles=Vector3.zero;
					// In copy mode, the name, the stored item id and the rotation are captured
					// before objToPlace is cleared. Items are then always taken out again, while
					// machines are taken out only if storage still holds one, and they reuse the
					// captured rotation.
					if(placeMode==1 || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
						gameName=objToPlace.name;
						if (objToPlace.GetComponent("storage"))store=(string)((dynamic)objToPlace.GetComponent("storage")).ay[0];
						angles=objToPlace.transform.rotation.eulerAngles;
					}
					objToPlace = null;
					placingItem=false;

					placingMachine=false;
					objTakenRotation=Vector3.zero;
					if(placeMode==1 || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
						if(store!=null)takeOut("item",store,1);
						else {
							if(system.getStorage(gameName,"count")>0){
								takeOut("machine",gameName,1);
								objTakenRotation=angles;
							}
						}
					}
			}
			}
		} else {
			if(pCursor && pCursor.active) pCursor.SetActiveRecursively(false);
			if(objToPlace && objToPlace.active) objToPlace.SetActiveRecursively(false);

		}
		// Right-click cancels: objTakenNum is returned to storage and the preview is told to die.
		if(Input.GetButtonDown("Fire2") && showStorageButton){
			system.addStorage(objTakenArray[0],objTakenArray[1],objTakenNum);
			objToPlace.BroadcastMessage("die",SendMessageOptions.DontRequireReceiver);
			placingItem=false;
			placingMachine=false;
		}
	}
	/// <summary>
	/// Handles hovering and clicking on placed machines when nothing is being placed. While the
	/// store, news or a purchase confirmation is open, world clicks are ignored and a right-click
	/// closes the store and news.
	/// </summary>
	public void notPlacing()
	{
		if(Time.timeScale==0) return;
		if(showStore || showNewsWindow || (bool)storeWindow.aboutToBuyBool){
			if(Input.GetButtonDown("Fire2")){
				showStore=false;
				showNewsWindow=false;
			}
		} else {
		if(showObjMenu && Input.GetButtonDown("Fire2")){
			showObjMenu=false;
		}
		// The placement cursor outlives placement only until this path next runs.
		if(pCursor) Destroy(pCursor);
		var ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit=new RaycastHit();
		// Skipped while the action window is open, so the selection cannot change under it.
		if(!showWindow && Physics.Raycast(ray,out hit,100,layerMask)){
			if(hit.collider.gameObject.layer==LayerMask.NameToLayer("machine")){
				selectedObj=hit.collider.gameObject;
				((dynamic)selectedObj.GetComponent("machine")).hover();
				hoveringMachineName=(string)((dynamic)selectedObj.GetComponent("machine")).niceName;
				if(Input.GetButtonDown("Fire1")){
						// Holding R and clicking removes the machine, but only after the push pad
						// tutorial flag is set.
						if(Input.GetKey(KeyCode.R)){
							if(system.checkFlag("pushPadClicked")) removeMachine(selectedObj);
						}else{
							// The first click before the flag is set plays the push pad tutorial:
							// reward, three pages, a tip, the flag and a rain cloud. The machine
							// is picked up in either case.
							if(!system.checkFlag("pushPadClicked")){
								Destroy(GameObject.Find("pushPadArrow"));
								StartCoroutine(reward());
								message.Add(new Array(new object[]{messageTexture[0],"Wait a minute, this is a Push Pad!"}),new Array(new object[]{messageTexture[0],"It's a machine that pushes anything\n that sits on top."}),new Array(new object[]{messageTexture[0],"But... what can I do with this...?"}));
								realtimeMessage="Try pushing something with it\nMove with mouse, rotate with mouse scroll/Left Ctrl\n and click to place.";
								system.flag.Add("pushPadClicked");
								((dynamic)sun.GetComponent("sunLight")).placeRainCloud();
							}
							moveObj();
						}
				}else if(Input.GetButtonDown("Fire2") && !((dynamic)selectedObj.GetComponent("machine")).unmovable){
						selectedObjPos=selectedObj.transform.position;
						menuPos=Camera.main.WorldToScreenPoint(selectedObjPos);
						menuPos.y=Screen.height-menuPos.y;
						currentWindowRect=new Rect(0,0,220,200);
						currentWindowRect.x=menuPos.x-currentWindowRect.width*0.5f;
						currentWindowRect.y=menuPos.y-currentWindowRect.height*0.5f;
						currentWindowRect.x=Mathf.Clamp(currentWindowRect.x,20,Screen.width-currentWindowRect.width-20);
						currentWindowRect.y=Mathf.Clamp(currentWindowRect.y,20,Screen.height-currentWindowRect.height-20);
						showWindow=true;
						currentWindow=-1;
						if(system.checkFlag("madeSomeMoney") && !system.checkFlag("makerIsRightClicked")){
							realtimeMessage="Select 'Change Recipe', then 'Ice Cube'";
							system.flag.Add("makerIsRightClicked");
						}
				}
			} else {
				// The name is cleared only when the ray hits a non-machine layer. A complete miss
				// leaves the last name in place.
				hoveringMachineName=null;
			}
		}
		}
	}

	/// <summary>
	/// Starts a day. It records the money baseline, zeroes the day's tallies, unfreezes time and
	/// tells scene objects to reset. It then shows tutorials or awards based on system flags.
	/// </summary>
	public void beginDay()
	{
		system.beginningMoney=system.money;
		system.electricityFee=0;
		system.moneyEarned=0;
		system.moneySpent=0;
		system.otherFee=0;
		itsEndOfDay=false;
		Time.timeScale=1;
		gates.SendMessage("beginDay");
		((dynamic)sun.GetComponent("sunLight")).beginDay();
		bottomBar.beginDay();
		system.news.beginDay();
		storeData.refreshInventory();
		// The left fence goes at -6.7 and the right one at fieldWidth*12-5.3, which is 18.7 for a
		// width of 2. That is 0.7 outside the placement clamp on each side.
		var leftFence=fences[0].position;
		leftFence.x=-6.7f;
		fences[0].position=leftFence;
		var rightFence=fences[1].position;
		rightFence.x=(float)((system.fieldWidth*12)-6+0.7f);
		fences[1].position=rightFence;
		GameObject.Find("clouds").SendMessage("setUpClouds");
		system.getProgress();
		GameObject.Find("others").BroadcastMessage("beginDay",SendMessageOptions.DontRequireReceiver);
		character.SendMessage("beginDay");
		piggyBank.SendMessage("beginDay");
		// First day only: intro pages, a tip, and an arrow on the push pad turned 90 degrees. The
		// arrow is named so notPlacing can find and destroy it.
		if(!system.checkFlag("firstDay")){
			((dynamic)character.GetComponent("character")).shutup=true;
			message.Add(new Array(new object[]{messageTexture[10],"I need a lot of money to rebuild the house...\nMy life is a disaster..."}),new Array(new object[]{messageTexture[10],"Look at my garden...There is nothing left..."}));
			realtimeMessage="Use middle mouse button to look around."+"\nThere is nothing left in the garden right...?\n(You can also use Left Ctrl Key instead of MMB)";
			Transform arrow=((dynamic)Instantiate((Object)system.indicatorArrow)).transform;
			arrow.parent=GameObject.Find("pushPad").transform;
			arrow.localPosition=new Vector3(0,0,0);
			var angle=90;
			var arrowRot=arrow.rotation;
			var arrowEuler=arrowRot.eulerAngles;
			arrowEuler.y=angle;
			arrowRot.eulerAngles=arrowEuler;
			arrow.rotation=arrowRot;
			arrow.name="pushPadArrow";
			system.flag.Add("firstDay");
		} else if(!system.checkFlag("showNews")){
			system.flag.Add("showNews");
		}
		if(system.checkFlag("showStorage")){
			showStorageButton=true;
		}
		if(system.checkFlag("showStore")){
			showStoreButton=true;
		}
		if(system.checkFlag("showNews")){
			showNewsButton=true;
			showPauseButton=true;
		}
		var foundCount=0;
		if(!system.checkFlag("allFound")){
			foreach(object found in system.itemsFound){
				if(RuntimeServices.ToBool(found)) foundCount++;
			}
			// The award triggers when found entries reach one less than the total. With 20
			// entries, 19 found is enough.
			if(((ICollection)system.itemsFound).Count-1<=foundCount){
				system.addStorage("item","trophyOfEpicProportions",1);
				message.Add("Congratulations! You have sold every kind of items!");
				message.Add("You are given a gift in your storage!");
				system.flag.Add("allFound");
			}
		}
		// Holds message pages back for one second after the day starts.
		StartCoroutine(wasteTime(1));
		
	}
	/// <summary>
	/// Each buttons entry holds [kind, label, callable, optional Rect]. "window" opens a
	/// machine-drawn window sized by the Rect, or 160x200 by default, centred on the machine the
	/// same way as the menu. "function" calls the callable at once. ON/OFF and Remove follow the
	/// list, with rows 35 pixels apart.
	/// </summary>
	public void objectMenuWindow(int id)
	{	var a=0;
		GUI.BeginGroup(new Rect(20,33,currentWindowRect.width-20,currentWindowRect.height));
		dynamic machine=selectedObj.GetComponent("machine");
		for (var i=0;i<((ICollection)machine.buttons).Count;i++){
			if(GUI.Button(new Rect(0,(35*a),currentWindowRect.width-40,30),machine.buttons[i][1])){
				if(machine.buttons[i][0]== "window"){
					currentWindow=i;
					if(((ICollection)machine.buttons[i]).Count>=4){
						currentWindowRect=(Rect)machine.buttons[i][3];
					} else {
						currentWindowRect=new Rect(0,0,160,200);
					}
					selectedObjPos=selectedObj.transform.position;
					menuPos=Camera.main.WorldToScreenPoint(selectedObjPos);
					menuPos.y=Screen.height-menuPos.y;
					currentWindowRect.x=menuPos.x-currentWindowRect.width*0.5f;
					currentWindowRect.y=menuPos.y-currentWindowRect.height*0.5f;
					currentWindowRect.x=Mathf.Clamp(currentWindowRect.x,20,Screen.width-currentWindowRect.width-20);
					currentWindowRect.y=Mathf.Clamp(currentWindowRect.y,20,Screen.height-currentWindowRect.height-20);
					selectedObj.SendMessage("openWindow",SendMessageOptions.DontRequireReceiver);
					 
				} else if(machine.buttons[i][0]== "function"){
					RuntimeServices.InvokeCallable(machine.buttons[i][2],new object[0]);
				}
			}
			a+=1;
		}
		if(machine.working){
			if(GUI.Button(new Rect(0,35*a,currentWindowRect.width-40,30),"OFF")){
				selectedObj.BroadcastMessage("deactivate");
				showWindow=false;
			}
		}else if(!machine.working){
			if(GUI.Button(new Rect(0,35*a,currentWindowRect.width-40,30),"ON")){
				selectedObj.BroadcastMessage("activate");
				showWindow=false;
			}
		}
		a+=1;
		if(GUI.Button(new Rect(0,35*a,currentWindowRect.width-40,30),"Remove")){
			removeMachine(selectedObj);
			currentWindow=-2;
			showWindow=false;
		}
		a+=1;
		GUI.EndGroup();
	}
	/// <summary>
	/// Storage boxes are not counted back as machines; others return one unit under the
	/// GameObject's name, which placing set to the gameName. After the register entry is dropped,
	/// the other machines are asked to recheck.
	/// </summary>
	public void removeMachine(GameObject ob)
	{
		if(!ob.GetComponent("storage")) system.addStorage("machine",ob.GetComponent("machine").name,1);
		removePlace(ob);
		ob.BroadcastMessage("die");
		GameObject.Find("machines").BroadcastMessage("callCheck",SendMessageOptions.DontRequireReceiver);
	}
	public void getStorageArray()
	{
		storageArray.Clear();
		// This assigns system's array reference, not a copy, so later changes to system storage
		// show through.
		storageArray=(Array)system.storageArray;
	}
	/// <summary>
	/// Items are placed inside a storage box machine, built off-field at y -10 and loaded with the
	/// item at count 0. Machines leave storage right away, and placing builds their preview.
	/// </summary>
	public void takeOut(string kind,string gameName,int count)
	{
		
		objTakenArray.Clear();
		objTakenArray=new Array(new object[]{kind,gameName,count});
		if(kind == "item"){
			objTaken=(GameObject)system.getMachine("storage");
			objToPlace=(GameObject)Instantiate(objTaken,new Vector3(0,-10,0),Quaternion.identity);
			objTakenNum=0;
			((dynamic)objToPlace.GetComponent("storage")).applyStorage("item",objTakenArray[1],objTakenNum);
			placingItem=true;
		}
		else if(kind == "machine"){
			objTaken=(GameObject)system.getMachine(objTakenArray[1]);
			system.removeStorage("machine",objTakenArray[1],1);
			objTakenNum=1;
			placingMachine=true;
		}
	}
	/// <summary>
	/// The object is recorded only if checkPlace allows its cell; otherwise it is left out of the
	/// register.
	/// </summary>
	public void registerPlace(GameObject obj)
	{
		if(checkPlace((int)Mathf.Round(obj.transform.position.x),(int)Mathf.Round(obj.transform.position.z),(int)((dynamic)obj.GetComponent("machine")).heightLevel)){
			var place=new Array();
			place.Add(((dynamic)obj.GetComponent("machine")).gameName);
			place.Add(((dynamic)obj.GetComponent("machine")).heightLevel);
			place.Add(Mathf.Round(obj.transform.position.x));
			place.Add(Mathf.Round(obj.transform.position.z));
			place.Add(obj.transform);
			placeRegister.Add(place);
		}
	}
	/// <summary>
	/// A cell is blocked when either side is at height 0, or when both share the same nonzero
	/// height. With level 1 at (2,3), level 2 is allowed there but levels 1 and 0 are not.
	/// Destroyed entries are pruned, and the index steps back so the next entry is not skipped.
	/// </summary>
	public bool checkPlace(int x,int z,int height)
	{   	
		var flag=true;
		for(var i = 0; i < placeRegister.length; i++){
			dynamic entry=placeRegister[i];
			if(!(Transform)entry[4]) {
				placeRegister.RemoveAt(i);
				i-=1;
			}
			else if(entry[2]==x && entry[3]==z ){
				if(height==0 || entry[1]==0){
					flag=false;
					break;
				}
				else if(height!=0 && height == entry[1]) flag=false;
			}
		}
		return flag;
	}
	/// <summary>
	/// Drops register entries that match both the machine's gameName and this exact transform. It
	/// logs and returns for objects without a machine component.
	/// </summary>
	public void removePlace(GameObject obj)
	{
		dynamic choice=null;
		if(obj.GetComponent("machine")) choice=obj.GetComponent("machine");
		else {
			Debug.Log("ERROR");
			return;
		}
		for(var i = 0; i < placeRegister.length; i++){
			dynamic entry=placeRegister[i];
			if(entry[0] == choice.gameName && entry[4]==obj.transform) placeRegister.RemoveAt(i);
		}
	}
	/// <summary>
	/// Negative amounts count as spending and positive ones as earnings. For example, -50 adds 50
	/// to moneySpent.
	/// </summary>
	public void modifyMoney(int m)
	{
		system.money+=m;
		if(m<0)system.moneySpent+=Mathf.Abs(m);
		else system.moneyEarned+=Mathf.Abs(m);
		showChargeParticle((int)(Screen.width*0.5f),Screen.height-100);
	}
	/// <summary>
	/// The selected machine itself becomes the preview, so placing moves it without building a
	/// copy. It is unregistered and deactivated first, and unmovable machines are left alone.
	/// </summary>
	public void moveObj()
	{
		if(((dynamic)selectedObj.GetComponent("machine")).unmovable) return;
		removePlace(selectedObj);
		placingMachine=true;
		objTakenArray[0]="machine";
		objTakenArray[1]=((dynamic)selectedObj.GetComponent("machine")).gameName;
		objTakenNum=1;
		objTaken=selectedObj;
		objToPlace=selectedObj;
		objToPlace.BroadcastMessage("deactivate");
		GameObject.Find("machines").BroadcastMessage("callCheck",SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// The electricity fee is rounded and paid first. The other fee is then a random 1% to 3% of
	/// the money left, so 1000 gives 10 to 30. Money never goes below 0, and an object still being
	/// placed goes back to storage.
	/// </summary>
	public void endOfDay()
	{
		itsEndOfDay=true;
		Time.timeScale=0;
		system.electricityFee=Mathf.RoundToInt((float)system.electricityFee);
		system.money-=system.electricityFee;
		system.otherFee=Mathf.RoundToInt(Random.Range((float)(system.money*0.01f),(float)(system.money*0.03f)));
		system.money-=system.otherFee;
		if(system.money<0) system.money=0;
		payCheck.Clear();
		payCheck.Add(new Array(new object[]{"Money Earned",system.moneyEarned}));
		payCheck.Add(new Array(new object[]{"Money Spent",(system.moneySpent*(-1))}));
		payCheck.Add(new Array(new object[]{"Electricity Fee",Mathf.RoundToInt((float)(system.electricityFee*(-1)))}));
		payCheck.Add(new Array(new object[]{"Other",(system.otherFee*(-1))}));
		if(placingMachine||placingItem){
			system.addStorage(objTakenArray[0],objTakenArray[1],objTakenNum);
			Destroy(objToPlace);
			placingItem=false;
			placingMachine=false;
		}
		showStorage=false;
		showObjMenu=false;
		((dynamic)GetComponent("graph")).activateEndOfDay();
		((dynamic)GetComponent("endOfDay")).activateEndOfDay();
	}
	/// <summary>
	/// Unknown kinds return null.
	/// </summary>
	public Texture getIcon(string kind)
	{
		if(kind=="machine"){
			return machineIcon;
		} else if(kind=="item"){
			return itemIcon;
		} else if(kind== "recipe"){
			return recipeIcon;
		} else {
			return null;
		}
	}
	/// <summary>
	/// Adds f times chargeCoefficient. Reaching electricityMax blows up one random child of
	/// "machines", shows two pages the first time, and resets the charge to 0. The method returns
	/// at once when system is missing or destroyed.
	/// </summary>
	public void charge(float f)
	{
		if(!(Object)system) return;
		
			
		lightBulb=(float)(lightBulb+f*system.chargeCoefficient);
		if(lightBulb>=system.electricityMax){
			var m=GameObject.Find("machines").transform;
			// The integer Random.Range excludes its upper bound, so childCount as the bound picks
			// any child.
			var rand=Random.Range(0,m.childCount);
			var i=0;
			foreach(Transform l in m){
				if(i == rand){
					l.gameObject.BroadcastMessage("die");
					explode(l.position);
					if(!system.checkFlag("firstOverdrive")){
						system.flag.Add("firstOverdrive");
						message.Add(new Array(new object[]{messageTexture[17],"You used too much electricity at once!"}));
						message.Add(new Array(new object[]{messageTexture[17],"It seems one of the machines got blown up due to the excess current of electricity..."}));
					}
					break;
				}
				i++;
			}
			lightBulb=0;
		}
		lightBulb=Mathf.Clamp(lightBulb,0,(float)system.electricityMax);
		showChargeParticle((int)(Screen.width*0.5f),Screen.height-100);
	}
	/// <summary>
	/// Sets rewarding for one second of scaled time, spawns the GUI particle and plays one of four
	/// cheer sounds at random.
	/// </summary>
	public IEnumerator reward()
	{	rewarding=true;
		Instantiate(GUIParticle);
		// Random.Range(0,4) on ints gives 0 to 3.
		var cheer=Random.Range(0,4);
		if(cheer==0) system.playSE("nice",Vector3.zero);
		else if(cheer==1) system.playSE("exellent",Vector3.zero);
		else if(cheer==2) system.playSE("perfect",Vector3.zero);
		else if(cheer==3) system.playSE("great",Vector3.zero);

		yield return new WaitForSeconds(1);
		rewarding=false;
	}
	/// <summary>
	/// Holds message pages back for t seconds of scaled time.
	/// </summary>
	public IEnumerator wasteTime(float t)
	{	rewarding=true;
		yield return new WaitForSeconds(t);
		rewarding=false;
	}
	/// <summary>
	/// Positions are GUI pixels, written into the particle's initialPos.
	/// </summary>
	public void attention(int x,int y)
	{
		var at=(GameObject)Instantiate(attentionParticle);
		((dynamic)at.GetComponent("GUIParticle")).initialPos[0]=x;
		((dynamic)at.GetComponent("GUIParticle")).initialPos[1]=y;
	}
	/// <summary>
	/// Turns the glow on three times at 0.1-second steps, 0.6 seconds in all, and ends with it off.
	/// </summary>
	public IEnumerator shakeMessage()
	{
		realtimeMessageShake=1;
		yield return new WaitForSeconds(0.1f);
		realtimeMessageShake=0;
		yield return new WaitForSeconds(0.1f);
		realtimeMessageShake=1;
		yield return new WaitForSeconds(0.1f);
		realtimeMessageShake=0;
		yield return new WaitForSeconds(0.1f);
		realtimeMessageShake=1;
		yield return new WaitForSeconds(0.1f);
		realtimeMessageShake=0;
	}
	/// <summary>
	/// At capacity the oldest entry is popped, so the stack holds at most stuckedMessageMax+1
	/// entries. Every row is reset to index-1, so the newest starts at -1 and Update slides each
	/// entry down one slot. lastStucked restarts at 4 seconds.
	/// </summary>
	public void addStuck(string st)
	{	if(stuckedMessage.length >=stuckedMessageMax+1) stuckedMessage.Pop();
		stuckedMessage.Unshift(new Array(new object[]{st,0}));
		for(var i=0;i<stuckedMessage.length;i++){
			((Array)stuckedMessage[i])[1]=i-1;
		}
		lastStucked=4;
	}
	/// <summary>
	/// Plays the explosion effect and sound at a world position.
	/// </summary>
	public void explode(Vector3 pos)
	{	Instantiate(explosion,pos,Quaternion.identity);
		system.playSE("lightning",pos);
	}
	/// <summary>
	/// Called by modifyMoney and charge at bottom centre, 100 pixels above the bottom edge.
	/// </summary>
	public void showChargeParticle(int x,int y)
	{	var charge=(GameObject)Instantiate(chargeParticle);
		((dynamic)charge.GetComponent("GUIParticle")).initialPos[0]=x;
		((dynamic)charge.GetComponent("GUIParticle")).initialPos[1]=y;
	}
	/// <summary>
	/// Draws five shadow copies, at the four diagonal 1-pixel offsets and at (+2,+2), under the
	/// main label to give an outline.
	/// </summary>
	public void outlineLabel(Rect rec,string st)
	{
		GUI.Label(new Rect(rec.x+1,rec.y+1,rec.width,rec.height),st,GUI.skin.FindStyle("messageShadow"));
		GUI.Label(new Rect(rec.x-1,rec.y+1,rec.width,rec.height),st,GUI.skin.FindStyle("messageShadow"));
		GUI.Label(new Rect(rec.x+1,rec.y-1,rec.width,rec.height),st,GUI.skin.FindStyle("messageShadow"));
		GUI.Label(new Rect(rec.x-1,rec.y-1,rec.width,rec.height),st,GUI.skin.FindStyle("messageShadow"));
		GUI.Label(new Rect(rec.x+2,rec.y+2,rec.width,rec.height),st,GUI.skin.FindStyle("messageShadow"));					
		GUI.Label(rec,st,GUI.skin.FindStyle("message"));
	}
}
