/*
 * Keeps the game's global state in one component that survives scene loads: prefab catalogs for
 * items, machines and others, recipes built from item ingredients, storage, flags, money and
 * progress. Scene changes are queued through loadLevel, and Update performs the load once the fade
 * value waitToLoad has fallen to 0, while OnGUI draws the black overlay. Saving goes through
 * saveData, which writes each value to PlayerPrefs under its name plus the slot number plus a type
 * tag, and records the key in keyList so the slot's next save can delete it. loadField reads the
 * same keys back after the field scene loads. getObject is the shared lookup for prices, names,
 * icons and descriptions.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class system : MonoBehaviour
{
	/// <summary>
	/// Creates every Array up front so that Start, loadRecipe, addStorage and the load code can
	/// Clear or Add on them without null checks. saveDataName gets four entries, matching the loops
	/// in Awake and save that read slots 0 to 3.
	/// </summary>
	public system()
	{
		this.recipes = new Array();
		this.flag = new Array();
		this.gateInfo = new Array();
		this.storageArray = new Array();
		this.fieldStat = new Array();
		// fieldWidth 1 and fieldWidthMax 8 are the bounds getProgress scales between: (1 - 1) / (8
		// - 1) gives a field share of 0.
		this.fieldWidth = 1;
		this.fieldWidthMax = 8;
		this.houseLevelMax = 5;
		this.recipeDescriptionCache = new Array();
		this.saveDataName = new string[4];
		this.saleRecord = new Array();
		this.expandable = 1;
		this.keyList = new Array();
		this.machinesToSave = new Array();
		// 100 is also the lower bound loadField clamps a loaded electricityMax to.
		this.electricityMax = 100;
		this.payCheck = new Array();
	}

	/// <summary>
	/// Runs before Start. It caches the news component that save, loadField and getProgress read,
	/// and keeps this object alive across scene loads so the state carries from "opening" into
	/// "testScene".
	/// </summary>
	public virtual void Awake()
	{
		this.expandable = 1;
		this.news = this.GetComponent("news");
		// Objects on the "items" layer never collide with each other.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("items"), LayerMask.NameToLayer("items"));
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		// Reads the labels of slots 0 to 3. A slot that was never saved shows "EMPTY". The slot 4
		// label written by save is not read here.
		int i = 0;
		while (i < 4)
		{
			this.saveDataName[i] = PlayerPrefs.GetString(RuntimeServices.op_Addition("saveDataName", i), "EMPTY");
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Fills the containers before the first scene is queued. loadLevel only sets levelToLoad, so
	/// "opening" is actually loaded by a later Update once the fade reaches 0.
	/// </summary>
	public virtual void Start()
	{
		this.saleRecord.Clear();
		int i = 0;
		while (i < 7)
		{
			// Seven [0, 0] pairs. save and loadField read and write exactly seven, so this count must
			// match them.
			this.saleRecord.Add(new Array(new object[] { 0, 0 }));
			i = checked(i + 1);
		}
		// loadRecipe reads items, so items must already be set when Start runs.
		this.loadRecipe();
		// One key list per save slot, indexed by currentSave, slots 0 to 4.
		this.keyList.Add(new Array(), new Array(), new Array(), new Array(), new Array());
		this.loadLevel("opening");
	}

	/// <summary>
	/// Handles the hotkeys and drives the fade that comes before and after every queued scene load.
	/// </summary>
	public virtual void Update()
	{
		// V toggles mute. save writes the flag and loadField reads it back.
		if (Input.GetKeyDown(KeyCode.V))
		{
			this.mute = !this.mute;
		}
		if (Input.GetKeyDown(KeyCode.M))
		{
			Screen.showCursor = !Screen.showCursor;
		}
		// Every key below needs either Shift key held down.
		if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
		{
			if (Input.GetKeyDown(KeyCode.F))
			{
				// Shift+F switches to fullscreen at the desktop resolution, or back to windowed
				// mode.
				if (!Screen.fullScreen)
				{
					this.toggleScreen(true);
				}
				else
				{
					this.toggleScreen(false);
				}
			}
			// cheatMode is never cleared in this class. It enables Shift+M and Shift+T below and
			// changes what newGame hands out.
			if (Input.GetKeyDown(KeyCode.C))
			{
				this.cheatMode = true;
			}
			if (Input.GetKeyDown(KeyCode.Q))
			{
				// This loads the scene at once, without going through levelToLoad and the fade.
				Application.LoadLevel("itemShowcase");
			}
			if (Input.GetKeyDown(KeyCode.P))
			{
				// Money is added through fieldGUI.modifyMoney on the "GUI" object, so that object
				// must exist in the current scene.
				UnityRuntimeServices.Invoke(GameObject.Find("GUI").GetComponent("fieldGUI"), "modifyMoney", new object[] { 1000 }, typeof(MonoBehaviour));
				this.chargeCoefficient = 0;
			}
			if (Input.GetKeyDown(KeyCode.D))
			{
				// This wipes every PlayerPrefs key, including all save slots, slot labels and the
				// key lists.
				PlayerPrefs.DeleteAll();
			}
			// A plain M press also reaches the cursor toggle above, so this combination also flips
			// the cursor.
			if (Input.GetKeyDown(KeyCode.M) && this.cheatMode)
			{
				this.money = 99999;
			}
			if (Input.GetKeyDown(KeyCode.T) && this.cheatMode)
			{
				// Sets the "time" property of the sunLight component on "sunBall" to 21.8.
				RuntimeServices.SetProperty(GameObject.Find("sunBall").GetComponent("sunLight"), "time", 21.8f);
			}
		}
		// While a level is queued, waitToLoad counts down toward 0 (black). Once the load has
		// happened and levelToLoad is null again, it counts back up toward 1 (clear).
		if (this.levelToLoad != null)
		{
			// The load waits for both conditions: the scene can be streamed and the fade has
			// reached exactly 0. At normal time scale, starting from 1, this takes about one
			// second.
			if (Application.CanStreamedLevelBeLoaded(this.levelToLoad) && !(this.waitToLoad > 0))
			{
				Application.LoadLevel(this.levelToLoad);
				this.levelToLoad = null;
			}
			// When timeScale is not 1, a fixed 0.01 per frame is used instead of scaled time, so a
			// full fade takes 100 frames even while the game is paused.
			if (Time.timeScale != 1)
			{
				this.waitToLoad -= 0.01f;
			}
			else
			{
				this.waitToLoad -= Time.deltaTime;
			}
			// The clamp makes the value land exactly on 0, which the "> 0" test above needs before
			// it can load.
			this.waitToLoad = Mathf.Clamp01(this.waitToLoad);
		}
		else
		{
			// The fade-in stops once it reaches 1. The fade-out uses deltaTime, while this fade-in
			// uses smoothDeltaTime.
			if (!(this.waitToLoad >= 1))
			{
				if (Time.timeScale != 1)
				{
					this.waitToLoad += 0.01f;
				}
				else
				{
					this.waitToLoad += Time.smoothDeltaTime;
				}
				this.waitToLoad = Mathf.Clamp01(this.waitToLoad);
			}
		}
	}

	/// <summary>
	/// Draws a full-screen blackOut texture whose alpha is the inverse of waitToLoad. For example,
	/// 0.25 gives alpha 0.75. Nothing is drawn once the fade is fully clear at 1.
	/// </summary>
	public virtual void OnGUI()
	{
		if (!(this.waitToLoad >= 1))
		{
			float alpha = 1 - this.waitToLoad;
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.blackOut);
		}
	}

	/// <summary>
	/// Rebuilds recipes from the items array in items order. save and loadField store each recipe's
	/// unlocked slot by this index, so the items list must be the same when saving and loading.
	/// </summary>
	public virtual void loadRecipe()
	{
		this.recipes.Clear();
		int i = 0;
		while (i < this.items.Length)
		{
			Component component = this.items[i].GetComponent("item");
			// Only items with at least one ingredient become recipes. Each entry is [gameName,
			// price XOR 2, merged ingredients, niceName, unlocked]. For example, a price of 10
			// becomes 8. The unlocked slot starts false and is set by addStorage("recipe", ...) or
			// by loadField.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(component, "ingredients"), "length"), 0)))
			{
				Array array = new Array();
				array.Add(UnityRuntimeServices.GetProperty(component, "gameName"));
				array.Add(RuntimeServices.InvokeBinaryOperator("op_ExclusiveOr", UnityRuntimeServices.GetProperty(component, "price"), 2));
				object props = UnityRuntimeServices.GetProperty(component, "ingredients");
				// The raw ingredient list may repeat names. ingredientsToArray merges it into
				// [name, count] pairs.
				array.Add(this.ingredientsToArray(props is string[] ? (string[])props : (string[])RuntimeServices.Coerce(props, typeof(string[]))));
				array.Add(UnityRuntimeServices.GetProperty(component, "niceName"));
				array.Add(false);
				this.recipes.Add(array);
			}
			i = checked(i + 1);
		}
		// Logs the number of recipes built.
		Debug.Log(this.recipes.length);
	}

	/// <summary>
	/// Merges repeated names into [name, count] pairs, keeping the order in which each name first
	/// appears. For example, ["a","a","b"] becomes [["a",2],["b",1]]. An empty input gives an empty
	/// Array.
	/// </summary>
	public virtual Array ingredientsToArray(string[] ings)
	{
		Array array = new Array();
		int i = 0;
		while (i < ings.Length)
		{
			bool isNew = true;
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(array);
			while (enumerator.MoveNext())
			{
				object entry = enumerator.Current;
				if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(entry, string.Empty, new object[] { 0 }), ings[i]))
				{
					RuntimeServices.SetSlice(entry, string.Empty, new object[] { 1, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(entry, string.Empty, new object[] { 1 }), 1) });
					// Writes the changed pair back through the enumerator before leaving the inner
					// loop.
					UnityRuntimeServices.Update(enumerator, entry);
					isNew = false;
					break;
				}
			}
			if (isNew)
			{
				array.Add(new Array(new object[] { ings[i], 1 }));
			}
			i = checked(i + 1);
		}
		return array;
	}

	/// <summary>
	/// true switches to fullscreen at the monitor's current resolution. false only clears
	/// fullScreen and leaves the resolution as it is.
	/// </summary>
	public virtual void toggleScreen(bool f)
	{
		if (f)
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		else
		{
			Screen.fullScreen = false;
		}
	}

	/// <summary>
	/// Marks as found every items entry whose gameName equals gn. The loop runs to
	/// itemsFound.Length, which applyItem sizes to match items.
	/// </summary>
	public virtual void findItem(string gn)
	{
		int i = 0;
		while (i < this.itemsFound.Length)
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.items[i].GetComponent("item"), "gameName"), gn))
			{
				this.itemsFound[i] = true;
			}
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Scans the whole array, so the last entry with a matching gameName wins. When nothing
	/// matches, it returns items[0] instead of null.
	/// </summary>
	public virtual GameObject getItem(string param)
	{
		GameObject gameObject = null;
		int i = 0;
		while (i < this.items.Length)
		{
			if (RuntimeServices.EqualityOperator(param, UnityRuntimeServices.GetProperty(this.items[i].GetComponent("item"), "gameName")))
			{
				gameObject = this.items[i];
			}
			i = checked(i + 1);
		}
		return gameObject != null ? gameObject : this.items[0];
	}

	/// <summary>
	/// kind picks the catalog ("item", "machine", "recipe" or "other"). All of that entry's fields
	/// are gathered, and wht then picks the one to return. An unknown kind is logged, leaving a
	/// null prefab, price 0 and null strings.
	/// </summary>
	[DuckTyped]
	public virtual object getObject(string kind, string nm, string wht)
	{
		GameObject prefab = null;
		int price = 0;
		string niceName = null;
		Texture icon = null;
		string description = null;
		object props;
		if (RuntimeServices.EqualityOperator(kind, "item"))
		{
			prefab = this.getItem(nm);
			// Because getItem falls back to items[0], an unknown item name yields the first item's
			// data.
			price = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "price"));
			props = UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "niceName");
			niceName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "icon");
			icon = props is Texture ? (Texture)props : (Texture)RuntimeServices.Coerce(props, typeof(Texture));
			props = UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "description");
			description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
		}
		else if (RuntimeServices.EqualityOperator(kind, "machine"))
		{
			prefab = this.getMachine(nm);
			price = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(this.getMachine(nm).GetComponent("machine"), "price"));
			props = UnityRuntimeServices.GetProperty(this.getMachine(nm).GetComponent("machine"), "niceName");
			niceName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = UnityRuntimeServices.GetProperty(this.getMachine(nm).GetComponent("machine"), "icon");
			icon = props is Texture ? (Texture)props : (Texture)RuntimeServices.Coerce(props, typeof(Texture));
			props = UnityRuntimeServices.GetProperty(this.getMachine(nm).GetComponent("machine"), "description");
			description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			// The machine's fee is appended on a new line. For example, a fee of 5 gives a
			// description ending in "\n   $5 per action".
			props = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(description, "\n   $"), UnityRuntimeServices.GetProperty(this.getMachine(nm).GetComponent("machine"), "fee")), " per action");
			description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
		}
		else if (RuntimeServices.EqualityOperator(kind, "recipe"))
		{
			// A recipe has no prefab. Its name is the item's niceName plus " (Recipe)", and its
			// price is slot 1 of the recipe entry, the value loadRecipe stored after XOR 2. An
			// item priced 10 therefore shows a recipe price of 8.
			prefab = null;
			props = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "niceName"), " (Recipe)");
			niceName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			price = RuntimeServices.UnboxInt32(this.getRecipe(nm)[1]);
			props = UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "icon");
			icon = props is Texture ? (Texture)props : (Texture)RuntimeServices.Coerce(props, typeof(Texture));
			// The ingredient text is built only when the description is asked for, because it
			// needs one item lookup per ingredient.
			if (RuntimeServices.EqualityOperator(wht, "description"))
			{
				props = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "Recipe for ", UnityRuntimeServices.GetProperty(this.getItem(nm).GetComponent("item"), "niceName")), "\n");
				description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
				int j = 0;
				while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", j, UnityRuntimeServices.GetProperty(this.getRecipe(nm)[2], "length"))))
				{
					props = RuntimeServices.GetSlice(RuntimeServices.GetSlice(this.getRecipe(nm)[2], string.Empty, new object[] { j }), string.Empty, new object[] { 0 });
					string ingredientName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
					// Each ingredient adds "niceName x" plus its count, followed by four spaces. A
					// recipe with two of one ingredient adds "niceName x2    " to the text.
					props = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", description, UnityRuntimeServices.GetProperty(this.getItem(ingredientName).GetComponent("item"), "niceName")), " x"), RuntimeServices.GetSlice(RuntimeServices.GetSlice(this.getRecipe(nm)[2], string.Empty, new object[] { j }), string.Empty, new object[] { 1 })), "    ");
					description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
					j = checked(j + 1);
				}
			}
		}
		else if (RuntimeServices.EqualityOperator(kind, "other"))
		{
			prefab = null;
			// "other" entries come from the others array, read through their "other" component.
			prefab = this.getOther(nm);
			price = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(this.getOther(nm).GetComponent("other"), "price"));
			props = UnityRuntimeServices.GetProperty(this.getOther(nm).GetComponent("other"), "niceName");
			niceName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = UnityRuntimeServices.GetProperty(this.getOther(nm).GetComponent("other"), "icon");
			icon = props is Texture ? (Texture)props : (Texture)RuntimeServices.Coerce(props, typeof(Texture));
			props = UnityRuntimeServices.GetProperty(this.getOther(nm).GetComponent("other"), "description");
			description = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
		}
		else
		{
			// Logs "ERROR" followed by kind, nm and wht, joined by dashes.
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ERROR", kind), "-"), nm), "-"), wht));
		}
		object result;
		// "icon" falls back to placeHolderTex when the entry has no icon. Any wht other than the
		// five names handled here returns null.
		if (RuntimeServices.EqualityOperator(wht, "object"))
		{
			result = prefab;
		}
		else if (RuntimeServices.EqualityOperator(wht, "price"))
		{
			result = price;
		}
		else if (RuntimeServices.EqualityOperator(wht, "niceName"))
		{
			result = niceName;
		}
		else if (RuntimeServices.EqualityOperator(wht, "icon"))
		{
			result = icon != null ? icon : this.placeHolderTex;
		}
		else
		{
			result = !RuntimeServices.EqualityOperator(wht, "description") ? null : description;
		}
		return result;
	}

	/// <summary>
	/// The last machine whose gameName matches wins. Unlike getItem, it returns null when none
	/// matches.
	/// </summary>
	public virtual GameObject getMachine(string param)
	{
		GameObject gameObject = null;
		int i = 0;
		while (i < this.machines.Length)
		{
			if (RuntimeServices.EqualityOperator(param, UnityRuntimeServices.GetProperty(this.machines[i].GetComponent("machine"), "gameName")))
			{
				gameObject = this.machines[i];
			}
			i = checked(i + 1);
		}
		return gameObject;
	}

	/// <summary>
	/// Same search over others. It returns null when no gameName matches.
	/// </summary>
	public virtual GameObject getOther(string param)
	{
		GameObject gameObject = null;
		int i = 0;
		while (i < this.others.Length)
		{
			if (RuntimeServices.EqualityOperator(param, UnityRuntimeServices.GetProperty(this.others[i].GetComponent("other"), "gameName")))
			{
				gameObject = this.others[i];
			}
			i = checked(i + 1);
		}
		return gameObject;
	}

	/// <summary>
	/// Returns the very Array held in recipes, so writes through it, such as addStorage setting
	/// index 4, change the stored recipe. When no name matches, it logs a warning and returns a new
	/// empty Array.
	/// </summary>
	public virtual Array getRecipe(string param)
	{
		Array array = new Array();
		bool flag = false;
		int i = 0;
		while (i < this.recipes.length)
		{
			if (RuntimeServices.EqualityOperator(param, RuntimeServices.GetSlice(this.recipes[i], string.Empty, new object[] { 0 })))
			{
				object props = this.recipes[i];
				array = props is Array ? (Array)props : (Array)RuntimeServices.Coerce(props, typeof(Array));
				flag = true;
			}
			i = checked(i + 1);
		}
		if (!flag)
		{
			Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition("getRecipe can't find ", param), ", check itemMaker"));
		}
		return array;
	}

	/// <summary>
	/// Replaces the machine catalog. Each passed object must expose a gameObject property.
	/// </summary>
	public virtual void applyMachine(object[] objects)
	{
		this.machines = new GameObject[objects.Length];
		int i = 0;
		while (i < objects.Length)
		{
			object props = UnityRuntimeServices.GetProperty(objects[i], "gameObject");
			this.machines[i] = props is GameObject ? (GameObject)props : (GameObject)RuntimeServices.Coerce(props, typeof(GameObject));
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Replaces the item catalog and resets itemsFound to all false, sized to match items. recipes
	/// is rebuilt only by loadRecipe.
	/// </summary>
	public virtual void applyItem(object[] objects)
	{
		this.items = new GameObject[objects.Length];
		this.itemsFound = new bool[objects.Length];
		int i = 0;
		while (i < objects.Length)
		{
			object props = UnityRuntimeServices.GetProperty(objects[i], "gameObject");
			this.items[i] = props is GameObject ? (GameObject)props : (GameObject)RuntimeServices.Coerce(props, typeof(GameObject));
			i = checked(i + 1);
		}
	}

	public virtual void applyStorage()
	{
	}

	/// <summary>
	/// Entries are [kind, name, count, icon, niceName, description] and are matched by name alone,
	/// whatever their kind. Counts are clamped to [0, maxStorage]. For example, with maxStorage 99,
	/// adding 10 to 95 gives 99. A negative count lowers the total.
	/// </summary>
	public virtual void addStorage(string kind, string name, int count)
	{
		// The name "storage" is ignored.
		if (RuntimeServices.EqualityOperator(name, "storage"))
		{
			return;
		}
		// Recipes are not stored. Adding one only sets its unlocked slot, index 4, to true.
		if (RuntimeServices.EqualityOperator(kind, "recipe"))
		{
			this.getRecipe(name)[4] = true;
			return;
		}
		bool flag = false;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.storageArray);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 1 }), name))
			{
				RuntimeServices.SetSlice(obj, string.Empty, new object[] { 2, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(obj, string.Empty, new object[] { 2 }), count) });
				UnityRuntimeServices.Update(enumerator, obj);
				// The clamp comes after the addition, so the total is capped and never the
				// increment alone.
				RuntimeServices.SetSlice(obj, string.Empty, new object[] { 2, Mathf.Clamp(RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 2 })), 0, this.maxStorage) });
				UnityRuntimeServices.Update(enumerator, obj);
				flag = true;
			}
		}
		if (!flag)
		{
			Array array = new Array();
			array.Add(kind);
			array.Add(name);
			array.Add(Mathf.Clamp(count, 0, this.maxStorage));
			if (RuntimeServices.EqualityOperator(kind, "item"))
			{
				array.Add(UnityRuntimeServices.GetProperty(this.getItem(name).GetComponent("item"), "icon"));
				array.Add(UnityRuntimeServices.GetProperty(this.getItem(name).GetComponent("item"), "niceName"));
				array.Add(this.getObject("item", name, "description"));
			}
			else if (RuntimeServices.EqualityOperator(kind, "machine"))
			{
				array.Add(UnityRuntimeServices.GetProperty(this.getMachine(name).GetComponent("machine"), "icon"));
				array.Add(UnityRuntimeServices.GetProperty(this.getMachine(name).GetComponent("machine"), "niceName"));
				array.Add(this.getObject("machine", name, "description"));
			}
			else if (RuntimeServices.EqualityOperator(kind, "other"))
			{
				// "other" is placed in the scene as a new instance rather than counted, and the
				// check below keeps it out of storageArray.
				UnityEngine.Object.Instantiate(this.getOther(name));
			}
			if (!RuntimeServices.EqualityOperator(kind, "other"))
			{
				this.storageArray.Add(array);
			}
		}
	}

	/// <summary>
	/// Returns the count of the first entry whose name matches. It returns 0 when no entry matches
	/// or when what is not "count".
	/// </summary>
	public virtual int searchStorage(string name, string what)
	{
		int count = 0;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.storageArray);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 1 }), name))
			{
				count = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 2 }));
				UnityRuntimeServices.Update(enumerator, obj);
				break;
			}
		}
		return RuntimeServices.EqualityOperator(what, "count") ? count : 0;
	}

	/// <summary>
	/// kind is not used. Every entry with this name is lowered by count and floored at 0. For
	/// example, 3 minus 5 gives 0. Entries at 0 stay in storageArray.
	/// </summary>
	public virtual void removeStorage(string kind, string name, int count)
	{
		int i = 0;
		while (i < this.storageArray.length)
		{
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 1 }), name))
			{
				RuntimeServices.SetSlice(this.storageArray[i], string.Empty, new object[] { 2, RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 2 }), count) });
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 2 }), 0)))
				{
					RuntimeServices.SetSlice(this.storageArray[i], string.Empty, new object[] { 2, 0 });
				}
			}
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Returns the boxed count of the first matching entry when wht is "count", and 0 in every
	/// other case.
	/// </summary>
	[DuckTyped]
	public virtual object getStorage(string nm, string wht)
	{
		for (int i = 0; i < this.storageArray.length; i = checked(i + 1))
		{
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 1 }), nm) && RuntimeServices.EqualityOperator(wht, "count"))
			{
				return RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 2 });
			}
		}
		return 0;
	}

	/// <summary>
	/// Builds a new storageArray with item entries first and machine entries after them, each group
	/// in ascending name order. Entries of any other kind are not copied into the result.
	/// </summary>
	public virtual void sortStorage()
	{
		Array array = new Array();
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.storageArray);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			array.Add(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 1 }));
			UnityRuntimeServices.Update(enumerator, obj);
		}
		// The sort is on names only. The two passes below then pull entries out by name and kind.
		array.Sort();
		Array sorted = new Array();
		int j = 0;
		while (j < array.length)
		{
			enumerator = UnityRuntimeServices.GetEnumerator(this.storageArray);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 1 }), array[j]) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 0 }), "item"))
				{
					sorted.Add(obj);
					UnityRuntimeServices.Update(enumerator, obj);
				}
			}
			j = checked(j + 1);
		}
		j = 0;
		while (j < array.length)
		{
			enumerator = UnityRuntimeServices.GetEnumerator(this.storageArray);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 1 }), array[j]) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(obj, string.Empty, new object[] { 0 }), "machine"))
				{
					sorted.Add(obj);
					UnityRuntimeServices.Update(enumerator, obj);
				}
			}
			j = checked(j + 1);
		}
		this.storageArray = sorted;
	}

	/// <summary>
	/// Compares each stored flag with st and stops at the first equal one.
	/// </summary>
	public virtual bool checkFlag(string st)
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.flag);
		while (enumerator.MoveNext())
		{
			if (RuntimeServices.EqualityOperator(enumerator.Current, st))
			{
				return true;
			}
		}
		return false;
	}

	public virtual void save()
	{
		// The "GUI" object's fieldGUI must be present, because its settings are written at the end
		// of save.
		Component component = GameObject.Find("GUI").GetComponent("fieldGUI");
		int i = 0;
		// A slot not saved or loaded in this run takes the list of keys its last save wrote, as
		// loadField does.
		if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.keyList[this.currentSave], "length")))
		{
			this.readKeyList();
		}
		// Deletes every key written by this slot's last save, under each type suffix saveData
		// gives it, so entries that have since left storage, flags or news do not linger and get
		// read back.
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(this.keyList[this.currentSave], "length"))))
		{
			object key = RuntimeServices.GetSlice(this.keyList[this.currentSave], string.Empty, new object[] { i });
			string keyName = key is string ? (string)key : (string)RuntimeServices.Coerce(key, typeof(string));
			foreach (string suffix in new string[] { "int", "float", "String", "boolean", "Vector3x", "Vector3y", "Vector3z" })
			{
				if (PlayerPrefs.HasKey(keyName + suffix))
				{
					PlayerPrefs.DeleteKey(keyName + suffix);
				}
			}
			i = checked(i + 1);
		}
		// The list is emptied after the old keys are deleted, so the saveData calls below rebuild
		// it with exactly the keys this save writes.
		UnityRuntimeServices.Invoke(this.keyList[this.currentSave], "Clear", new object[0], typeof(MonoBehaviour));
		// With isNewGame false, the next "testScene" load runs loadField instead of placing a
		// fresh push pad.
		this.isNewGame = false;
		// fieldWidth and expandable are floats and go under the "float" tag. loadField reads them
		// back as floats.
		this.saveData("isNewGame", false);
		this.saveData("electricityMax", this.electricityMax);
		this.saveData("money", this.money);
		this.saveData("day", this.day);
		this.saveData("houseLevel", this.houseLevel);
		this.saveData("fieldWidth", this.fieldWidth);
		this.saveData("expandable", this.expandable);
		// machinesToSave is emptied before the "save" broadcast to the machines and items objects
		// and the piggyBank message. Its entries are written further down, after these calls have
		// run.
		this.machinesToSave.Clear();
		GameObject.Find("machines").BroadcastMessage("save", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("items").BroadcastMessage("save", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("piggyBank").SendMessage("save");
		// The storage length is written first so loadField knows how many indexed entries to read.
		// Each entry i is stored as storageKind{i}, storageName{i} and storageCount{i}.
		this.saveData("storageLength", this.storageArray.length);
		i = 0;
		while (i < this.storageArray.length)
		{
			this.saveData(RuntimeServices.op_Addition("storageKind", i), RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 0 }));
			this.saveData(RuntimeServices.op_Addition("storageName", i), RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 1 }));
			this.saveData(RuntimeServices.op_Addition("storageCount", i), RuntimeServices.GetSlice(this.storageArray[i], string.Empty, new object[] { 2 }));
			i = checked(i + 1);
		}
		// Flags are written by index together with their count. loadField clears flag and reads
		// them back in the same order.
		this.saveData("flagLength", this.flag.length);
		int j = 0;
		while (j < this.flag.length)
		{
			this.saveData(RuntimeServices.op_Addition("flag", j), this.flag[j]);
			j = checked(j + 1);
		}
		// Each recipe's unlocked value is stored by its position in recipes.
		this.saveData("recipeLength", this.recipes.length);
		int k = 0;
		while (k < this.recipes.length)
		{
			this.saveData(RuntimeServices.op_Addition("recipe", k), RuntimeServices.GetSlice(this.recipes[k], string.Empty, new object[] { 4 }));
			k = checked(k + 1);
		}
		// No length is written for itemsFound. loadField reads as many entries as the current
		// itemsFound array holds.
		int l = 0;
		while (l < this.itemsFound.Length)
		{
			this.saveData(RuntimeServices.op_Addition("itemsFound", l), this.itemsFound[l]);
			l = checked(l + 1);
		}
		this.saveData("newsRecordLength", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.news, "newsRecord"), "length"));
		int m = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", m, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.news, "newsRecord"), "length"))))
		{
			this.saveData(RuntimeServices.op_Addition("newsRecordName", m), RuntimeServices.GetSlice(RuntimeServices.GetSlice(this.news, "newsRecord", new object[] { m }), string.Empty, new object[] { 0 }));
			this.saveData(RuntimeServices.op_Addition("newsRecordCount", m), RuntimeServices.GetSlice(RuntimeServices.GetSlice(this.news, "newsRecord", new object[] { m }), string.Empty, new object[] { 1 }));
			this.saveData(RuntimeServices.op_Addition("newsRecordLastDay", m), RuntimeServices.GetSlice(RuntimeServices.GetSlice(this.news, "newsRecord", new object[] { m }), string.Empty, new object[] { 2 }));
			m = checked(m + 1);
		}
		this.saveData("gamePlayed", 1);
		// Exactly seven saleRecord pairs, matching the seven that Start creates.
		int n = 0;
		while (n < 7)
		{
			this.saveData(RuntimeServices.op_Addition("saleRecord0", n), RuntimeServices.GetSlice(this.saleRecord[n], string.Empty, new object[] { 0 }));
			this.saveData(RuntimeServices.op_Addition("saleRecord1", n), RuntimeServices.GetSlice(this.saleRecord[n], string.Empty, new object[] { 1 }));
			n = checked(n + 1);
		}
		// Slot 4 is labelled "Auto " plus the day count, " Days $" and the money. Other slots get,
		// for example, "3Days $250" for day 3 with 250 money. The label is written with
		// PlayerPrefs directly, so it is not added to keyList.
		if (this.currentSave == 4)
		{
			PlayerPrefs.SetString(RuntimeServices.op_Addition("saveDataName", this.currentSave), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Auto ", this.day), " Days $"), this.money));
		}
		else
		{
			PlayerPrefs.SetString(RuntimeServices.op_Addition("saveDataName", this.currentSave), RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.day, "Days $"), this.money));
		}
		// Refreshes the cached labels of slots 0 to 3 so any menu reading saveDataName shows the
		// new label.
		i = 0;
		while (i < 4)
		{
			this.saveDataName[i] = PlayerPrefs.GetString(RuntimeServices.op_Addition("saveDataName", i), "EMPTY");
			i = checked(i + 1);
		}
		i = 0;
		while (i < this.machinesToSave.length)
		{
			this.saveData(RuntimeServices.op_Addition("machinesToSave", i), this.machinesToSave[i]);
			i = checked(i + 1);
		}
		// The length is written after the entries. loadField reads it before instantiating machines,
		// so both must agree.
		this.saveData("machinesToSaveLength", this.machinesToSave.length);
		// keyLength and the key{slot}{i} strings list the keys written by this save. loadField reads
		// them back into keyList so a later save can delete them.
		this.saveData("keyLength", UnityRuntimeServices.GetProperty(this.keyList[this.currentSave], "length"));
		int o = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", o, UnityRuntimeServices.GetProperty(this.keyList[this.currentSave], "length"))))
		{
			object key = RuntimeServices.GetSlice(this.keyList[this.currentSave], string.Empty, new object[] { o });
			string keyName = key is string ? (string)key : (string)RuntimeServices.Coerce(key, typeof(string));
			// Each key name is written with PlayerPrefs directly under "key", the slot and the
			// index, so these entries are not added to keyList. readKeyList reads them.
			PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("key", this.currentSave), o), keyName);
			o = checked(o + 1);
		}
		// The GUI and screen settings are written last. loadField restores them near its end.
		this.saveData("navigationMode", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(component, "cameraController"), "navigationMode"));
		this.saveData("showHelpMessage", UnityRuntimeServices.GetProperty(component, "showHelpMessage"));
		this.saveData("mute", this.mute);
		this.saveData("applyOnClose", UnityRuntimeServices.GetProperty(component, "applyOnClose"));
		this.saveData("placeMode", UnityRuntimeServices.GetProperty(component, "placeMode"));
		this.saveData("showCursor", Screen.showCursor);
		Debug.Log(UnityRuntimeServices.GetProperty(this.keyList[this.currentSave], "length"));
	}

	/// <summary>
	/// Runs after every scene load. Outside a new game, only "testScene" triggers loadField. In a
	/// new game, one push pad is placed at (4, 0.2, -1) under "machines", activated and registered
	/// with fieldGUI. This repeats on each load until save or load clears isNewGame.
	/// </summary>
	public virtual void OnLevelWasLoaded()
	{
		if (!this.isNewGame)
		{
			if (Application.loadedLevelName == "testScene")
			{
				this.loadField();
			}
		}
		else
		{
			object props = this.getObject("machine", "pushPad", "object");
			UnityEngine.Object prefab = props is UnityEngine.Object ? (UnityEngine.Object)props : (UnityEngine.Object)RuntimeServices.Coerce(props, typeof(UnityEngine.Object));
			props = UnityEngine.Object.Instantiate(prefab);
			GameObject gameObject = props is GameObject ? (GameObject)props : (GameObject)RuntimeServices.Coerce(props, typeof(GameObject));
			gameObject.transform.position = new Vector3(4, 0.2f, -1);
			gameObject.transform.parent = GameObject.Find("machines").transform;
			gameObject.BroadcastMessage("activate");
			UnityRuntimeServices.Invoke(GameObject.Find("GUI").GetComponent("fieldGUI"), "registerPlace", new object[] { gameObject }, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// currentSave must already hold the slot to read. The actual reading happens in loadField once
	/// "testScene" has loaded.
	/// </summary>
	public virtual void load()
	{
		this.isNewGame = false;
		this.loadLevel("testScene");
	}

	/// <summary>
	/// Adds to this slot's keyList the keys its last save wrote, from the keyLength and
	/// key{slot}{i} entries that save writes.
	/// </summary>
	public virtual void readKeyList()
	{
		int i = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, this.loadData("keyLength", "int"))))
		{
			UnityRuntimeServices.Invoke(this.keyList[this.currentSave], "Add", new object[] { PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("key", this.currentSave), i)) }, typeof(MonoBehaviour));
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Rebuilds the field from the current slot's keys. Missing keys come back as 0, false or an
	/// empty string. For example, a missing electricityMax reads as 0 and is then clamped up to
	/// 100. Machines are placed before storage and flags are restored, and the "load" broadcast to
	/// the machines object comes last, after every machine exists.
	/// </summary>
	public virtual void loadField()
	{
		Component component = GameObject.Find("GUI").GetComponent("fieldGUI");
		int i = 0;
		// The slot's old key list is read first so that the next save can delete the keys written
		// by the last one.
		this.readKeyList();
		this.money = RuntimeServices.UnboxInt32(this.loadData("money", "int"));
		this.day = RuntimeServices.UnboxInt32(this.loadData("day", "int"));
		this.houseLevel = RuntimeServices.UnboxInt32(this.loadData("houseLevel", "int"));
		this.fieldWidth = RuntimeServices.UnboxSingle(this.loadData("fieldWidth", "float"));
		this.expandable = RuntimeServices.UnboxSingle(this.loadData("expandable", "float"));
		this.electricityMax = RuntimeServices.UnboxInt32(this.loadData("electricityMax", "int"));
		// A loaded value of 750 becomes 600, and 0 becomes 100.
		this.electricityMax = Mathf.Clamp(this.electricityMax, 100, 600);
		i = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, this.loadData("machinesToSaveLength", "int"))))
		{
			// Each machinesToSave entry is a key string that names its own set of entries:
			// machineGameName, machinePos, machineRot and machineWorking, each followed by that
			// string.
			object props = this.loadData(RuntimeServices.op_Addition("machinesToSave", i), "String");
			string machineKey = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = this.loadData(RuntimeServices.op_Addition("machineGameName", machineKey), "String");
			string machineName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = this.getObject("machine", machineName, "object");
			UnityEngine.Object prefab = props is UnityEngine.Object ? (UnityEngine.Object)props : (UnityEngine.Object)RuntimeServices.Coerce(props, typeof(UnityEngine.Object));
			props = UnityEngine.Object.Instantiate(prefab);
			GameObject machine = props is GameObject ? (GameObject)props : (GameObject)RuntimeServices.Coerce(props, typeof(GameObject));
			machine.transform.parent = GameObject.Find("machines").transform;
			// For Vector3 values, loadData adds "Vector3" and GetVector3 then adds x, y or z. An
			// axis with no stored value comes back as 6.66.
			machine.transform.position = (Vector3)this.loadData(RuntimeServices.op_Addition("machinePos", machineKey), "Vector3");
			Vector3 eulerAngles = (Vector3)this.loadData(RuntimeServices.op_Addition("machineRot", machineKey), "Vector3");
			Quaternion rotation = machine.transform.rotation;
			// The stored rotation is Euler angles, applied through a copied Quaternion and then
			// assigned back.
			rotation.eulerAngles = eulerAngles;
			machine.transform.rotation = rotation;
			RuntimeServices.SetProperty(machine.GetComponent("machine"), "working", this.loadData(RuntimeServices.op_Addition("machineWorking", machineKey), "boolean"));
			UnityRuntimeServices.Invoke(GameObject.Find("GUI").GetComponent("fieldGUI"), "registerPlace", new object[] { machine }, typeof(MonoBehaviour));
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Load", "machineGameName"), machineKey));
			i = checked(i + 1);
		}
		i = 0;
		// Items are read until the first missing "item{i}" int key, with a hard stop at 3000
		// entries. Indices must therefore be contiguous from 0; a gap ends the loop early.
		while (i < 3000)
		{
			if (!this.checkSave(RuntimeServices.op_Addition("item", i), "int"))
			{
				break;
			}
			string itemKey = RuntimeServices.op_Addition("item", i);
			object props = this.loadData(RuntimeServices.op_Addition(itemKey, "name"), "String");
			string itemName = props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string));
			props = this.getObject("item", itemName, "object");
			UnityEngine.Object prefab = props is UnityEngine.Object ? (UnityEngine.Object)props : (UnityEngine.Object)RuntimeServices.Coerce(props, typeof(UnityEngine.Object));
			props = UnityEngine.Object.Instantiate(prefab);
			GameObject item = props is GameObject ? (GameObject)props : (GameObject)RuntimeServices.Coerce(props, typeof(GameObject));
			// The item receives its base name "item{i}", without the slot number, and restores its
			// own state from it.
			item.SendMessage("load", RuntimeServices.op_Addition("item", i));
			i = checked(i + 1);
		}
		// Storage is rebuilt through addStorage, so counts are clamped to maxStorage again, and
		// icon, niceName and description are taken fresh from the prefabs.
		this.storageArray.Clear();
		i = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, this.loadData("storageLength", "int"))))
		{
			object kind = this.loadData(RuntimeServices.op_Addition("storageKind", i), "String");
			object name = this.loadData(RuntimeServices.op_Addition("storageName", i), "String");
			this.addStorage(kind is string ? (string)kind : (string)RuntimeServices.Coerce(kind, typeof(string)), name is string ? (string)name : (string)RuntimeServices.Coerce(name, typeof(string)), RuntimeServices.UnboxInt32(this.loadData(RuntimeServices.op_Addition("storageCount", i), "int")));
			i = checked(i + 1);
		}
		this.flag.Clear();
		int j = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", j, this.loadData("flagLength", "int"))))
		{
			this.flag.Add(this.loadData(RuntimeServices.op_Addition("flag", j), "String"));
			j = checked(j + 1);
		}
		// Writes each unlocked value into recipes by index, so recipes must already hold at least
		// recipeLength entries.
		int k = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", k, this.loadData("recipeLength", "int"))))
		{
			RuntimeServices.SetSlice(this.recipes[k], string.Empty, new object[] { 4, this.loadData(RuntimeServices.op_Addition("recipe", k), "boolean") });
			k = checked(k + 1);
		}
		int l = 0;
		while (l < this.itemsFound.Length)
		{
			this.itemsFound[l] = RuntimeServices.UnboxBoolean(this.loadData(RuntimeServices.op_Addition("itemsFound", l), "boolean"));
			l = checked(l + 1);
		}
		// The news record is cleared and refilled with [name, count, lastDay] entries.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.news, "newsRecord"), "Clear", new object[0], typeof(MonoBehaviour));
		int m = 0;
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", m, this.loadData("newsRecordLength", "int"))))
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.news, "newsRecord"), "Add", new object[]
			{
				new Array(new object[]
				{
					this.loadData(RuntimeServices.op_Addition("newsRecordName", m), "String"),
					this.loadData(RuntimeServices.op_Addition("newsRecordCount", m), "int"),
					this.loadData(RuntimeServices.op_Addition("newsRecordLastDay", m), "int")
				})
			}, typeof(MonoBehaviour));
			m = checked(m + 1);
		}
		int n = 0;
		while (n < 7)
		{
			RuntimeServices.SetSlice(this.saleRecord[n], string.Empty, new object[] { 0, this.loadData(RuntimeServices.op_Addition("saleRecord0", n), "int") });
			RuntimeServices.SetSlice(this.saleRecord[n], string.Empty, new object[] { 1, this.loadData(RuntimeServices.op_Addition("saleRecord1", n), "int") });
			n = checked(n + 1);
		}
		GameObject.Find("piggyBank").SendMessage("load");
		// Recounts itemsFoundNum after itemsFound has been restored.
		this.getNumOfItemsFound();
		RuntimeServices.SetProperty(Camera.main.GetComponent("cameraController"), "navigationMode", this.loadData("navigationMode", "int"));
		RuntimeServices.SetProperty(component, "showHelpMessage", this.loadData("showHelpMessage", "boolean"));
		this.mute = RuntimeServices.UnboxBoolean(this.loadData("mute", "boolean"));
		RuntimeServices.SetProperty(component, "applyOnClose", this.loadData("applyOnClose", "boolean"));
		RuntimeServices.SetProperty(component, "placeMode", this.loadData("placeMode", "int"));
		Screen.showCursor = RuntimeServices.UnboxBoolean(this.loadData("showCursor", "boolean"));
		GameObject.Find("machines").BroadcastMessage("load", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sets up a fresh run and queues "testScene". OnLevelWasLoaded then places the first push pad,
	/// because isNewGame is true. flag is not cleared here.
	/// </summary>
	public virtual void newGame()
	{
		this.isNewGame = true;
		this.storageArray.Clear();
		if (this.cheatMode)
		{
			// Cheat mode unlocks the iceCube recipe, adds a fixed list of progress flags, sets
			// money to 999999, and stocks 100 of every machine not marked unmovable, which
			// addStorage clamps to maxStorage.
			this.addStorage("recipe", "iceCube", 1);
			this.flag.Add("firstDay");
			this.flag.Add("pushPadIsOut");
			this.flag.Add("pushPadClicked");
			this.flag.Add("makerIsRightClicked");
			this.flag.Add("showStorageC01");
			this.flag.Add("showStorageC02");
			this.flag.Add("showStorageC03");
			this.flag.Add("showStorageC04");
			this.flag.Add("showStorageC05");
			this.flag.Add("showStorageC06");
			this.flag.Add("showStorageC07");
			this.flag.Add("showStorage");
			this.flag.Add("pushPadIsOut");
			this.flag.Add("madeSomeMoney");
			this.flag.Add("iceCubeIsSold");
			this.flag.Add("showStorage");
			this.flag.Add("showStore");
			this.flag.Add("showNews");
			this.flag.Add("iceCubeIsMade");
			this.flag.Add("iceCubeIsSet");
			this.flag.Add("very first day");
			this.flag.Add("makerIsPlaced");
			this.flag.Add("got100dollars");
			this.flag.Add("storeButtonPushed");
			this.flag.Add("soldWater");
			this.flag.Add("iceCubeIsReady");
			this.flag.Add("newsButtonPushed");
			this.flag.Add("storageButtonPushed");
			this.flag.Add("piggyIsClicked");
			this.flag.Add("firstOverdrive");
			this.flag.Add("tutorialEnd");
			this.money = 999999;
			int i = 0;
			while (i < this.machines.Length)
			{
				GameObject machine = this.machines[i];
				if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(machine.GetComponent("machine"), "unmovable")))
				{
					object props = UnityRuntimeServices.GetProperty(machine.GetComponent("machine"), "gameName");
					this.addStorage("machine", props is string ? (string)props : (string)RuntimeServices.Coerce(props, typeof(string)), 100);
				}
				i = checked(i + 1);
			}
			// Setting fieldWidth to 8 equals fieldWidthMax, so getProgress counts the field share
			// as full.
			this.fieldWidth = 8;
			this.expandable = this.fieldWidth;
		}
		// The starting kit and money of 150 are given only when "firstDay" is already set, which
		// on this path happens through cheat mode; cheat mode keeps its own money.
		if (this.checkFlag("firstDay"))
		{
			this.addStorage("machine", "maker", 1);
			this.addStorage("machine", "pushPad", 6);
			if (!this.cheatMode) this.money = 150;
		}
		else
		{
			this.money = 0;
		}
		this.loadLevel("testScene");
	}

	/// <summary>
	/// Booleans are stored as the ints 1 and 0.
	/// </summary>
	public static void SetBoolean(string n, bool b)
	{
		if (b)
		{
			PlayerPrefs.SetInt(n, 1);
		}
		else
		{
			PlayerPrefs.SetInt(n, 0);
		}
	}

	/// <summary>
	/// A missing key reads as 0 and therefore as false.
	/// </summary>
	public static bool GetBoolean(string n)
	{
		return PlayerPrefs.GetInt(n) > 0;
	}

	/// <summary>
	/// Writes three floats under the name plus "x", "y" and "z", and logs the vector.
	/// </summary>
	public static void SetVector3(string n, Vector3 b)
	{
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition(n, "x"), b.x);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition(n, "y"), b.y);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition(n, "z"), b.z);
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("saving Vector3: ", b), " with name of: "), n));
	}

	/// <summary>
	/// Each axis defaults to 6.66 when its key is missing.
	/// </summary>
	public static Vector3 GetVector3(string n)
	{
		Vector3 vector = default(Vector3);
		vector.x = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(n, "x"), 6.66f);
		vector.y = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(n, "y"), 6.66f);
		vector.z = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(n, "z"), 6.66f);
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("loaded Vector3: ", vector), " with name of "), n));
		return vector;
	}

	/// <summary>
	/// The key is the name plus currentSave, and the type tag is chosen by an exact match on v's
	/// runtime type. For example, saveData("money", 250) in slot 2 writes the int key "money2int".
	/// A double or long matches none of the tags and is only logged.
	/// </summary>
	public virtual void saveData(string n, object v)
	{
		string key = RuntimeServices.op_Addition(n, this.currentSave);
		if (RuntimeServices.EqualityOperator(v.GetType(), typeof(int)))
		{
			if (PlayerPrefs.HasKey(RuntimeServices.op_Addition(key, "int")))
			{
				PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(key, "int"));
			}
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(key, "int"), RuntimeServices.UnboxInt32(v));
		}
		else if (RuntimeServices.EqualityOperator(v.GetType(), typeof(float)))
		{
			if (PlayerPrefs.HasKey(RuntimeServices.op_Addition(key, "float")))
			{
				PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(key, "float"));
			}
			PlayerPrefs.SetFloat(RuntimeServices.op_Addition(key, "float"), RuntimeServices.UnboxSingle(v));
		}
		else if (RuntimeServices.EqualityOperator(v.GetType(), typeof(string)))
		{
			if (PlayerPrefs.HasKey(RuntimeServices.op_Addition(key, "String")))
			{
				PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(key, "String"));
			}
			PlayerPrefs.SetString(RuntimeServices.op_Addition(key, "String"), (string)RuntimeServices.Coerce(v, typeof(string)));
		}
		else if (RuntimeServices.EqualityOperator(v.GetType(), typeof(bool)))
		{
			if (PlayerPrefs.HasKey(RuntimeServices.op_Addition(key, "boolean")))
			{
				PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(key, "boolean"));
			}
			system.SetBoolean(RuntimeServices.op_Addition(key, "boolean"), RuntimeServices.UnboxBoolean(v));
		}
		else if (RuntimeServices.EqualityOperator(v.GetType(), typeof(Vector3)))
		{
			if (PlayerPrefs.HasKey(RuntimeServices.op_Addition(key, "Vector3")))
			{
				PlayerPrefs.DeleteKey(RuntimeServices.op_Addition(key, "Vector3"));
			}
			system.SetVector3(RuntimeServices.op_Addition(key, "Vector3"), (Vector3)v);
		}
		else
		{
			Debug.LogWarning(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition("saving error: ", n), " value: "), v));
		}
		// Records the key without its type suffix; the next save to this slot deletes it under every
		// suffix first. The record goes into this slot's entry in keyList, which must exist: Start
		// fills keyList with four empty arrays.
		UnityRuntimeServices.Invoke(this.keyList[this.currentSave], "Add", new object[] { key }, typeof(MonoBehaviour));
	}

	/// <summary>
	/// t must be one of "int", "float", "String", "boolean" or "Vector3", matching the tags
	/// saveData uses. A missing key returns 0, 0, "", false or a vector of 6.66 on each axis. Any
	/// other t logs a warning and returns null.
	/// </summary>
	[DuckTyped]
	public virtual object loadData(string n, string t)
	{
		string key = RuntimeServices.op_Addition(n, this.currentSave);
		object result;
		if (RuntimeServices.EqualityOperator(t, "int"))
		{
			result = PlayerPrefs.GetInt(RuntimeServices.op_Addition(key, "int"));
		}
		else if (RuntimeServices.EqualityOperator(t, "float"))
		{
			result = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(key, "float"));
		}
		else if (RuntimeServices.EqualityOperator(t, "String"))
		{
			result = PlayerPrefs.GetString(RuntimeServices.op_Addition(key, "String"));
		}
		else if (RuntimeServices.EqualityOperator(t, "boolean"))
		{
			result = system.GetBoolean(RuntimeServices.op_Addition(key, "boolean"));
		}
		else if (RuntimeServices.EqualityOperator(t, "Vector3"))
		{
			result = system.GetVector3(RuntimeServices.op_Addition(key, "Vector3"));
		}
		else
		{
			Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("loading error: ", n), " type: "), t));
			result = null;
		}
		return result;
	}

	/// <summary>
	/// The tag is appended directly after the slot, so checkSave("item3", "int") in slot 0 tests
	/// "item30int".
	/// </summary>
	public virtual bool checkSave(string n, string t)
	{
		return PlayerPrefs.HasKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition(n, this.currentSave), t));
	}

	/// <summary>
	/// Spawns a copy of the SE source at pos and sends the clip name to the new object as "playSE".
	/// </summary>
	public virtual void playSE(string str, Vector3 pos)
	{
		AudioSource audioSource = (AudioSource)UnityEngine.Object.Instantiate(this.SE, pos, Quaternion.identity);
		audioSource.gameObject.SendMessage("playSE", str);
	}

	/// <summary>
	/// Only queues the scene. A second call before Update loads it replaces the target.
	/// </summary>
	public virtual void loadLevel(string s)
	{
		this.levelToLoad = s;
	}

	/// <summary>
	/// Counts the true entries in itemsFound into itemsFoundNum.
	/// </summary>
	public virtual void getNumOfItemsFound()
	{
		this.itemsFoundNum = 0;
		int i = 0;
		while (i < this.itemsFound.Length)
		{
			if (this.itemsFound[i])
			{
				this.itemsFoundNum = checked(this.itemsFoundNum + 1);
			}
			i = checked(i + 1);
		}
	}

	/// <summary>
	/// Averages four shares: items found, field width, house level and news seen. For example, 10
	/// of 40 items (0.25), fieldWidth 4 (3/7 ≈ 0.43), houseLevel 2 of 5 (0.4) and 5 of 20 news
	/// (0.25) give about 1.33 / 4 ≈ 0.33.
	/// </summary>
	public virtual void getProgress()
	{
		this.progress = 0;
		this.getNumOfItemsFound();
		this.itemP = UnityBuiltins.parseFloat(this.itemsFoundNum) / this.itemsFound.Length;
		// Field width is rescaled from [1, fieldWidthMax] to [0, 1].
		this.fieldP = (this.fieldWidth - 1) / (this.fieldWidthMax - 1);
		this.houseLevelP = UnityBuiltins.parseFloat(this.houseLevel) / this.houseLevelMax;
		this.newsP = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.Invoke(typeof(UnityBuiltins), "parseFloat", new object[]
		{
			UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.news, "newsRecord"), "length")
		}), UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.news, "allNews"), "length")));
		this.progress = this.itemP + this.fieldP + this.houseLevelP + this.newsP;
		this.progress /= 4;
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("progress: item", this.itemP), " field"), this.fieldP), " house"), this.houseLevelP), " news"), this.newsP), "..."));
	}

	/// <summary>
	/// Indexed in items order. See loadRecipe for the entry layout.
	/// </summary>
	public Array recipes;
	public object recipeData;
	/// <summary>
	/// Progress flags as strings, tested by checkFlag and saved as flag{i}.
	/// </summary>
	public Array flag;
	public Array gateInfo;
	public object gateData;
	/// <summary>
	/// Entries [kind, name, count, icon, niceName, description], looked up by name at index 1.
	/// </summary>
	public Array storageArray;
	public GameObject[] items;
	/// <summary>
	/// Parallel to items. Entry i says whether items[i] has been found.
	/// </summary>
	public bool[] itemsFound;
	public int itemsFoundNum;
	public GameObject[] machines;
	public GameObject[] others;
	public Array fieldStat;
	public Texture recipeIcon;
	public int money;
	public int day;
	public float fieldWidth;
	public float fieldWidthMax;
	public int houseLevel;
	public int houseLevelMax;
	public int[] housePrice;
	public AudioSource SE;
	public GameObject indicatorArrow;
	public Array recipeDescriptionCache;
	public float progress;
	public GameObject bomb;
	public bool cheatMode;
	/// <summary>
	/// Non-null while a scene load is pending. Update clears it after calling LoadLevel.
	/// </summary>
	public string levelToLoad;
	public Texture blackOut;
	/// <summary>
	/// Fade level in [0, 1]: 0 is fully black and 1 is fully clear.
	/// </summary>
	public float waitToLoad;
	public Texture placeHolderTex;
	public string[] fieldName;
	public object news;
	public float chargeCoefficient;
	/// <summary>
	/// Slot number appended to every saved key. keyList has entries for slots 0 to 4, and
	/// saveDataName covers 0 to 3.
	/// </summary>
	public int currentSave;
	public string[] saveDataName;
	/// <summary>
	/// Seven [int, int] pairs, saved as saleRecord0{n} and saleRecord1{n}.
	/// </summary>
	public Array saleRecord;
	public float expandable;
	/// <summary>
	/// One Array of key names per slot. saveData appends to it and save deletes the listed keys
	/// before writing again.
	/// </summary>
	public Array keyList;
	public Array machinesToSave;
	/// <summary>
	/// Upper bound for every storage count. If it is left at 0, every stored count is clamped to 0.
	/// </summary>
	public int maxStorage;
	public int electricityMax;
	public bool mute;
	public Array payCheck;
	public int beginningMoney;
	public int moneySpent;
	public int moneyEarned;
	public float electricityFee;
	public int otherFee;
	/// <summary>
	/// True between newGame and the next save or load. It decides whether OnLevelWasLoaded places a
	/// push pad or calls loadField.
	/// </summary>
	public bool isNewGame;
	/// <summary>
	/// Progress shares set by getProgress, each the ratio described there.
	/// </summary>
	public float itemP;
	public float fieldP;
	public float houseLevelP;
	public float newsP;
}
