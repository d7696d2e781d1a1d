/*
 * Builds and draws an end-of-day chart of earnings against losses for seven days, and grants a
 * bonus item when the day made a profit. activateEndOfDay copies the day's figures from the sun
 * and system components found in Start. It then appends an [earned, lost] pair to
 * system.saleRecord, picks a pixel scale and gridline step, labels the days and pays the bonus.
 * Update grows the bars toward their targets while fieldGUI.itsEndOfDay is set, and displayGraph
 * draws them with immediate-mode GUI calls. activateEndOfDay has to run first, because both Update
 * and displayGraph read the bars it creates.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;
[System.Serializable]
public class graph : MonoBehaviour
{
	public int day;
	public string week;
	/// <summary>
	/// Typed dynamic, so members such as sun.day are resolved only at runtime, and a missing member
	/// throws only when it is read.
	/// </summary>
	public dynamic sun;
	public dynamic system;
	public dynamic fieldGUI;

	public int currentMoney;
	public int beginningMoney;
	public int moneySpent;
	public int moneyEarned;
	public int electricityFee;
	public int otherFee;
	public int totalMoneyLost;

	/// <summary>
	/// Frame time from the activateEndOfDay call, kept as a fixed per-frame step for the bar
	/// animation in Update.
	/// </summary>
	public float tempDelta;

	public Rect graphRect;
	/// <summary>
	/// Seven [earned, lost] pairs holding the bar heights currently drawn, in pixels.
	/// </summary>
	public Array currentLength=new Array();
	/// <summary>
	/// Pixels per dollar. It is 1 unless the largest recorded value exceeds graphRect.height-10.
	/// </summary>
	public float graphRatio;
	public string[] days=new string[7];

	public Texture lineTex;
	/// <summary>
	/// Dollar gap between gridlines, chosen as 1, 2.5 or 5 times a power of ten.
	/// </summary>
	public int lineSpace;
	public int lineNum;

	public Texture bonusTex;
	public string bonusItem;
	public int bonusNum;


	public void Awake()
	{

	}

	public void Start ()
	{
		// Components are looked up by type name; if an object is absent, Find returns null and the
		// call throws.
		sun=GameObject.Find("sunBall").GetComponent("sunLight");
		system=GameObject.Find("system").GetComponent("system");
		fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");

		graphRect=new Rect(0,0,500,200);
	}

	public void activateEndOfDay()
	{
		tempDelta=Time.deltaTime;

		day=sun.day;
		week=sun.week;
		currentMoney=system.money;
		beginningMoney=system.beginningMoney;
		moneySpent=system.moneySpent;
		moneyEarned=system.moneyEarned;
		electricityFee=(int)system.electricityFee;
		otherFee=system.otherFee;
		// Total loss is the money spent plus both fees.
		totalMoneyLost=moneySpent+electricityFee+otherFee;

		currentLength.Clear();
		while(system.saleRecord.length>6) system.saleRecord.RemoveAt(0);
		system.saleRecord.Add(new Array(moneyEarned,totalMoneyLost));

		
		var maxValue=0;
		// Reads entries 0 to 6, so saleRecord must already hold seven entries here.
		for(var i=0;i<7;i++)
		{
			currentLength.Add(new Array(0,0));

			if(system.saleRecord[i][0]>maxValue) maxValue=system.saleRecord[i][0];
			if(system.saleRecord[i][1]>maxValue) maxValue=system.saleRecord[i][1];
		}
		// For example, a peak of 380 gives 190/380 = 0.5, so the tallest bar stays 190 px high.
		if(maxValue>graphRect.height-10) graphRatio=(graphRect.height-10)/maxValue;
		else graphRatio=1;
		// Small peaks are raised to 190 so the gridline step still fits the full plot height.
		if(maxValue<graphRect.height-10) maxValue=(int)(graphRect.height-10);
		// With maxValue 190, average is 47, which matches no band at power 1; at power 10 it falls
		// in the band from 37.5 up to 75, so lineSpace is 50.
		var average=maxValue/4;		
		var levelFound=false;
		var searchPlace=1;
		var searchLevel=0;
		while(!levelFound)
		{
			var power=Mathf.Pow(10,searchLevel);
			if((average>=0.75*searchLevel)&&(average<1.125*power)) {lineSpace=(int)(1*power);levelFound=true;break;}
			if((average>=1.125*searchLevel)&&(average<3.75*power)) {lineSpace=(int)(2.5*power);levelFound=true;break;}
			if((average>=3.75*searchLevel)&&(average<7.5*power)) {lineSpace=(int)(5*power);levelFound=true;break;}
			searchLevel++;
		}
		lineNum=4;
		
		// Labels the seven days before the current one, oldest first.
		for(var i=0;i<7;i++)	days[i]=getDow(day-(7-i));

		Debug.Log(" day:"+day+" date:"+week+" currentMoney:"+currentMoney+" beginningMoney:"+beginningMoney+" moneySpent:"+moneySpent+" moneyEarned:"+moneyEarned
			+" electricityFee:"+electricityFee+" otherFee:"+otherFee+" totalMoneyLost:"+totalMoneyLost+" saleRecordLength:"+system.saleRecord.length+" currentLength:"+currentLength.length);



		//bonus
		var tempBonus=moneyEarned-totalMoneyLost;
		// A net of 50 gives 1. A net of 1234 gives 12*10 = 120, which the tiers below turn into 12
		// silver.
		if(tempBonus<=0) bonusNum=0;
		else if(tempBonus<100) bonusNum=1;
		else bonusNum=Mathf.FloorToInt(tempBonus/100)*10;

		if(bonusNum>0)
		{
			var bonusTimes=0;
			if(bonusNum<100) {bonusItem="copper";bonusTimes=1;}
			else if(bonusNum<1000) {bonusItem="silver";bonusTimes=10;}
			else if(bonusNum<10000) {bonusItem="gold";bonusTimes=100;}
			else if(bonusNum<100000) {bonusItem="platinum";bonusTimes=1000;}
			else {bonusItem="antimatter";bonusTimes=10000;}
			// Divides by the tier's multiplier so the stored count is in units of that item.
			bonusNum=bonusNum/bonusTimes;
			bonusTex=system.getObject("item",bonusItem,"icon");
			system.addStorage("item",bonusItem,bonusNum);
		}
	}

	public void Update()
	{
		if(fieldGUI.itsEndOfDay)
		{
			for(var i=0;i<7;i++)
			{
				// Each bar moves toward its scaled target by the same fixed step every frame.
				currentLength[i][0]=Mathf.MoveTowards(currentLength[i][0],system.saleRecord[i][0]*graphRatio,tempDelta*50);
				currentLength[i][1]=Mathf.MoveTowards(currentLength[i][1],system.saleRecord[i][1]*graphRatio,tempDelta*50);
			}
		}
	}

	public void displayGraph()
	{
		GUI.BeginGroup (new Rect (20,+(Screen.height-300), graphRect.width+200, graphRect.height+50));
		for(var i=0;i<lineNum;i++)
		{
			// Gridline i sits i*lineSpace dollars above a baseline 10 px above the plot's bottom.
			GUI.DrawTexture(new Rect(10,graphRect.height-10-i*lineSpace*graphRatio-5,560,20),lineTex);
			GUI.Label(new Rect(570,graphRect.height-10-i*lineSpace*graphRatio-10,100,25),"$"+lineSpace*i);
		}


		for(var i=0;i<7;i++)
		{
			// The net bar's height is the gap between the animated earned and lost heights; below
			// 15 px, including negatives, a 15 px stub is drawn instead.
			var temp=(int)(currentLength[i][0]-currentLength[i][1]);
			if(temp>=15)GUI.Box(new Rect (80*i,graphRect.height-temp, 60, temp), "", GUI.skin.FindStyle("netgain"));
			else GUI.Box(new Rect(80*i,graphRect.height-15,60,15),"",GUI.skin.FindStyle("netgain"));

			// Each 80 px column holds a 60 px net bar, with 20 px earned and loss bars inside it
			// at offsets 5 and 25.
			if(currentLength[i][0]>=15)GUI.Box(new Rect(80*i+5, graphRect.height-currentLength[i][0],20,currentLength[i][0]),"",GUI.skin.FindStyle("earnt"));
			else GUI.Box(new Rect(80*i+5,graphRect.height-15,20,15),"",GUI.skin.FindStyle("earnt"));

			if(currentLength[i][1]>=15)GUI.Box(new Rect(80*i+25, graphRect.height-currentLength[i][1],20,currentLength[i][1]),"",GUI.skin.FindStyle("loss"));
			else GUI.Box(new Rect(80*i+25,graphRect.height-15,20,15),"",GUI.skin.FindStyle("loss"));

			GUI.Label(new Rect(80*i+2,graphRect.height+5,50,25),days[i]);
		}
		GUI.EndGroup();

		//////////////////////////////////graph

		GUI.Box (new Rect (40,+(Screen.height-50),100,30), "Earned", GUI.skin.FindStyle("earnt"));
		// Legend boxes reuse the bar styles, so the colours match.
		GUI.Box (new Rect (145,+(Screen.height-50),100,30), "Loss", GUI.skin.FindStyle("loss"));
		GUI.Box (new Rect (250,+(Screen.height-50),100,30), "Net Gain", GUI.skin.FindStyle("netgain"));
		
		if(bonusNum>0)
		{
			GUI.DrawTexture(new Rect(Screen.width-200,Screen.height-300,150,150),bonusTex);
			GUI.Label(new Rect(Screen.width-150,Screen.height-145,200,30),"Bonus x"+bonusNum);
		}
	}

	/// <summary>
	/// For day 10, dayNumber 3 becomes 3-7 = -4, then 3 after the +7, giving WED. Results outside 0
	/// to 6 are shown as numbers.
	/// </summary>
	public string getDow(int dayNumber)
	{
		var _day=dayNumber-7*Mathf.FloorToInt(day/7);//int
		string _text;//string
		if(_day<0)_day+=7;
		switch (_day) {
			case 0:
				_text="SUN";
				break;
			case 1:
				_text="MON";
				break;
			case 2:
				_text="TUE";
				break;
			case 3:
				_text="WED";
				break;
			case 4:
				_text="THU";
				break;
			case 5:
				_text="FRI";
				break;
			case 6:
				_text="SAT";
				break;
			default:
				_text=""+_day;
				break;
		}
		return _text;
	}
}
