/*
 * Drives one placeable machine: it finds the shared system and GUI objects on wake-up, copies a
 * smoke emitter onto itself, and then tracks activation, running cost, wear and highlighting.
 * activate charges a fee and adds wear through charge and giveDamage, while Update lets wear decay
 * and picks the model tint each frame from hover, lift, working or idle state. Wear above 60% of
 * damageMax turns on smoke, and reaching damageMax makes the machine explode and destroys it. save
 * writes its name, pose and working state under a key built from its rounded position, and load
 * replays activate for machines saved as working.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class machine : MonoBehaviour {
	public string niceName;
	public string gameName;
	public int price;
	public Texture icon;
	public float height;
	public int heightLevel;
	public string description;
	public GameObject model;
	/// <summary>
	/// Frame countdown set to 2 by hover and decremented by Update, so the red highlight lasts only
	/// while hover keeps being called.
	/// </summary>
	public int hovered;
	/// <summary>
	/// Update clears this after each use, so lift must be called every frame to keep the pulsing
	/// tint.
	/// </summary>
	public bool lifted;
	/// <summary>
	/// Pulse brightness for a lifted machine, swinging between about 1 and 1.5; colorBool holds the
	/// direction.
	/// </summary>
	public float colorUp = 1.0f;
	public bool colorBool = true;
	public Array customInfo = new Array();
	public object fieldGUI;
	public float fee = 1.0f;
	public bool unmovable;
	public bool dontChangeColor = false;
	public bool working;
	public bool fakeMachineMode;
	public string audioToPlay;
	/// <summary>
	/// Set by load so the next activate skips its sound and fireFly effect; activate clears it.
	/// </summary>
	public bool justLoaded;
	public Array buttons = new Array();
	public float damage;
	/// <summary>
	/// Wear ceiling: smoke starts above 60% of this, and the machine explodes on reaching it.
	/// </summary>
	public float damageMax =100; // default
		
	public ParticleEmitter damageSmoke;
	
	public object system;
	
	public object recipeData;
	
	/// <summary>
	/// system and recipeData are only looked up when an object named "system" exists; the GUI
	/// lookup also supplies the damageSmoke template that Start copies.
	/// </summary>
	public virtual void Awake(){
		if(GameObject.Find("system")){
		system = GameObject.Find("system").GetComponent("system");
		recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
		}
		if(GameObject.Find("GUI")){
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		damageSmoke = (ParticleEmitter)Boo.Lang.Runtime.RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(fieldGUI, "damageSmoke"), typeof(ParticleEmitter));
		}
		gameObject.name = gameName;

	}
	
	public virtual void Start() {
		// A machine made while the game is paused still gets its own smoke emitter and connection
		// checks; only fake machines skip them.
		if (fakeMachineMode) return;
		
		// Replaces the shared template reference with a private copy parented to this machine, so
		// toggling emit affects only this machine's smoke.
		damageSmoke = (ParticleEmitter)Object.Instantiate(damageSmoke, transform.position, transform.rotation);
		damageSmoke.transform.parent = transform;
		damageSmoke.emit = false;
		
		model.renderer.material.SetColor("_DiffuseColor", Color.white * 0.3f);
		// Starts the checkConnection loop, which keeps rescheduling itself.
		Invoke("checkConnection", 0.5f);
	}

	public virtual void activate() {
		// A timeScale below 1 counts as paused, and activations then do nothing at all.
		if (Time.timeScale < 1 || fakeMachineMode) return;
		
		charge();
		
		// Only the first activate after load takes the else branch, so a load-triggered activation
		// is silent and spawns no effect.
		if(!justLoaded){
			if(audioToPlay.Length > 0) UnityRuntimeServices.Invoke(system, "playSE", new object[] {audioToPlay, transform.position}, typeof(MonoBehaviour));
			else UnityRuntimeServices.Invoke(system, "playSE", new object[] {"steam", transform.position}, typeof(MonoBehaviour)); //default sound
			Object.Instantiate((Object)UnityRuntimeServices.GetProperty(fieldGUI, "fireFly"), transform.position, Quaternion.identity);
		}else justLoaded = false;
		

		// Registers the object with the GUI, brightens the model to the 0.6 working tint, and asks
		// child components to draw and block their arrows.
		UnityRuntimeServices.Invoke(fieldGUI, "registerPlace", new object[] {gameObject}, typeof(MonoBehaviour));
		working = true;
		if(!dontChangeColor) foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", Color.white * 0.6f);
		BroadcastMessage("makeArrow", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("blockArrow", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Update () {
		if (Time.timeScale < 1 || fakeMachineMode) return;

		if(damage > 0){
			// Wear decays faster when it is high: with damageMax 100 and damage 60 it falls at
			// (0.6*10+1) = 7 per second, while near zero it falls at about 1 per second.
			damage -= Time.deltaTime * ((float)((damage / damageMax * 10) + 1));		
			// Smoke stops at 55% but only starts above 60% in giveDamage, so between 55 and 60 the
			// smoke keeps whatever state it already has.
			if(damage <= damageMax * 0.55f) damageSmoke.emit = false;
		}else{
			damage = 0;
			damageSmoke.emit = false;
		}	
		
		// Priority order: hover highlight, then lifted pulse, then working tint 0.6, then idle
		// tint 0.3.
		if(!dontChangeColor){
		if (hovered > 0) {
			foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", new Color(1.5f, 0.7f, 0.7f));
			hovered--;
		} else if (lifted) {
			if (colorBool) {
				// colorUp climbs at 1 per second until it passes 1.5, then falls until it drops
				// below 1, giving roughly half a second each way.
				colorUp += Time.deltaTime * 1;
				if (colorUp > 1.5f) colorBool = false;
			} else {
				colorUp -= Time.deltaTime * 1;
				if (colorUp < 1) colorBool = true;
			}
			foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", new Color(colorUp * 1.2f, colorUp, colorUp * 0.8f));
			lifted = false;
		} else if (working) {
			foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", Color.white * 0.6f);
		} else {
			foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", Color.white * 0.3f);
		}
		}
	}
	
	public virtual void hover() {
		// One call gives two frames of highlight, because Update decrements the count each frame.
		hovered = 2;
	}
	public virtual void lift() {
		lifted = true;
	}
	public virtual void deactivate() {
		if (fakeMachineMode) return;
		// Plays the "oh" sound, returns the model to the idle tint and tells children to unblock
		// their arrows.
		working = false;
		UnityRuntimeServices.Invoke(system, "playSE", new object[] {"oh", transform.position}, typeof(MonoBehaviour));
		if(!dontChangeColor) foreach(Material mtrl in model.renderer.materials) mtrl.SetColor("_DiffuseColor", Color.white * 0.3f);
		
		BroadcastMessage("unblockArrow", SendMessageOptions.DontRequireReceiver);
	} 
	
	public virtual void charge() {
		giveDamage(3);// lose 3 durability per activation
		// Adds the fee to the system's electricityFee total and to the GUI's charge, then spawns a
		// fireFly; activate spawns another one unless the machine was just loaded.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(system, "electricityFee", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(system, "electricityFee"), fee));
		UnityRuntimeServices.Invoke(fieldGUI, "charge", new object[] {fee}, typeof(MonoBehaviour));
		Object.Instantiate((Object)UnityRuntimeServices.GetProperty(fieldGUI, "fireFly"), transform.position, Quaternion.identity);
	
	}	
	
	public virtual void giveDamage(float d) {
		// No wear is added at all until the tutorialEnd flag is set.
		if(!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(system, "checkFlag", new object[] {"tutorialEnd"}))) return;
		
		damage += d;
		// With damageMax 100 and no decay between activations, the 21st activation (63) crosses 60
		// and the 34th (102) reaches 100; decay stretches both counts.
		if(damage > damageMax * 0.6f){

			//CHECK DAMAGE
			if(!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(system, "checkFlag", new object[] {"firstDamage"}))){
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[] {new Array(new object[] {Boo.Lang.Runtime.RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {21}), "Be gentle on machines."})}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[] {new Array(new object[] {Boo.Lang.Runtime.RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {21}), "Otherwise they might start smoking and eventually explode..."})}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(fieldGUI, "wasteTime", new object[] {1}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[] {"firstDamage"}, typeof(MonoBehaviour));
			}
			
			damageSmoke.emit = true;
			if(damage >= damageMax){
				//EXPLOTION - MACHINE LOSE...
				if(!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(system, "checkFlag", new object[] {"firstExplosion"}))){
					UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[] {new Array(new object[] {Boo.Lang.Runtime.RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {20}), "The machine exploded!"}), new Array(new object[] {Boo.Lang.Runtime.RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {20}), "Make sure you use them with care..."})}, typeof(MonoBehaviour));
					UnityRuntimeServices.Invoke(fieldGUI, "wasteTime", new object[] {1}, typeof(MonoBehaviour));
					UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[] {"firstExplosion"}, typeof(MonoBehaviour));
				}
				
				// Reports the explosion to the GUI, plays it at the machine's position, then
				// destroys the GameObject.
				UnityRuntimeServices.Invoke(fieldGUI, "addStuck", new object[] {niceName + " exploded!"}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(fieldGUI, "explode", new object[] {transform.position}, typeof(MonoBehaviour));
				die();


				
			}
		}
	}
	
	public virtual void save() {		
		// The key is the three rounded coordinates joined with "_", e.g. (1,0,12) gives "1_0_12",
		// so two machines in different cells never share saved entries.
		string saveKey = string.Empty
			+Mathf.Round(transform.position.x)+"_"
			+Mathf.Round(transform.position.y)+"_"
			+Mathf.Round(transform.position.z);
		// machinesToSave collects the keys, and each value is stored under its field name followed
		// by the same key.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "machinesToSave"), "Add", new object[] {saveKey}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {"machineGameName"+saveKey, gameName}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {"machinePos"+saveKey, transform.position}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {"machineRot"+saveKey, transform.rotation.eulerAngles}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {"machineWorking"+saveKey, working}, typeof(MonoBehaviour));
		Debug.Log("Pref saved: "+gameName+saveKey);
	}
	
	public virtual void load() {
		justLoaded = true;
		// The broadcast reaches this component and any children with an activate method;
		// justLoaded silences only the sound and effect, so the fee and wear are still charged. If
		// the machine is not working, justLoaded stays set until the next activate.
		if(working) gameObject.BroadcastMessage("activate");
	}
	
	public virtual void checkConnection(){
		BroadcastMessage("makeArrow", SendMessageOptions.DontRequireReceiver);
		// Reschedules itself, so makeArrow is broadcast again every 0.25 s for the life of the
		// object.
		Invoke("checkConnection", 0.25f);
	}
	
	public virtual void die() {
		Destroy(gameObject);// record potentialy lost on death...
	}
}
