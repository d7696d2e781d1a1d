/*
 * Runs a crafting machine that takes item objects entering its trigger, counts the ones its
 * current recipe still needs, and spawns the recipe's product once every material count is met.
 * Other objects are pushed back out. A recipe is an array where index 0 is the product item name,
 * index 2 is a list of [material name, required count] pairs, and index 3 is the display name.
 * `storage` holds one [name, count] slot per pair in the same order, and `applyRecipe` rebuilds
 * it. After `activate`, `checkAround` polls nearby colliders every three seconds and feeds new
 * ones into `OnTriggerEnter`. Hovering the machine shows a progress window, and `save`/`load`
 * persist the recipe and counts under a key built from the position.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class makerEx : MonoBehaviour {
	public GameObject materialBall;
	public Array recipe = new Array ();
	public Array storage = new Array ();
	public GameObject productObject;
	public float pushForce;
	
	public string recipeName;
	
	public bool working;
	public Transform comeOut;
	
	public object machine;
	
	public Texture[] matTex;
	public GameObject caution;
	
	public GameObject model;
	/// <summary>
	/// The last four objects seen or produced, oldest first; `checkAround` skips any collider whose
	/// object is still in this list.
	/// </summary>
	public Array recognized = new Array();
	public ParticleEmitter smoke;
	
	public GameObject damageFire;
	public GameObject deathParticle;
	
	public object system;
	public object recipeData;
	public object fieldGUI;
	
	public GameObject arrow;
	public Vector2 windowVector = Vector2.zero;
	public Rect windowRect;
	public int totalRecipe;
	public bool lockNnyu;
	public string makerMSG;
	public Rect makerWindowRect;
	
	public GUISkin makerSkin;
	
	/// <summary>
	/// Looks up the shared scene objects only when one named "system" exists, so `system` stays
	/// null otherwise and `OnTriggerEnter` ignores everything.
	/// </summary>
	public virtual void Awake () {
		if (GameObject.Find("system")) {
			system = GameObject.Find("system").GetComponent("system");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
			fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		}
		machine = gameObject.GetComponent("machine");
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Spawns an arrow child whose `maxLength` is `pushForce` truncated to an int, apparently
		// to show how far ejected items travel.
		GameObject arrowInstance = (GameObject)Instantiate(arrow,transform.position,transform.rotation);
		((dynamic)arrowInstance.GetComponent("arrow")).blocking = true;
		((dynamic)arrowInstance.GetComponent("arrow")).maxLength = (int)pushForce;
		arrowInstance.transform.parent = transform;
		// `window` overwrites this with the rect passed by the machine's button entry.
		windowRect = new Rect(0,0,160,200);
		((dynamic)GetComponent("machine")).buttons.Add(new Array("window","Change Recipe",new System.Action<Rect>(window),new Rect(0,0,300,220)));
	}
	
	public virtual void openWindow() {
		windowVector = Vector2.zero;
	}
	
	/// <summary>
	/// Called through the "Change Recipe" button registered in `Start`; it draws window id 3, the
	/// same id the hover window in `OnGUI` uses.
	/// </summary>
	public virtual void window(Rect rec) {
		windowRect = rec;
		GUI.Window(3,windowRect,doWindow,"Change Recipe");
		GUI.FocusWindow(3);
	}
	
	public virtual void doWindow(int id) {
		// The scroll content height uses `totalRecipe` from the previous draw at 35 pixels per
		// row, so four listed recipes give a 140-pixel-tall content area.
		windowVector = GUI.BeginScrollView(new Rect(10,33,windowRect.width-20,windowRect.height-40),windowVector,new Rect(0,0,windowRect.width-40,totalRecipe*35));
		var i = 0;
		for (var j = 0;j < ((dynamic)system).recipes.length;j++) {
			// Only recipes whose element 4 is truthy are listed; `i` counts rows actually shown,
			// so hidden recipes leave no gaps.
			if (((dynamic)system).recipes[j][4]) {
				// recipe button
				if (GUI.Button(new Rect(0,i*35,windowRect.width-60,30),((dynamic)system).recipes[j][3])) {
					applyRecipe((string)((dynamic)system).recipes[j][0]);
					((dynamic)fieldGUI).showWindow = false;
				}
				// recipe icon
				var iconRect = new Rect(windowRect.width-82,i*35+2,20,20);
				var icon = ((dynamic)system).getObject ("recipe",((dynamic)system).recipes[j][0],"icon") as Texture;
				GUI.DrawTexture (iconRect,icon);
				i++;
			}
		}
		totalRecipe = i;
		
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Does nothing until the scene objects are found and `activate` has set `working`;
	/// `checkAround` also calls this directly with nearby colliders.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		if (system == null || !working)
		return;
		
		var otherObject = other.gameObject;
		recognized.Add(otherObject);
		// Keeps only the four most recent objects, so a fifth push drops the oldest.
		if (recognized.length > 4)
		recognized.RemoveAt(0);
		
		if (LayerMask.LayerToName(otherObject.layer) == "items"){
			var bad = true;
			
			string itemName = null;
			// Non-item objects skip all of this and are neither consumed nor pushed.
			gameObject.SendMessage("charge");
			if (otherObject.GetComponent("item"))
			itemName = ((dynamic)otherObject.GetComponent("item")).gameName as string;
			
			if (recipe.length > 1) {
				// is that material needed for crafting?
				// if so, check if the machine needs more of that
				// item type
				for (var i = 0;i < recipe[2].length;i++) {
					// Takes only the first matching slot that is still below its required count.
					// With a requirement of 3 and a stored count of 2, the count becomes 3 and the
					// item is destroyed; at 3 the item is rejected.
					if (itemName == recipe[2][i][0] && storage[i][1] < recipe[2][i][1]) {
						storage[i][1] = storage[i][1] + 1;
						otherObject.gameObject.SendMessage("die");
						bad = false;
						break;
					}
				}
					
				// Runs even after a rejection, so a recipe whose counts are already full still
				// produces here.
				checkProduct();
			}
			
			// reject
			if (bad) {
				Debug.Log("bad");
				push(other.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Moves the rejected object to the outlet, clears its velocity, and relaunches it forward with
	/// `pushForce`.
	/// </summary>
	public virtual void push(GameObject balls) {
		balls.transform.position = comeOut.position;
		balls.rigidbody.velocity = Vector3.zero;
		var dicForce = transform.TransformDirection (Vector3.forward);
		balls.SendMessage("applyMomentum",dicForce*pushForce);
		// Lets a rejected item start its lifetime over after being sent back out.
		balls.SendMessage("resetLife");
	}
	
	// when user change the recipe, or init the maker...
	public virtual void applyRecipe(string nm) {
		recipe = new Array ();
		recipeName = nm;
		if (GameObject.Find("system")) {
			// Fetches the recipe and rebuilds `storage` with one zeroed slot per material, so
			// calling this again is also how counts are reset after crafting.
			recipe = (Array)((dynamic)system).getRecipe(nm);
			storage.Clear();
			// A name without a recipe (a maker that never had one) gets an empty recipe and no slots.
			for (var i = 0;recipe.length > 2 && i < recipe[2].length;i++) {
				var cache = new Array ();
				// name
				cache.Add(recipe[2][i][0]);
				// amount of it
				var amount = 0;
				cache.Add(amount);
				
				storage.Add(cache);
			}
		}
		// The caution marker is hidden once a real recipe is loaded.
		if (recipe.length > 1)
		caution.renderer.enabled = false;
		
		// The first time the "iceCube" recipe is chosen, this grants a reward and advances the
		// tutorial hint; the flag keeps it to once.
		if (!((dynamic)system).checkFlag("iceCubeIsSet") && nm == "iceCube") {
			((dynamic)fieldGUI).StartCoroutine(((dynamic)fieldGUI).reward());
			((dynamic)fieldGUI).realtimeMessage = "Direct water to the Maker";
			((dynamic)system).flag.Add("iceCubeIsSet");
		}
	}
	
	/// <summary>
	/// Starts the periodic `checkAround` polling. The first placement also queues tutorial
	/// messages, which differ depending on whether a recipe is already owned.
	/// </summary>
	public virtual void activate() {
		model.animation.Play ("active");
		working = true;
		checkAround();
		if (!((dynamic)system).checkFlag("makerIsPlaced")) {
			((dynamic)fieldGUI).StartCoroutine(((dynamic)fieldGUI).reward());
			((dynamic)system).flag.Add("makerIsPlaced");
			((dynamic)fieldGUI).message.Add(new Array(((dynamic)fieldGUI).messageTexture[1],"This is a Maker!"),
								new Array(((dynamic)fieldGUI).messageTexture[1],"You can combine items to craft different item."));
			if (!((dynamic)system).checkFlag("iceCubeIsReady")) {
				((dynamic)fieldGUI).message.Add(new Array(((dynamic)fieldGUI).messageTexture[1],"But, wait, according to the user guide..."),
									new Array(((dynamic)fieldGUI).messageTexture[1],"It seems to need something called recipe..."),
									new Array(((dynamic)fieldGUI).messageTexture[1],"Do they sell it in the store?"));
				((dynamic)fieldGUI).realtimeMessage = "Look for a recipe in the Store";
			} else {
				((dynamic)fieldGUI).message.Add("You already have a recipe.\nSo why not start making something with this maker!");
				((dynamic)fieldGUI).realtimeMessage = "Right-Click on the maker to open Maker's menu.\nThen click 'Change Recipe' to give the recipe to it.";
			}
		}
	}
	/// <summary>
	/// Sets `check` if any slot is still short, and produces only when none is.
	/// </summary>
	public virtual void checkProduct() {
		var check = false;
		for (var i = 0;i < recipe[2].length;i++) {
			if (storage[i][1] < recipe[2][i][1])
			check = true;
		}
		if (!check)
		produce();
	}
	// make an item and reset the storage
	public virtual void produce() {
		// `CancelInvoke` restarts the 1.3-second timer, so the animation settles back to active or
		// idle 1.3 seconds after the last craft.
		sayNnyu();
		model.animation.Play ("make");
		CancelInvoke("checkAnimation");
		Invoke("checkAnimation",1.3f);
		productObject = Instantiate((UnityEngine.Object)((dynamic)system).getItem(recipe[0]),comeOut.position,Quaternion.identity) as GameObject;
		// Reloading the same recipe zeroes every storage count for the next batch.
		applyRecipe(recipeName);
		var dicForce = transform.TransformDirection (Vector3.forward);
		productObject.SendMessage("applyMomentum",dicForce*pushForce);
		// Products are parented under the scene object named "items".
		productObject.transform.parent = GameObject.Find("items").transform;
		
		// don't give the Maker command to crafting from this infinite bullet.
		recognized.Add(productObject);
		if (recognized.length > 4)
			recognized.RemoveAt(0);
		
		if (!((dynamic)system).checkFlag("iceCubeIsMade") && "iceCube".Equals(recipe[0])) {
			((dynamic)fieldGUI).realtimeMessage = "Great! Now sell the Ice Cubes";
			((dynamic)system).flag.Add("iceCubeIsMade");
		}
	}
	
	/// <summary>
	/// Plays the sound at most once per 0.4 seconds; calls during the lock are dropped.
	/// </summary>
	public virtual void sayNnyu() {
		if (!lockNnyu) {
			((dynamic)system).playSE ("oee",transform.position);
			lockNnyu = true;
			Invoke("unlockNnyu",0.4f);
		}
	}
	
	public virtual void unlockNnyu() {
		lockNnyu = false;
	}

	/// <summary>
	/// Spawns a "garbage" item from the outlet with the same animation timing and launch as
	/// `produce`.
	/// </summary>
	public virtual void waste() {
		Debug.Log ("waste");
		model.animation.Play ("make");
		CancelInvoke("checkAnimation");
		Invoke("checkAnimation",1.3f);
		dynamic garbage = Instantiate((UnityEngine.Object)((dynamic)system).getItem("garbage"),comeOut.position,Quaternion.identity);
		var dicForce = transform.TransformDirection (Vector3.forward);
		garbage.SendMessage("applyMomentum",dicForce*pushForce);
		garbage.transform.parent = GameObject.Find("items").transform;
	}
	
	/// <summary>
	/// Restores the looping animation after a make animation, based on whether the machine is still
	/// working.
	/// </summary>
	public virtual void checkAnimation() {
		if (working)
			model.animation.Play ("active");
		else
			model.animation.Play("idle");
	}
	
	/// <summary>
	/// Cancels any pending call first so there is only one three-second loop. It keeps rescheduling
	/// even after `deactivate`, but `OnTriggerEnter` then returns early.
	/// </summary>
	public virtual void checkAround() {
		CancelInvoke("checkAround");
		// Objects within 0.7 units that are not among the last four recognized are treated as if
		// they had just entered.
		var hitColliders = Physics.OverlapSphere(transform.position, 0.7f);
		for (var i = 0;i < hitColliders.Length;i++) {
			var bad = true;
			foreach (var item in recognized) {
				if (item == hitColliders[i].gameObject)
					bad = false;
			}
			if (bad)
				OnTriggerEnter(hitColliders[i]);
		}
		Invoke("checkAround",3);
	}
	
	public virtual void OnGUI () {
		// is game paused? e.g. opened shops, or status windows
		if (Time.timeScale != 1) return;
		
		// The hover window reuses id 3, with a title taken from recipe element 3.
		if (((dynamic)machine).hovered > 0) {
			GUI.skin = makerSkin;
			// show recipe
			if (recipe.length > 1) {
				var nm = recipe[3] as string;
				GUI.Window(3,makerWindowRect,makerWindow,nm);
			} else
				GUI.Window(3,makerWindowRect,makerWindow,"No Recipe");
		}
	}
	
	public virtual void Update() {
		// update recipe rect
		if (((dynamic)machine).hovered > 0) {
			var camPos = Camera.main.WorldToScreenPoint(transform.position);
			// Places the window to the left of the machine's screen point. Because screen y counts
			// from the bottom and GUI y from the top, it subtracts from `Screen.height`.
			makerWindowRect.x = camPos.x - makerWindowRect.width+20;
			makerWindowRect.y = Screen.height - camPos.y - 120;
			// Each material adds 30 pixels of height, so three materials give 30*3+60 = 150.
			if (recipe.length > 1)
				makerWindowRect.height = 30*recipe[2].length+60;
			else
				makerWindowRect.height = 90;
			// Keeps the window at least 20 pixels from the left and top edges.
			if (!(makerWindowRect.x >= 20))
			makerWindowRect.x = 20;
			if (!(makerWindowRect.y >= 20))
			makerWindowRect.y = 20;
		}
	}
	
	public virtual void makerWindow(int id) {
		if (recipe.length > 1) {
			GUI.BeginGroup(new Rect(15,25,180,makerWindowRect.height-25));
			for (var i = 0;i < recipe[2].length;i++) {
				GUI.Label(new Rect(0,20*i,100,30),recipe[2][i][0]);
				// A zero count takes the second branch, which prints a literal 0 such as "0/3".
				if (System.Convert.ToBoolean((object)storage[i][1]))
					GUI.Label(new Rect(100,20*i,50,30),storage[i][1] + "/" + recipe[2][i][1]);
				else
					GUI.Label(new Rect(100,20*i,50,30),0 + "/" + recipe[2][i][1]);
			}
			GUI.EndGroup();
		} else {
			GUI.BeginGroup(new Rect(15,25,180,50));
				GUI.Label(new Rect(0,0,180,40),"Right-Click to set up");
			GUI.EndGroup();
		}
	}
	
	public virtual void deactivate() {
		model.animation.Play ("idle");
		working = false;
	}
	public virtual void save() {
		// The key is built from the three position coordinates joined with "_", so each place has
		// its own save keys.
		var name = (transform.position.x + "_" + transform.position.y + "_" + transform.position.z)+"makerEX";
		((dynamic)system).saveData(name+"recipeName",recipeName);
		for (var i = 0;i < storage.length;i++) {
			((dynamic)system).saveData(name+"storageName"+i,storage[i][0]);
			((dynamic)system).saveData(name+"storageCount"+i,storage[i][1]);
		}
	}
	public virtual void load() {
		var name = (transform.position.x + "_" + transform.position.y + "_" + transform.position.z)+"makerEX";
		recipeName = (string)((dynamic)system).loadData(name+"recipeName","String");
		// Rebuilds the slots from the saved recipe, then restores the counts by slot index in the
		// same order they were saved.
		applyRecipe(recipeName);
		for (var i = 0;i < storage.length;i++) {
			storage[i][1] = ((dynamic)system).loadData(name+"storageCount"+i,"int");
		}
	}
}
