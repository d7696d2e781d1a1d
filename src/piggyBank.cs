/*
 * Runs the piggy bank, which collects the player's money in parts until the current house level's
 * price is reached, then upgrades the house. Awake pulls the price for system.houseLevel,
 * activates the matching house object and derives the bank's display size from how full it is.
 * Update handles hover and click to open an invest window, which OnGUI draws. Its button calls
 * upgrade, which moves money in, raises the level when full and, at level 4, triggers the final
 * meteor. save and load keep only the money inside, then redo Awake's setup from the loaded
 * values.
 */
using UnityEngine;

[System.Serializable]
public class piggyBank : MonoBehaviour
{
	public dynamic fieldGUI;
	public Rect windowRect;
	public GameObject model;
	public GUISkin menuSkin;
	public bool showWindow;
	public int moneyToInvest;
	public dynamic system;
	public int moneyInside;
	public Transform piggyPoint;
	public int housePrice;
	public GameObject[] houseObject;
	public float piggyScale;
	public GameObject explosion;
	public GameObject finalMeteo;
	public bool firstDay;

	public void Awake()
	{
		fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
		system=fieldGUI.system;
		housePrice=system.housePrice[system.houseLevel];
		changeHouse();
		// Grows from 0.6 when empty toward 1.6 when full. Example: 50 inside at a price of 200
		// gives 0.85.
		piggyScale=0.6f+(moneyInside*1.0f)/housePrice;
	}
	public void beginDay()
	{
	// Until the system has the "firstDay" flag, the bank is shrunk to nothing and Update and OnGUI
	// ignore it.
	if(!system.checkFlag("firstDay")){
		firstDay=true;
		piggyPoint.localScale=Vector3.zero;
		} else firstDay=false;
		if(system.houseLevel>=4)finalMeteo.active=true;
		else finalMeteo.active=false;
	}
	public void Update ()
	{
		if(Time.timeScale==0||fieldGUI.mouseIsOccupied||firstDay) return;
		
		Vector3 p = Input.mousePosition;
		Vector3 a = Camera.main.WorldToScreenPoint(transform.position);
		float magStart = ((Vector2)(a-p)).magnitude;
		// The bank is hovered when the cursor lies within 100 pixels times its scale of its
		// projected screen position.
		if(magStart<100*piggyScale){
			model.renderer.material.SetColor("_DiffuseColor",new Color(0.9f,0.6f,0.6f));
			if(showWindow==false){
				if(Input.GetButtonDown("Fire1")){
				housePrice=system.housePrice[system.houseLevel];
				moneyToInvest=0;
				showWindow=true;
				Vector3 w = Camera.main.WorldToScreenPoint(transform.position);
				// Mouse and world-to-screen coordinates count y from the bottom, while GUI rects
				// count from the top.
				w.y = Screen.height - w.y;
				// The 155/105 margins are half the 300x200 window plus 5 pixels, keeping the
				// window on screen.
				w.x = Mathf.Clamp(w.x,155,Screen.width-155);
				w.y = Mathf.Clamp(w.y,105,Screen.height-105);
				windowRect = new Rect(w.x-150,w.y-100,300,200);
				if(system.checkFlag("piggyIsClicked")==false){
				system.flag.Add("piggyIsClicked");
				fieldGUI.message.Add("Hi, I'm a Piggy Bank!.","You can click on me to invest money to upgrade the house.","I'm doing this, so that you don't need to pay all at once!");
				}
				}
			}
		}else{
			model.renderer.material.SetColor("_DiffuseColor",new Color(0.8f,0.8f,0.8f));
		}
		// The && binds first: the window closes when it is open and the mouse leaves it, or on any
		// right click.
		if(showWindow&&windowRect.Contains(fieldGUI.mousePos)==false||Input.GetButtonDown("Fire2"))showWindow=false;
		if(piggyPoint.localScale.x!=piggyScale){
			// Eases toward piggyScale at one unit per second, so size changes after investing are
			// animated.
			piggyPoint.localScale = Vector3.MoveTowards(piggyPoint.localScale, Vector3.one * piggyScale, Time.deltaTime);
		}

	}
	public void OnGUI()
	{	
		if(Time.timeScale==0||fieldGUI.mouseIsOccupied||firstDay) return;
		
		GUI.skin = menuSkin;
		if(showWindow)GUI.Window (0, windowRect, window,"Invest Money");
	}
	public void window(int id)
	{
		if(system.houseLevel<4){ 
			int maxInvest=system.money;
			
			// The slider allows up to the smaller of the player's money and what is still missing.
			// Example: 80 money, price 200 and 150 inside gives a maximum of 50.
			maxInvest=Mathf.Clamp(maxInvest,0,housePrice-moneyInside);
			GUI.Label(new Rect(10,35,200,30),"Money Inside: $"+moneyInside,GUI.skin.FindStyle("windowLabel"));
			GUI.Label(new Rect(10,65,200,30),"+ $"+moneyToInvest,GUI.skin.FindStyle("windowLabel"));
			moneyToInvest=(int)GUI.HorizontalSlider(new Rect(20,windowRect.height*0.5f-10,windowRect.width-40,20),moneyToInvest,0,maxInvest);
			GUI.Label(new Rect(10,windowRect.height*0.5f+15,200,30),"Money Needed: $"+((housePrice-moneyInside)-moneyToInvest),GUI.skin.FindStyle("windowLabel"));
			
			if(GUI.Button(new Rect(windowRect.width-90,windowRect.height-40,80,30),"Invest!")){
				upgrade();
				showWindow=false;
			}
		}else{
			GUI.Label(new Rect(10,40,200,60),"I can't upgrade your house anymore...\nIt's already the biggest on the planet!",GUI.skin.FindStyle("windowLabel"));
		}
	}
	public void upgrade()
	{
		moneyInside=moneyInside+moneyToInvest;
		if(moneyInside>=housePrice){ 
			system.playSE("explosion",transform.position);
			system.houseLevel=system.houseLevel+1;
			// The house swap is delayed slightly, while the explosions spawned below happen at
			// once.
			Invoke("changeHouse",0.3f);
			// The bank is emptied on upgrade; the slider limit keeps the amount inside from
			// exceeding the price.
			moneyInside=0;
			Instantiate(explosion,transform.position,Quaternion.identity);
			Instantiate(explosion,houseObject[0].transform.position,Quaternion.identity);
			((dynamic)Camera.main.GetComponent("cameraController")).shaking=((dynamic)Camera.main.GetComponent("cameraController")).shaking+2;
			
		}
		// Charges the player the invested amount whether or not the upgrade happened.
		fieldGUI.modifyMoney(moneyToInvest*-1);
		piggyScale=0.6f+(moneyInside*1.0f)/housePrice;
		if(system.houseLevel>=4){
			fieldGUI.message.Add("Congratulations! You have the biggest house on the planet!");
		Invoke("throwMeteo",1);}
	}
	public void throwMeteo()
	{
		finalMeteo.active=true;
		system.playSE("explosion",transform.position);
		// Starts the pause coroutine on fieldGUI, since wasteTime is one of its methods.
		fieldGUI.StartCoroutine(fieldGUI.wasteTime(1));
		fieldGUI.message.Add("Wow what was that!? The sound came from the End of Planet...");

	}
	public void changeHouse()
	{
		for(int a=0;a<houseObject.Length;a++)
		{
			if(a==system.houseLevel){
				houseObject[a].SetActiveRecursively(true);
			}else{
				houseObject[a].SetActiveRecursively(false);
			}
		}
	}
public void save()
{
	system.saveData("piggyInside",moneyInside);
}
public void load()
{
	// Finds the system directly instead of through fieldGUI, so it works even before Awake has
	// run.
	system=GameObject.Find("system").GetComponent("system");
	Debug.Log(system.checkSave("piggyInside","int"));
	moneyInside=system.loadData("piggyInside","int");
	// Awake's setup again, so the price, the house and the bank's size follow the level and money
	// just loaded.
	Awake();
}
}
