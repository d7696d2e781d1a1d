/*
 * A machine that, while working, drops objects from the shared storage one at a time, every 2
 * seconds, one unit below itself. applyStorage fixes the order in ay as name, count and kind, and
 * looks up the prefab and icon through the system component. The "Set Count" window, registered on
 * the machine component in Start, lets the player pick a count or ALL (-1) by slider, text field
 * or mouse wheel; Apply passes the choice to applyOutPut, which starts emitOutPut. emitOutPut
 * reschedules itself while there is something left, caps the remaining count at what storage holds
 * and refreshes the label that OnGUI draws over the object.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class storage : MonoBehaviour {
	/// <summary>
	/// Current order as [item name, count still to drop, kind]; kind "item" or "machine" lets
	/// applyStorage find a prefab.
	/// </summary>
	public Array ay;
	/// <summary>
	/// Prefab that emitOutPut copies; it is fetched again by outPutKind and outPutName when it is
	/// null.
	/// </summary>
	public GameObject outPut;
	public string outPutName;
	public string outPutKind;
	public bool working;
	public GameObject model;
	/// <summary>
	/// Label drawn by OnGUI, such as "x3" or "x3\n(ALL)".
	/// </summary>
	public string textm;
	public Texture itemTex;
	/// <summary>
	/// Set for an ALL order: the remaining count follows the storage count instead of counting
	/// down.
	/// </summary>
	public bool allOfThem;
	/// <summary>
	/// Scroll amount gathered in doWindow; Update turns it into one step of storageMachineCount and
	/// clears it.
	/// </summary>
	public int lateAdd;
	public object system;
	public object fieldGUI;
	public object recipeData;
	public Vector2 windowVector;
	public Rect windowRect;
	/// <summary>
	/// Window value: -1 means ALL; 0 up to the stored count means that many.
	/// </summary>
	public int storageMachineCount;
	public string countText;
	
	public storage() {
		ay = new Array();
		windowVector = Vector2.zero;
	}
	
	/// <summary>
	/// Without a "system" object the machine removes itself; Destroy takes effect at the end of the
	/// frame, so the customInfo registration below still runs.
	/// </summary>
	public virtual void  Awake() {
		if (GameObject.Find("system")) {
			system = GameObject.Find("system").GetComponent("system");
			fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
		} else {
			Destroy(gameObject);
		}
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent("machine"), "customInfo"), "Add", new object[] {
			"storage"}, typeof(MonoBehaviour));
	}
	
	public virtual void  Start() {
		windowRect = new Rect(0, 0, 160, 200);
		// Adds a "Set Count" entry, with window as its buttonAction, to the machine component's
		// buttons list.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent("machine"), "buttons"), "Add", new object[] {
			new Array(new object[] {
				"window",
				"Set Count",
				new buttonAction(this.window)})}, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Starts the count at 0 and shows help text in fieldGUI until closeWindow clears it; window id
	/// 3 matches the id used in window().
	/// </summary>
	public virtual void  openWindow() {
		windowVector = Vector2.zero;
		storageMachineCount = 0;
		RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", ((("Move the slider to select how many of the items to be dropped out.\n" + "You can use mouse scroll instead of grabbing the thumb.\n") + "Scrolling to the bottom selects 'ALL' the items in the storage.") as object));
		GUI.FocusWindow(3);
	}
	
	/// <summary>
	/// Clears the help text, then hands the chosen count to applyOutPut.
	/// </summary>
	public virtual void  closeWindow() {
		RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", null);
		applyOutPut(storageMachineCount);
	}
	
	public virtual void  window( Rect rec) {
		windowRect = rec;
		GUI.Window(3, windowRect, doWindow, "How Many?");
	}
	
	/// <summary>
	/// The slider runs from the stored count of ay[0] at the top down to -1 at the bottom, so the
	/// lowest position means ALL.
	/// </summary>
	public virtual void  doWindow( int id) {
		GUI.BeginGroup(new Rect(10, 30, (windowRect.width - 20), (windowRect.height - 50)));
		int count = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(system, "getStorage", new object[] {
			ay[0],
			"count"}, typeof(MonoBehaviour)));
		// Casting truncates toward zero, so a slider value of -0.6 gives 0 and only the very
		// bottom reaches -1.
		storageMachineCount = ((int)(GUI.VerticalSlider(new Rect(90, 0, 25, (windowRect.height - 50)), Mathf.RoundToInt(storageMachineCount), count, -1f)));
		countText = (RuntimeServices.op_Addition(((int)(storageMachineCount)), "")) ;
		// For ALL the field shows "ALL" and its edits are discarded, while countText still holds
		// "-1", so the parse below keeps -1.
		if (storageMachineCount < 0) {
			GUI.TextField(new Rect(0, (((windowRect.height - 50) * 0.5f) - 15), 60, 30), "ALL", 3);
		} else {
			// Typed text, up to 3 characters, replaces the slider value through the parse below; a
			// number above the stored count is capped later in emitOutPut.
			countText = GUI.TextField(new Rect(0, (((windowRect.height - 50) * 0.5f) - 15), 60, 30), countText, 3);
		}
		storageMachineCount = ((int)(UnityBuiltins.parseInt(countText)));
		GUI.EndGroup();
		if (GUI.Button(new Rect(10, (windowRect.height - 40), 60, 30), "Apply")) {
			closeWindow();
			RuntimeServices.SetProperty(fieldGUI, "showWindow", false);
		}
		// Wheel input is scaled by 100 and truncated, so 0.1 adds 10; Update uses only its sign.
		if (Input.GetAxis("Mouse ScrollWheel") != 0) {
			lateAdd = ((int)((lateAdd + (Input.GetAxis("Mouse ScrollWheel") * 100))));
		}
	}
	
	/// <summary>
	/// Draws the icon and count label over the machine every frame, using fieldGUI's menuSkin.
	/// </summary>
	public virtual void  OnGUI() {
		object skin = UnityRuntimeServices.GetProperty(fieldGUI, "menuSkin");
		if (!(skin is GUISkin)) {
			skin = RuntimeServices.Coerce(skin, typeof(GUISkin));
		}
		GUI.skin = (GUISkin)skin;
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		// Screen y is flipped because WorldToScreenPoint counts from the bottom while GUI counts
		// from the top; the group starts 30 pixels left of the point.
		GUI.BeginGroup(new Rect((pos.x - 30), (Screen.height - pos.y), 150, 120));
		GUI.DrawTexture(new Rect(0, 0, 60, 60), itemTex);
		// The label is drawn twice, one pixel apart, with the "sm" copy over the "sms" copy.
		GUI.Label(new Rect(16, 21, 110, 60), textm, GUI.skin.FindStyle("sms"));
		GUI.Label(new Rect(15, 20, 110, 60), textm, GUI.skin.FindStyle("sm"));
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Starts dropping after 0.1 seconds. While the "storageIsPut" flag is missing, fieldGUI gets
	/// three introduction messages and the flag is then added, so they show only once per flag
	/// list.
	/// </summary>
	public virtual void  activate() {
		working = true;
		Invoke("emitOutPut", 0.1f);
		model.animation.Play("active");
		if (!(RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[] {
			"storageIsPut"})))) {
			UnityRuntimeServices.Invoke(fieldGUI, "wasteTime", new object[] {
				1}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[] {
				new Array(new object[] {
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {
						14}),
					"This machine is called a Storage Machine!"}),
				new Array(new object[] {
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {
						14}),
					"It drops items that are in your Storage"}),
				new Array(new object[] {
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] {
						19}),
					"Right-Click on it and choose 'Set Count',\nto start dropping items."})}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[] {
				"storageIsPut"}, typeof(MonoBehaviour));
		}
	}
	
	public virtual void  die() {
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Turns gathered scroll into one step per frame, up for positive and down for negative, then
	/// clamps to the range -1 to the stored count; e.g. at 0, scrolling down gives -1 (ALL).
	/// </summary>
	public virtual void  Update() {
		if (lateAdd > 0) {
			storageMachineCount = ((int)((storageMachineCount + 1)));
			lateAdd = 0;
			storageMachineCount = ((int)(Mathf.Clamp(storageMachineCount, -1, RuntimeServices.UnboxInt32(RuntimeServices.Invoke(system, "getStorage", new object[] {
				ay[0],
				"count"})))));
		} else if (lateAdd < 0) {
			storageMachineCount = ((int)((storageMachineCount - 1)));
			lateAdd = 0;
			storageMachineCount = ((int)(Mathf.Clamp(storageMachineCount, -1, RuntimeServices.UnboxInt32(RuntimeServices.Invoke(system, "getStorage", new object[] {
				ay[0],
				"count"})))));
		}
	}
	
	/// <summary>
	/// A negative value selects ALL and copies the stored count into ay[1]; otherwise ay[1] becomes
	/// the chosen count. Dropping resumes 1 second later.
	/// </summary>
	public virtual void  applyOutPut( int i) {
		if (i < 0) {
			allOfThem = true;
			ay[1] = RuntimeServices.Invoke(system, "getStorage", new object[] {
				ay[0],
				"count"});
		} else {
			ay[1] = i;
			allOfThem = false;
		}
		Invoke("emitOutPut", 1f);
	}
	
	/// <summary>
	/// Runs on a timer and drops at most one object per run.
	/// </summary>
	public virtual void  emitOutPut() {
		// Caps the remaining count at what storage holds, and for ALL always follows it; e.g.
		// asking for 5 with 3 stored gives 3.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.Invoke(system, "getStorage", new object[] {
			ay[0],
			"count"}), ay[1])) || allOfThem) {
			ay[1] = RuntimeServices.Invoke(system, "getStorage", new object[] {
				ay[0],
				"count"});
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ay[1], 0)) && working) {
			// Fetches the prefab again when outPut is null, using the kind and name recorded from
			// the last dropped item.
			if (!(outPut)) {
				object found = UnityRuntimeServices.Invoke(system, "getObject", new object[] {
					outPutKind,
					outPutName,
					"object"}, typeof(MonoBehaviour));
				if (!(found is GameObject)) {
					found = RuntimeServices.Coerce(found, typeof(GameObject));
				}
				outPut = (GameObject)found;
			}
			gameObject.SendMessage("charge");
			// Spawns the copy one unit below the machine with a random rotation and names it after
			// ay[0].
			GameObject i = ((GameObject)(Instantiate(outPut, transform.position + (Vector3.up * -1), UnityEngine.Random.rotation)));
			object itemName = ay[0];
			if (!(itemName is string)) {
				itemName = RuntimeServices.Coerce(itemName, typeof(string));
			}
			i.name = (string)itemName;
			// Only objects with an item component are moved under "items", removed from storage
			// one at a time and recorded as outPutName and outPutKind.
			if (i.GetComponent("item")) {
				i.transform.parent = GameObject.Find("items").transform;
				UnityRuntimeServices.Invoke(system, "removeStorage", new object[] {
					"item",
					UnityRuntimeServices.GetProperty(i.GetComponent("item"), "gameName"),
					1}, typeof(MonoBehaviour));
				object gameName = UnityRuntimeServices.GetProperty(i.GetComponent("item"), "gameName");
				if (!(gameName is string)) {
					gameName = RuntimeServices.Coerce(gameName, typeof(string));
				}
				outPutName = (string)gameName;
				outPutKind = "item";
			}
			// ALL follows the storage count; a fixed order counts down, e.g. 3 drops from x3 leave
			// x0, and the next run stops scheduling.
			if (allOfThem) {
				ay[1] = RuntimeServices.Invoke(system, "getStorage", new object[] {
					ay[0],
					"count"});
			} else {
				ay[1] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", ay[1], 1);
			}
			// CancelInvoke before Invoke keeps a single pending drop even when applyOutPut or
			// activate has also scheduled one.
			CancelInvoke("emitOutPut");
			Invoke("emitOutPut", 2);
		} else if (allOfThem) {
			CancelInvoke("emitOutPut");
			Invoke("emitOutPut", 2);
		}
		if (allOfThem) {
			object label = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "x", ay[1]), "\n(ALL)");
			if (!(label is string)) {
				label = RuntimeServices.Coerce(label, typeof(string));
			}
			textm = (string)label;
		} else {
			object label = RuntimeServices.InvokeBinaryOperator("op_Addition", "x", ay[1]);
			if (!(label is string)) {
				label = RuntimeServices.Coerce(label, typeof(string));
			}
			textm = (string)label;
		}
	}
	
	/// <summary>
	/// Rebuilds ay from scratch. A negative count means ALL and is replaced by the stored count of
	/// name. Kind "item" or "machine" picks the prefab through getItem or getMachine; any other
	/// kind only logs and leaves outPut unchanged.
	/// </summary>
	public virtual void  applyStorage( string kind, string name, int count) {
		ay.Clear();
		if (count < 0) {
			allOfThem = true;
			count = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(system, "getStorage", new object[] {
				name,
				"count"}, typeof(MonoBehaviour)));
		} else {
			allOfThem = false;
		}
		// Refreshes system and recipeData when the "system" object exists, before the lookups
		// below use system.
		if (GameObject.Find("system")) {
			system = GameObject.Find("system").GetComponent("system");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
		}
		ay.Add(name);
		ay.Add(count);
		ay.Add(kind);
		if (kind == "item") {
			object found = UnityRuntimeServices.Invoke(system, "getItem", new object[] {
				name}, typeof(MonoBehaviour));
			if (!(found is GameObject)) {
				found = RuntimeServices.Coerce(found, typeof(GameObject));
			}
			outPut = (GameObject)found;
		} else if (kind == "machine") {
			object found = UnityRuntimeServices.Invoke(system, "getMachine", new object[] {
				name}, typeof(MonoBehaviour));
			if (!(found is GameObject)) {
				found = RuntimeServices.Coerce(found, typeof(GameObject));
			}
			outPut = (GameObject)found;
		} else {
			Debug.Log("ERROR");
		}
		textm = RuntimeServices.op_Addition("x", count );
		// The icon comes from getObject with ay[2] as the kind and ay[0] as the name.
		object icon = UnityRuntimeServices.Invoke(system, "getObject", new object[] {
			ay[2],
			ay[0],
			"icon"}, typeof(MonoBehaviour));
		if (!(icon is Texture)) {
			icon = RuntimeServices.Coerce(icon, typeof(Texture));
		}
		itemTex = (Texture)icon;
	}
	
	/// <summary>
	/// The next emitOutPut run sees working as false and, unless the order is ALL, does not
	/// reschedule.
	/// </summary>
	public virtual void  deactivate() {
		model.animation.Play("idle");
		working = false;
	}
	
	public virtual void  save() {
		// Position parts are rounded and joined with "_", e.g. (1.2, 0, -3.6) gives "1_0_-4".
		string prefs = (((string.Empty + Mathf.Round(transform.position.x)) + "_" + Mathf.Round(transform.position.y)) + "_" + Mathf.Round(transform.position.z));
		// ay's three entries go to storage0 to storage2, followed by working and the window count.
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage0"),
			ay[0]}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage1"),
			ay[1]}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage2"),
			ay[2]}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(prefs, "storageWorking"),
			working}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(prefs, "storageMachineCount"),
			storageMachineCount}, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Reads kind (storage2) and name (storage0) first because applyStorage needs both along with
	/// the count; working and the window count follow. Dropping is not scheduled here; activate or
	/// Apply starts it.
	/// </summary>
	public virtual void  load() {
		string prefs = (((string.Empty + Mathf.Round(transform.position.x)) + "_" + Mathf.Round(transform.position.y)) + "_" + Mathf.Round(transform.position.z));
		object kindData = RuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage2"),
			"String"});
		if (!(kindData is string)) {
			kindData = RuntimeServices.Coerce(kindData, typeof(string));
		}
		string kind = (string)kindData;
		object nameData = RuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage0"),
			"String"});
		if (!(nameData is string)) {
			nameData = RuntimeServices.Coerce(nameData, typeof(string));
		}
		string name = (string)nameData;
		applyStorage(kind, name, RuntimeServices.UnboxInt32(RuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(prefs, "storage1"),
			"int"})));
		working = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(prefs, "storageWorking"),
			"boolean"}, typeof(MonoBehaviour)));
		storageMachineCount = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(prefs, "storageMachineCount"),
			"int"}, typeof(MonoBehaviour)));
		// A negative saved window count restores ALL mode.
		if (storageMachineCount < 0) {
			allOfThem = true;
			UnityRuntimeServices.Invoke(system, "getStorage", new object[] {
				this.name,
				"count"}, typeof(MonoBehaviour));
		}
	}
	
	public virtual void  Main() {
	}
}
