/*
 * Runs the intro: two panning images with fades and outlined subtitles, then a prompt asking
 * whether to start with a guide. Update advances one shared timer, firstOPGTime, and lets a key
 * press skip ahead. OnGUI reads that timer each frame to choose which picture, fade and subtitle
 * to draw. Ending the sequence sets wantTute, which shows the prompt. Both answers schedule the
 * system object's newGame; answering No first runs skipTute, which grants the tutorial's rewards
 * and flags directly.
 */
using UnityEngine;

[System.Serializable]
public class openingCG : MonoBehaviour
{
	
	public Texture[] openingGraphics;
	public GUISkin menuSkin;
	public GUISkin subtitle;
	
	public Texture[] firstOPG;
	public bool showFirstOPG;
	public float firstOPGTime;
	public Texture blackOut;
	
	public bool wantTute;
	/// <summary>
	/// Cached in Start and used by skipTute; newGame looks the component up again instead.
	/// </summary>
	public dynamic system;
	
	public void Start()
	{
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public void Update()
	{	
		if(showFirstOPG==true)
		{
			firstOPGTime+=Time.deltaTime;
			
			// A key press before 10 seconds skips the first image by jumping straight to the
			// second at 10. At or after 10, a key press or reaching 25 ends the intro.
			if((Input.anyKeyDown||firstOPGTime>=25)&&firstOPGTime<10)
				firstOPGTime=10;
			else if(Input.anyKeyDown||firstOPGTime>=25)
			{
				firstOPGTime=25;
				// Hides the intro and shows the guide prompt in the same step, so OnGUI moves
				// directly from one to the other.
				wantTute=true;
				showFirstOPG=false;
			}
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = menuSkin;
		if(showFirstOPG==true)
		{
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			
			//Fading IN
			if(firstOPGTime<1)
			{
				Color fade = GUI.color;
				// The black overlay's alpha equals the elapsed time here, so it goes from
				// transparent to opaque during the first second.
				fade.a=firstOPGTime;
				GUI.color = fade;
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
			}
			//Add 1: Fading OUT
			else if(firstOPGTime<10&&firstOPGTime>=1)
			{
				// The image is drawn 2.08 screen heights wide and slides left over 9 seconds.
				// Example: for an 800x600 screen, the image is 1248 wide with 448 of overflow. At
				// t=5.5 the progress is 0.5, so x=-224.
				GUI.DrawTexture(new Rect(-1*((Screen.height*2.08f-Screen.width)*((firstOPGTime-1)/9)),0,Screen.height*2.08f,Screen.height),firstOPG[0]);
				if(firstOPGTime<2)//kuro
				{
					Color fade = GUI.color;
					// The black overlay's alpha falls from 1 at t=1 to 0 at t=2, revealing the
					// first image.
					fade.a=1-(firstOPGTime-1);
					GUI.color = fade;
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
				}
			}
			//Add 2: Fading IN
			else if(firstOPGTime<20&&firstOPGTime>=10)
			{
				// Pans the opposite way to the first image, from -overflow at t=10 back to x=0 at
				// t=20.
				GUI.DrawTexture(new Rect(-1*((Screen.height*2.08f-Screen.width)*(1-(firstOPGTime-10)/10)),0,Screen.height*2.08f,Screen.height),firstOPG[1]);
			}
			//Add 2: Stay wait
			else if(firstOPGTime<25&&firstOPGTime>=20)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.height*2.08f,Screen.height),firstOPG[1]);
				if(firstOPGTime>23)//kuro
				{
					Color fade = GUI.color;
					// The alpha rises from 0 at t=23, darkening the held image before the prompt
					// appears.
					fade.a=firstOPGTime-23;
					GUI.color = fade;
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackOut);
			}

			GUI.EndGroup();
			
			GUI.skin = subtitle;
			// The fade branches leave GUI.color translucent, so alpha is reset to full before the
			// subtitles are drawn.
			int a = 1;
			Color textColor = GUI.color;
			textColor.a = a;
			GUI.color = textColor;
			if(firstOPGTime>=1)
			{
				if(firstOPGTime<10&&firstOPGTime>=1)
					dropText(new Rect(Screen.width*0.5f-150,Screen.height-50,300,30),"I bought a dream house with a garden!");
				else if(firstOPGTime<15)
					dropText(new Rect(Screen.width*0.5f-150,Screen.height-50,300,30),"But now it's gone...");
				else if(firstOPGTime<20)
					dropText(new Rect(Screen.width*0.5f-150,Screen.height-50,300,30),"All I have left is the garden and no money");
			}
		}
		if(wantTute==true)
		{
			GUI.Box(new Rect(Screen.width*0.5f-150,Screen.height*0.5f-50,300,100),"Do you want to start the game with a guide?");
			if(GUI.Button(new Rect(Screen.width*0.5f-140,Screen.height*0.5f,200,30),"Yes (Recommended)")){
				// The short delay means newGame runs after this GUI pass. After No, it also runs
				// after skipTute has already changed the system.
				Invoke("newGame",0.01f);
				wantTute=false;
			}
			if(GUI.Button(new Rect(Screen.width*0.5f+60,Screen.height*0.5f,80,30),"No")){
				Invoke("newGame",0.01f);
				// Grants what the guide would have given: the ice cube recipe, a maker machine,
				// every tutorial progress flag and 150 money.
				skipTute();
				wantTute=false;
			}
		}
	}
	//Drop Text plate with shadow
	public void dropText(Rect rec, string s)
	{
		// Seven copies in the skin's "black" style are drawn offset by one or two pixels around
		// rec to make an outline. The "white" label goes last so it sits on top.
		GUI.Label(new Rect(rec.x + 1, rec.y+0, rec.width, rec.height),s,GUI.skin.FindStyle("black"));
		GUI.Label(new Rect(rec.x + 1, rec.y+1, rec.width, rec.height),s,GUI.skin.FindStyle("black"));
		GUI.Label(new Rect(rec.x + 0, rec.y+1, rec.width, rec.height),s,GUI.skin.FindStyle("black"));	
		GUI.Label(new Rect(rec.x - 1, rec.y-0, rec.width, rec.height),s,GUI.skin.FindStyle("black"));
		GUI.Label(new Rect(rec.x - 1, rec.y-1, rec.width, rec.height),s,GUI.skin.FindStyle("black"));
		GUI.Label(new Rect(rec.x - 0, rec.y-1, rec.width, rec.height),s,GUI.skin.FindStyle("black"));	
		GUI.Label(new Rect(rec.x + 2, rec.y+2, rec.width, rec.height),s,GUI.skin.FindStyle("black"));
		GUI.Label(rec,s,GUI.skin.FindStyle("white"));
	}
	
	public void newGame()
	{
		((dynamic)GameObject.Find("system").GetComponent("system")).newGame();
	}
	
	public void skipTute()
	{
		system.addStorage("recipe","iceCube",1);
		system.addStorage("machine","maker",1);
		system.flag.Add("firstDay");
		system.flag.Add("pushPadIsOut");
		system.flag.Add("pushPadClicked");
		system.flag.Add("makerIsRightClicked");
		system.flag.Add("showStorageC01");
		system.flag.Add("showStorageC02");
		system.flag.Add("showStorageC03");
		system.flag.Add("showStorageC04");
		system.flag.Add("showStorageC05");
		system.flag.Add("showStorageC06");
		system.flag.Add("showStorageC07");
		system.flag.Add("showStorage");
		system.flag.Add("pushPadIsOut");
		system.flag.Add("madeSomeMoney");
		system.flag.Add("iceCubeIsSold");
		system.flag.Add("showStorage");
		system.flag.Add("showStore");
		system.flag.Add("showNews");
		system.flag.Add("iceCubeIsMade");
		system.flag.Add("iceCubeIsSet");
		system.flag.Add("iceCubeIsReady");
		system.flag.Add("very first day");
		system.flag.Add("makerIsPlaced");
		system.flag.Add("got100dollars");
		system.flag.Add("storeButtonPushed");
		system.flag.Add("soldWater");
		system.flag.Add("iceCubeIsReady");
		system.flag.Add("newsButtonPushed");
		system.flag.Add("storageButtonPushed");
		system.flag.Add("piggyIsClicked");
		system.flag.Add("checkWealth");
		system.flag.Add("makerIsReady");
		system.flag.Add("storageIsPut");
		system.flag.Add("meteoriteLanded");
		// Sets the money outright instead of adding to it.
		system.money=150;
	}
}
