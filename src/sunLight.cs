/*
 * Runs a day-night clock and the daily weather for a field scene. Awake caches the system,
 * fieldGUI, recipeData and music components by object name, and Start derives hps and finds the
 * hazards parent. Update then moves time forward, rotates and tints the sun, ambient light, sky
 * and bloom, opens or closes the gates, and sends endOfDay to the GUI once time passes oneday.
 * beginDay resets the clock, counts the day on system, rolls the weather and starts Invoke chains
 * that spawn hazards under hazards. Every call to those other components is late-bound on
 * object-typed fields.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class sunLight : MonoBehaviour {
	
	/// <summary>
	/// Clock in hours: 6 at the start of a day, and back to 0 when it passes oneday.
	/// </summary>
	public float time;
	public string niceTime;
	
	/// <summary>
	/// Real seconds that one full oneday of clock time should last; Start divides by it.
	/// </summary>
	public float howManySeconds;
	
	/// <summary>
	/// Clock hours added per real second; while it is 0 the clock stands still.
	/// </summary>
	public float hps;
	
	
	/// <summary>
	/// Last hour of the daylight branch in Update, and the divisor in the sun-angle formula.
	/// </summary>
	public int daytime;
	
	public int oneday;
	
	public string week;
	public int day;
	
	public float sunMax;
	
	public Light sun;
	
	public float timeRatio;

	public bool pause;
	
	public GameObject skyModel;
	
	public bool gateOpen;
	
	public ParticleEmitter rain;
	public bool rainy;
	public GameObject rainCloud;
	public GameObject fieldCollider;
	
	public bool thundery;
	public GameObject meteorite;
	public GameObject gale;
	public GameObject sandVortex;
	public GameObject thunder;
	public GameObject thunderLight;
	public GameObject sunLeaf;
	public GameObject coconut;
	public GameObject bin;
	public GameObject nail;
	
	/// <summary>
	/// Indices 0 to 3 are daylight targets and index 4 is added to the sky tint, so at least five
	/// entries are needed.
	/// </summary>
	public Color[] skyColors;
	
	public Color currentColor;
	
	public GameObject sunBloom;
	
	public GameObject butterfly;
	public GameObject insect;
	
	public object ambientSound;
	public Transform hazards;
	
	public object BGM;
	
	public string todaysWeather;
	/// <summary>
	/// Integer-divided by 4 in beginDay: values 0 to 3 leave about a 90% rain chance, and 4 or more
	/// stops rain.
	/// </summary>
	public int noRain;
	
	public object fieldGUI;
	public object system;
	public object recipeData;
	
	
	
	/// <summary>
	/// Without a "system" object the component destroys its own GameObject, and every late-bound
	/// field stays null.
	/// </summary>
	public virtual void  Awake (){
		
		if(GameObject.Find("system")){
			system = GameObject.Find("system").GetComponent("system");
			fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
			ambientSound = GameObject.Find("ambientSound").GetComponent("music");
			BGM = GameObject.Find("BGM").GetComponent("music");
		}else{
			Destroy(gameObject);	
		}
	}
	
	
	
	public virtual void  Start (){
		
		// Hours per real second: with oneday 24 and howManySeconds 720, hps is about 0.033.
		hps = UnityBuiltins.parseFloat(oneday) / howManySeconds;
		
		fieldCollider = GameObject.Find("fieldCollider");
		
		hazards = GameObject.Find("hazards").transform;
		
	}
	
	
	public virtual void  Update (){
		// Paused or slowed time freezes the clock, the lighting and the gate checks alike.
		if(pause || Time.timeScale < 1) return;;
		
		time += Time.deltaTime * hps;
		// The wrap frame only resets the clock and notifies the GUI, so no lighting runs while
		// time is 0.
		if(time > oneday){time = 0;
			GameObject.Find("GUI").SendMessage("endOfDay");
			return;
		}
		
		// eulerAngles.z is reported in the range 0 to 360, so this zeroes the z rotation on every
		// frame that reaches it.
		if(transform.localRotation.eulerAngles.z < 360){
			var rot = transform.localRotation;
			var eu = rot.eulerAngles;
			eu.z = 0;
			rot.eulerAngles = eu;
			transform.localRotation = rot;
		}
		
		
		
		if(time >= 6 && time <= daytime){
			
		var dayRot = transform.localRotation;
		// The divisor is daytime, not daytime minus 6: with daytime 18 the angle is about 69.9 at
		// hour 6 and about -10.1 at hour 15.
		dayRot.eulerAngles = new Vector3(0,0,70 - 160 * ((time-6+0.01F)/daytime));
		transform.localRotation = dayRot;
		
		
			// Each band eases the sun colour toward its target by at most 0.5 per channel per
			// second, so the change is gradual.
			if(time<10){
				currentColor =
				moveColorTowards(
				sun.color, skyColors[0],	
					Time.deltaTime * 0.5F);
			}else if(time < 16){
				currentColor =
				moveColorTowards(
				sun.color, skyColors[1],	
					Time.deltaTime * 0.5F);
			}else if(time < daytime-1){
				currentColor =
				moveColorTowards(
				sun.color, skyColors[2],	
					Time.deltaTime * 0.5F);
			}else{
				currentColor =
				moveColorTowards(
				sun.color, skyColors[3],	
					Time.deltaTime * 0.5F);
			}
				
			sun.intensity = Mathf.MoveTowards(sun.intensity, sunMax, Time.deltaTime * 0.3F);
			
		RuntimeServices.SetProperty(BGM, "fadeOut", false);
			
		}else{
			var nightRot = transform.localRotation;
			// Night swing is inversely proportional to time: at 21 the angle is -(6*2) = -12
			// degrees, at 42 it is -6. 42/time is integer-by-float division, so it stays
			// fractional. The frame of the midnight wrap returns before this, so time is never 0
			// here.
			nightRot.eulerAngles = Vector3.forward * -(6 * (42/time));
			transform.localRotation = nightRot;
			RuntimeServices.SetProperty(BGM, "fadeOut", true);
			
			sun.intensity = Mathf.MoveTowards(sun.intensity, 0, Time.deltaTime);
			currentColor =
				moveColorTowards(
				sun.color, Color.black,	
					Time.deltaTime * 0.3F);
		}
		
		// currentColor is applied last, after the branch above has picked a day or night target.
		sun.color = currentColor;
		
		RenderSettings.ambientLight = sun.color;
		// Half of the sun colour plus skyColors[4] gives the sky tint, which the bloom below
		// copies.
		skyModel.renderer.material.color = sun.color * 0.5F + skyColors[4];
		
		
		sunBloom.renderer.material.SetColor("_TintColor", skyModel.renderer.material.color);
		
		var bloomRotation = sunBloom.transform.localRotation;
		// Only the raw quaternion z component is copied; the bloom keeps its own x, y and w.
		bloomRotation.z = transform.localRotation.z;
		sunBloom.transform.localRotation = bloomRotation;
		
		
		// Rain replaces the tinted colours with the grey level of currentColor; the sky is 0.01
		// brighter than the light.
		if(rainy){
				var gr = currentColor.grayscale;
		sun.color = new Color(gr,gr,gr,1);
				
		skyModel.renderer.material.color = new Color(gr+0.01F, gr+0.01F, gr+0.01F, 1);
		
		RenderSettings.ambientLight = new Color(gr,gr,gr,1);
		}
		
		
		
		
		
		// Share of the day since hour 6: with oneday 24 and time 15, (9.001)/18 is about 0.5.
		timeRatio = (time-6+0.001F)/(oneday-6);
		
		getNiceTime();
		
		// gateOpen makes each broadcast fire once per change; from hour 18 up to 21 neither branch
		// runs.
		if(time >= 7 && time < 18 && !gateOpen){
			GameObject.Find("gates").BroadcastMessage("open");
			gateOpen = true;
		}
		else
		if(time >= 21 && gateOpen){
			GameObject.Find("gates").BroadcastMessage("close");
			gateOpen = false;
		}
	}
	
	
	public virtual void beginDay (){
		
		// DontRequireReceiver lets hazards without a beginDay handler pass silently.
		hazards.gameObject.BroadcastMessage("beginDay", SendMessageOptions.DontRequireReceiver);
		
		
		// These cancels stop yesterday's pending rain, thunder, vortex and flash spawns before
		// today's weather is rolled.
		CancelInvoke("placeRainCloud");
		CancelInvoke("placeThunder");
		CancelInvoke("placeSandVortex");
		CancelInvoke("placeThunderLight");
		
		time = 6;
		
		RuntimeServices.SetProperty(system, "day", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(system, "day"), 1));
		day = SystemInt("day");
		
		// Day of week from the integer day: day 9 gives 9 - 7*1 = 2, Tuesday; a negative day
		// yields a negative value and "ERROR".
		day = day - (7 * Mathf.FloorToInt(day/7));
		
		switch (day)
		{
			case 0:
				week = "Sunday";
				break;
			case 1:
				week = "Monday";
				break;
			case 2:
				week = "Tuesday";
				break;
			case 3:
				week = "Wednesday";
				break;
			case 4:
				week = "Thursday";
				break;
			case 5:
				week = "Friday";
				break;
			case 6:
				week = "Saturday";
				break;
			default:
				week = "ERROR";
				break;
		}
		
		
		
		CallMember(ambientSound, "playAS", "sunny");
		CallMember(BGM, "playAS", "sunny");
		RuntimeServices.SetProperty(BGM, "fadeOut", false);
		
		//初日の天気
		if( ! Ask(system, "checkFlag", "very first day") ){
			// The flagged first day starts at hour 8 with hps 0, so Update keeps the clock frozen
			// while it rains, and no cloud is scheduled.
			time = 8;
			hps = 0;
			CallMember(UnityRuntimeServices.GetProperty(system, "flag"), "Add", "very first day");
			
			causeRain();
			
		}else{//通常天気
			
			todaysWeather = "sunny";
			
			
			////////////////インセクト
			for(var fi = 0; fi < SystemInt("fieldWidth"); fi++){
				// The bound is read again on each pass: progress 0.5 gives 3 insect attempts per
				// field.
				for(var i = 0; i < SystemFloat("progress") * 4 + 1; i++){
				placeInsect(fi);
				}
			}
			
			//雨
			if(Random.value >= noRain / 4 + 0.1){
				todaysWeather = "rainy";
				causeRain();
				Invoke("placeRainCloud", 4);
			}
			
			//雷
			if(Random.value >= 0.33 && todaysWeather == "rainy"){
				thundery = true;
				todaysWeather = "thunder";
				
				CallMember(ambientSound, "playAS", "thunder");
				
				// Integer Random.Range excludes its maximum, so the first strike waits 5 to 19
				// seconds.
				Invoke("placeThunder", Random.Range(5,20));
				Invoke("placeThunderLight", Random.Range(3,7));
			}
			
			if(todaysWeather == "sunny"){
				Invoke("placeLeaf", Random.Range(1, 5));
				
				// rain and its flags are only cleared on sunny days, so they stay set from
				// causeRain on the first day.
				rain.emit = false;
				thundery = false;
				rainy = false;
				
				placeButterfly();
				placeButterfly();
				placeButterfly();
			}
			
			
			if(Random.value >= 0.1)
			Invoke("placeMeteorite", Random.Range(10, 30));
			
			if(SystemInt("fieldWidth") >= 3) Invoke("placeGale", Random.Range(5, 20));
			if(SystemInt("fieldWidth") >= 2) Invoke("placeSandVortex", Random.Range(5, 20));
			
			// Coconut, bin and nail counts are attempts; each one is dropped when its spot is
			// refused.
			if(SystemInt("fieldWidth") >= 4)
			for(var i = 0; i < 10; i++) placeCoconut();
			if(SystemInt("fieldWidth") >= 5)
			for(var j = 0; j < 3; j++) placeBin();
			if(SystemInt("fieldWidth") >= 7)
			for(var k = 0; k < 5; k++) placeNail();
		}
	}
	
	
	public virtual void causeRain (){
		rain.emit = true;
			
		rainy = true;
		CallMember(ambientSound, "playAS", "rainy");
		CallMember(BGM, "playAS", "rainy");
					
						
	}
	
	
	public virtual string getNiceTime (){
		var minutes = "00:00";
		
		
		
 		if(time < 10)
		minutes = "0"+ Mathf.FloorToInt(time) + ":" + Mathf.FloorToInt((Mathf.FloorToInt(time*100) - Mathf.FloorToInt(time)*100) * 0.6F).ToString("00");
		else
		minutes = Mathf.FloorToInt(time) + ":" + Mathf.FloorToInt((Mathf.FloorToInt(time*100) - Mathf.FloorToInt(time)*100) * 0.6F).ToString("00");
		
		niceTime = minutes;
		
		// The formatted string is kept only in niceTime; the return value is null.
		return null; 
	}
	
	
	
	public virtual void placeRainCloud (){
		
		if(!rainy) return;;
		
		var pos = Vector2.zero;
		// Integer range from -6 up to fieldWidth*12 - 7, so Round changes nothing.
		pos.x = Mathf.Round(Random.Range(-6,SystemInt("fieldWidth") * 12 - 6));
		pos.y = Mathf.Round(Random.Range(-5,5));
		
		
		// Without the showNews flag, clouds stay in rows -4 to -1.
		if(Ask(system, "checkFlag", "showNews") == false)
		pos.y = Mathf.Round(Random.Range(-4,0));
		
		
		if(Ask(GameObject.Find("GUI").GetComponent("fieldGUI"), "checkPlace", pos.x, pos.y, 2)){
		var spawnedRainCloud = (GameObject)Instantiate(rainCloud, new Vector3(pos.x,3,pos.y), Quaternion.identity);
		spawnedRainCloud.SendMessage("activate");
		spawnedRainCloud.name = "rainCloud";
		spawnedRainCloud.transform.parent = hazards;
		
		CallMember(GameObject.Find("GUI").GetComponent("fieldGUI"), "registerPlace", spawnedRainCloud);
		}else{
			// A refused spot retries in 5 seconds; a placed cloud does not schedule another one.
			Invoke("placeRainCloud", 5);
		}
	}
	
	
	public virtual void placeInsect (int field){
		// Insects for field index fi fall in the strip around (fi+1)*12; with fieldWidth 2 and fi
		// 1, x runs 18 to 29 and is clamped down to 18.
		field += 1;
		var pos = Vector2.zero;
		pos.x = Mathf.Round(Random.Range(field*12-6,field*12+6));
		pos.x = 	Mathf.Clamp(pos.x, -6, SystemFloat("fieldWidth") * 12 - 6);
		pos.y = 	Mathf.Round(Random.Range(-5,5));
		
		
		if(Ask(GameObject.Find("GUI").GetComponent("fieldGUI"), "checkPlace", pos.x, pos.y, 0)){
			var spawned = (GameObject)Instantiate(insect, new Vector3(pos.x,0,pos.y), Quaternion.identity);
			spawned.transform.parent = hazards;
		}

	}
	
	public virtual void placeMeteorite (){
		
		if(SystemInt("fieldWidth") < 2)return;
		
		var pos = Vector3.zero;
		pos.x = Mathf.Round(Random.Range(12, SystemInt("fieldWidth") * 12 - 6));
		pos.y = 100;
		pos.z = Mathf.Round(Random.Range(-5,5));
		
		// A meteoPad object overrides the random x and z but keeps the height of 100.
		if(GameObject.Find("meteoPad")){
		var padPosition = GameObject.Find("meteoPad").transform.position;
		pos.x = padPosition.x;
		pos.z = padPosition.z;
		}
		
		var spawned = (GameObject)Instantiate(meteorite, pos, Quaternion.identity);
		spawned.transform.parent = hazards;
	}
	
	
	public virtual void placeThunder (){
		
		
		if(!rainy)return;
		
		////一瞬の雷エフェクト
		
		var pos = Vector2.zero;
		pos.x = Mathf.Round(Random.Range(-6,SystemInt("fieldWidth") * 12 - 6));
		pos.y = Mathf.Round(Random.Range(-5,5));
		
		if(GameObject.Find("thunderPad")){
		var Tpos = GameObject.Find("thunderPad").transform.position;
		pos.x = Tpos.x;
		// The 2D y becomes the world z, so the pad's z is taken.
		pos.y = Tpos.z;
		}
		
		var spawned = (GameObject)Instantiate(thunder, new Vector3(pos.x,0,pos.y), Quaternion.identity);
		spawned.name = "thunder";
		spawned.transform.parent = hazards;
		
		// Each strike schedules the next one 20 to 39 seconds later and spawns a flash; the chain
		// stops once rainy is false.
		Invoke("placeThunder", Random.Range(20,40));
		
		Instantiate(thunderLight);
	}
	
	
	public virtual void placeThunderLight (){
		if(!rainy)return;
		
		Invoke("placeThunderLight", Random.Range(5,15));
		
		Instantiate(thunderLight);
	}
	
	public virtual void placeGale (){
		
		
		// Cancelling first keeps at most one pending gale; when fieldWidth is under 3 the chain
		// ends here.
		CancelInvoke("placeGale");
		
		if(SystemInt("fieldWidth") < 3)return;
		
		
		
		
		var pos = Vector2.zero;
		pos.x = 30;
		pos.y = Mathf.Round(Random.Range(-5,5));
		
		var spawned = (GameObject)Instantiate(gale, new Vector3(pos.x,3,pos.y), Quaternion.identity);
		spawned.name = "gale";
		spawned.transform.parent = hazards;
	
		Invoke("placeGale", Random.Range(10,30));
		
		
	
	

	}
	
	public virtual void placeLeaf (){
		// The leaf chain stops on the first call after rain starts.
		CancelInvoke("placeLeaf");
		
		if(rainy)return;
		
		var pos = Vector3.zero;
		pos.x = Random.Range(-6, SystemInt("fieldWidth") * 12 - 6);
		pos.z = Random.Range(-5,5);
		
		var spawned = (GameObject)Instantiate(sunLeaf, new Vector3(pos.x,10,pos.z), Quaternion.identity);
		spawned.name = "sunLeaf";
		spawned.transform.parent = hazards;
		
		Invoke("placeLeaf", Random.Range(5,20));
		
	}
	
	
	public virtual void placeSandVortex (){
		// The vortex only spawns at x 6 to 17, which is why fieldWidth 2 is required, and it
		// repeats every 60 to 119 seconds.
		CancelInvoke("placeSandVortex");
		
		if(SystemInt("fieldWidth") < 2)return;
		
		var pos = Vector2.zero;
		
		pos.x = Random.Range(6, 18);
		pos.y = Random.Range(-5,5);
		
		var spawned = (GameObject)Instantiate(sandVortex, new Vector3(pos.x,0.084F,pos.y), Quaternion.identity);
		spawned.name = "sandVortex";
		spawned.transform.parent = hazards;
		
		Invoke("placeSandVortex", Random.Range(60,120));
	}
	
	
	
	public virtual void placeCoconut (){
		var pos = Vector2.zero;
		pos.x = Mathf.Round(Random.Range(30,42));
		pos.y = Mathf.Round(Random.Range(-5,5));

		
		if(Ask(GameObject.Find("GUI").GetComponent("fieldGUI"), "checkPlace", pos.x, pos.y, 0)){
			var spawned = (GameObject)Instantiate(coconut, new Vector3(pos.x,0,pos.y), Quaternion.identity);
			spawned.transform.parent = hazards;
			CallMember(fieldGUI, "registerPlace", spawned);
		}
		
	}
	
	
	
	public virtual void placeBin (){
		var pos = Vector2.zero;
		pos.x = Mathf.Round(Random.Range(42,54));
		pos.y = Mathf.Round(Random.Range(-5,5));

		
		if(Ask(GameObject.Find("GUI").GetComponent("fieldGUI"), "checkPlace", pos.x, pos.y, 0)){
			var spawned = (GameObject)Instantiate(bin, new Vector3(pos.x,0,pos.y), Quaternion.identity);
			spawned.transform.parent = hazards;
			CallMember(fieldGUI, "registerPlace", spawned);
		}
		
	}
	
	/// <summary>
	/// Replaces any pending cloud spawn with one that comes i seconds later.
	/// </summary>
	public virtual void delaySpawn (int i){
		CancelInvoke("placeRainCloud");
		Invoke("placeRainCloud", i);
	}
	
	/// <summary>
	/// Each RGB channel moves by at most tim, and alpha keeps org's value: r 0.2 toward 1 with tim
	/// 0.5 gives 0.7.
	/// </summary>
	public virtual Color moveColorTowards (Color org, Color target, float tim){
		org.r = Mathf.MoveTowards(org.r, target.r, tim);
		org.g = Mathf.MoveTowards(org.g, target.g, tim);
		org.b = Mathf.MoveTowards(org.b, target.b, tim);	
		return org;
	}
	
	
	
	public virtual void placeButterfly (){
		var pos = Vector3.zero;
		// Butterflies skip the place check and registration and can overlap anything.
		pos.x = Random.Range(-6, 90);
		pos.y = Random.Range(0.5F, 2F);
		pos.z = Random.Range(-5,5);
		
		var spawned = (GameObject)Instantiate(butterfly, pos, Quaternion.identity);
		spawned.transform.parent = hazards;
	}
	
	public virtual void placeNail (){
		var pos = Vector2.zero;
		pos.x = Mathf.Round(Random.Range(66,78));
		pos.y = Mathf.Round(Random.Range(-5,5));

		
		if(Ask(GameObject.Find("GUI").GetComponent("fieldGUI"), "checkPlace", pos.x, pos.y, 0)){
			var spawned = (GameObject)Instantiate(nail, new Vector3(pos.x,0,pos.y), Quaternion.identity);
			spawned.transform.parent = hazards;
			CallMember(fieldGUI, "registerPlace", spawned);
		}
		
	}
	
	private int SystemInt (string name){
		// Late-bound read of a named member on the system component, unboxed as an int.
		return RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(system, name));
	}
	
	private float SystemFloat (string name){
		return RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(system, name));
	}
	
	private static bool Ask (object target, string name, params object[] args){
		// Calls a named method late-bound and turns its result into a bool.
		return RuntimeServices.ToBool(RuntimeServices.Invoke(target, name, args));
	}
	
	private static object CallMember (object target, string name, params object[] args){
		return UnityRuntimeServices.Invoke(target, name, args, typeof(MonoBehaviour));
	}
	
}
