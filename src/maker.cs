/*
 * Runs a crafting machine: items entering its trigger are counted against the selected recipe's
 * ingredient list, and once every ingredient slot is full the product is spawned at the exit and
 * pushed forward. Recipes come from the scene's system object and are chosen from a scrolling
 * list, registered as a "Change Recipe" button on the machine component. applyRecipe rebuilds the
 * storage slots, one [name, count] pair per ingredient, and runs again after each product to zero
 * them. Garbage, the product itself, or anything arriving while no recipe is set is pushed back
 * out; other unmatched items are destroyed and replaced by garbage, and the maker damages itself.
 * activate starts a three-second poll that feeds nearby unseen colliders into the same trigger
 * path, and save/load store the recipe and slot counts under a key built from the maker's
 * position.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class maker : MonoBehaviour
{
	/// <summary>
	/// The item most recently taken in by OnTriggerEnter; checkProduct reads its item name after
	/// the slot counts are updated.
	/// </summary>
	public GameObject materialObject;

	/// <summary>
	/// From its use: element 0 is the product item name, element 2 the ingredient list of [name,
	/// required count] pairs, and element 3 the title shown in the hover window. A length above 1
	/// is the test used throughout for "a recipe is set".
	/// </summary>
	public Array recipe;

	/// <summary>
	/// Parallel to recipe[2]: slot i is [ingredient name, count taken in so far] and is matched to
	/// ingredient i by index only.
	/// </summary>
	public Array storage;

	public GameObject productObject;

	/// <summary>
	/// Used both as the arrow's maxLength and as the scale of the forward momentum given to pushed,
	/// produced and garbage items.
	/// </summary>
	public float pushForce;

	public string recipeName;

	/// <summary>
	/// Set by activate and cleared by deactivate; OnTriggerEnter ignores everything while it is
	/// false, and checkAnimation picks the active or idle animation from it.
	/// </summary>
	public bool working;

	/// <summary>
	/// Spawn point for products and garbage, and the place rejected items are moved to before being
	/// pushed.
	/// </summary>
	public Transform comeOut;

	public object machine;

	public Texture[] matTex;

	public GameObject caution;

	public GameObject model;

	/// <summary>
	/// Holds up to ten of the most recent objects taken in or produced, oldest removed first;
	/// checkAround skips these so the same collider is not processed again on every poll.
	/// </summary>
	public Array recognized;

	public ParticleEmitter smoke;

	public GameObject nuke;

	public GameObject damageFire;

	public int damage;

	public GameObject deathParticle;

	public Light nukeLight;

	public object system;

	public object recipeData;

	public object fieldGUI;

	public GameObject arrow;

	public Vector2 windowVector;

	public Rect windowRect;

	/// <summary>
	/// Number of visible recipe rows counted on the previous doWindow pass, used for the scroll
	/// content height.
	/// </summary>
	public int totalRecipe;

	/// <summary>
	/// True for 0.4 s after the production sound, so productions inside that span stay silent.
	/// </summary>
	public bool lockNnyu;

	public string makerMSG;

	/// <summary>
	/// Hover window rectangle, repositioned and resized each frame in Update and drawn in OnGUI.
	/// </summary>
	public Rect makerWindowRect;

	public GUISkin makerSkin;

	public maker()
	{
		// The collections start empty so the length checks in OnTriggerEnter, OnGUI and Update
		// work before any recipe is applied.
		recipe = new Array();
		storage = new Array();
		recognized = new Array();
		windowVector = Vector2.zero;
	}

	public virtual void Awake()
	{
		// The lookups run only when an object named system exists; otherwise system stays null and
		// OnTriggerEnter ignores all input. The machine component is looked up regardless, since
		// OnGUI and Update read its hovered value.
		if (GameObject.Find("system"))
		{
			system = GameObject.Find("system").GetComponent("system");
			recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
			fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		}
		machine = this.gameObject.GetComponent("machine");
	}

	public virtual void Start()
	{
		GameObject arrowInstance = (GameObject)Instantiate(arrow, this.transform.position, this.transform.rotation);
		RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "blocking", true);
		RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "maxLength", pushForce);
		// Parenting makes the arrow follow the maker's position and rotation.
		arrowInstance.transform.parent = this.transform;
		windowRect = new Rect(0f, 0f, 160f, 200f);
		// Registers a [kind, label, callback, rect] entry on the machine's button list; the
		// 300x220 rect is what window later receives.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.GetComponent("machine"), "buttons"), "Add", new object[1]
		{
			new Array(new object[4]
			{
				"window",
				"Change Recipe",
				new Action<Rect>(window),
				new Rect(0f, 0f, 300f, 220f)
			})
		}, typeof(MonoBehaviour));
	}

	public virtual void openWindow()
	{
		// Resets the scroll position so the recipe list opens at the top.
		windowVector = Vector2.zero;
	}

	public virtual void window(Rect rec)
	{
		// Stored so doWindow can size its scroll view and rows from the rect it was given.
		windowRect = rec;
		GUI.Window(3, windowRect, new GUI.WindowFunction(doWindow), "Change Recipe");
		GUI.FocusWindow(3);
	}

	public virtual void doWindow(int id)
	{
		// The content height uses totalRecipe from the previous pass, because the row count is
		// only known after the loop. With four visible recipes it is 4 * 35 = 140; on the very
		// first pass it is 0.
		windowVector = GUI.BeginScrollView(new Rect(10f, 33f, windowRect.width - 20f, windowRect.height - 40f), windowVector, new Rect(0f, 0f, windowRect.width - 40f, checked(totalRecipe * 35)));
		int num = 0;
		// Entries of system.recipes are read by index: 0 is the key passed to applyRecipe and
		// getObject, 3 is the button label, and 4 is a flag whose false value hides the entry.
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(system, "recipes"), "length"))); i = checked(i + 1))
		{
			if (!RuntimeServices.ToBool(RuntimeServices.GetSlice(RuntimeServices.GetSlice(system, "recipes", new object[] { i }), string.Empty, new object[] { 4 })))
			{
				continue;
			}
			if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI), "Button", new object[2]
			{
				new Rect(0f, checked((float)(num * 35)), windowRect.width - 60f, 30f),
				RuntimeServices.GetSlice(RuntimeServices.GetSlice(system, "recipes", new object[] { i }), string.Empty, new object[] { 3 })
			})))
			{
				maker self = this;
				object key = RuntimeServices.GetSlice(RuntimeServices.GetSlice(system, "recipes", new object[] { i }), string.Empty, new object[] { 0 });
				if (!(key is string))
				{
					key = RuntimeServices.Coerce(key, typeof(string));
				}
				self.applyRecipe((string)key);
				// Choosing a recipe also closes the field GUI's window.
				RuntimeServices.SetProperty(fieldGUI, "showWindow", false);
			}
			// The icon sits at the right end of the row, 2 pixels below the button top. num counts
			// only shown rows, so hidden recipes leave no gaps in the list.
			Rect rect = new Rect(windowRect.width - 82f, checked((float)(num * 35 + 2)), 20f, 20f);
			object icon = RuntimeServices.Invoke(system, "getObject", new object[3]
			{
				"recipe",
				RuntimeServices.GetSlice(RuntimeServices.GetSlice(system, "recipes", new object[] { i }), string.Empty, new object[] { 0 }),
				"icon"
			});
			if (!(icon is Texture))
			{
				icon = RuntimeServices.Coerce(icon, typeof(Texture));
			}
			GUI.DrawTexture(rect, (Texture)icon);
			num = checked(num + 1);
		}
		totalRecipe = num;
		GUI.EndScrollView();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Nothing is taken in without the system object or while the maker is not working.
		if (!RuntimeServices.ToBool(system) || !working)
		{
			return;
		}
		materialObject = other.gameObject;
		// Every entering object is remembered, item or not, so checkAround will not replay it;
		// past ten entries the oldest is dropped.
		recognized.Add(materialObject);
		if (recognized.length > 10)
		{
			((System.Collections.CollectionBase)recognized).RemoveAt(0);
		}
		if (!(LayerMask.LayerToName(materialObject.layer) == "items"))
		{
			return;
		}
		bool unmatched = true;
		string itemName = null;
		// charge is sent for every item-layer object, before it is known whether the item fits the
		// recipe.
		this.gameObject.SendMessage("charge");
		// Objects without an item component keep itemName null.
		if ((bool)(UnityEngine.Object)materialObject.GetComponent("item"))
		{
			object gameName = UnityRuntimeServices.GetProperty(materialObject.GetComponent("item"), "gameName");
			if (!(gameName is string))
			{
				gameName = RuntimeServices.Coerce(gameName, typeof(string));
			}
			itemName = (string)gameName;
		}
		// The first slot with a matching name that is still below its required count takes the
		// item: its count rises by one and the item is destroyed. For ingredient [water, 3], a
		// slot count of 2 becomes 3 and accepts; at 3 the slot is full and the next water goes
		// unmatched.
		if (recipe.length > 1 && itemName != "garbage")
		{
			for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(recipe[2], "length"))); i = checked(i + 1))
			{
				if (RuntimeServices.EqualityOperator(itemName, RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 0 })) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 }), RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 1 }))))
				{
					RuntimeServices.SetSlice(storage[i], string.Empty, new object[] { 1, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 }), 1) });
					materialObject.gameObject.SendMessage("die");
					unmatched = false;
					break;
				}
			}
		}
		// Unmatched items are pushed back out when they are garbage, when no recipe is set, or
		// when they are the recipe's own product; anything else is destroyed and turned into
		// garbage by waste.
		if (unmatched)
		{
			if (itemName == "garbage" || recipe.length < 1)
			{
				push(other.gameObject);
			}
			else if (RuntimeServices.EqualityOperator(itemName, recipe[0]))
			{
				push(other.gameObject);
			}
			else
			{
				other.gameObject.SendMessage("die");
				waste();
			}
		}
		else
		{
			// Only an accepted ingredient can complete the recipe, so the slots are checked only
			// then.
			checkProduct();
		}
	}

	public virtual void push(GameObject balls)
	{
		// Clearing the velocity first means the new momentum alone decides the item's path along
		// the maker's forward axis.
		balls.transform.position = comeOut.position;
		balls.rigidbody.velocity = Vector3.zero;
		Vector3 vector = this.transform.TransformDirection(Vector3.forward);
		balls.SendMessage("applyMomentum", vector * pushForce);
		balls.SendMessage("resetLife");
	}

	public virtual void applyRecipe(string nm)
	{
		// recipe is cleared first, so without a system object it stays empty and the maker acts as
		// if it has no recipe. Otherwise storage is rebuilt with a zero count per ingredient,
		// which discards any progress; produce relies on this to restart the counts.
		recipe = new Array();
		recipeName = nm;
		if ((bool)(UnityEngine.Object)GameObject.Find("system"))
		{
			maker self = this;
			object result = UnityRuntimeServices.Invoke(system, "getRecipe", new object[1] { nm }, typeof(MonoBehaviour));
			if (!(result is Array))
			{
				result = RuntimeServices.Coerce(result, typeof(Array));
			}
			self.recipe = (Array)result;
			((System.Collections.CollectionBase)storage).Clear();
			// A name without a recipe (a maker that never had one) gets an empty recipe and no slots.
			for (int i = 0; recipe.length > 2 && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(recipe[2], "length"))); i = checked(i + 1))
			{
				Array entry = new Array();
				entry.Add(RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 0 }));
				int count = 0;
				entry.Add(count);
				storage.Add(entry);
			}
		}
		if (recipe.length > 1)
		{
			// The caution marker is hidden once a recipe is set and is not re-enabled here.
			caution.renderer.enabled = false;
		}
		// The first time the iceCube recipe is set, a reward and a hint are shown, and the flag
		// keeps them from repeating.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[1] { "iceCubeIsSet" })) && nm == "iceCube")
		{
			UnityRuntimeServices.Invoke(fieldGUI, "reward", new object[0], typeof(MonoBehaviour));
			RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", "Direct water to the Maker");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[1] { "iceCubeIsSet" }, typeof(MonoBehaviour));
		}
	}

	public virtual void activate()
	{
		model.animation.Play("active");
		working = true;
		// Starts the poll that checkAround then reschedules every 3 seconds.
		checkAround();
		// Only the first activation ever shows the tutorial, which branches on whether
		// iceCubeIsReady is set.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[1] { "makerIsPlaced" })))
		{
			UnityRuntimeServices.Invoke(fieldGUI, "reward", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[1] { "makerIsPlaced" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[2]
			{
				new Array(new object[2]
				{
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 1 }),
					"This machine is called a Maker!"
				}),
				new Array(new object[2]
				{
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 1 }),
					"It causes nuclear fusion to combine items to craft a more expensive item!"
				})
			}, typeof(MonoBehaviour));
			if (!RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[1] { "iceCubeIsReady" })))
			{
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[3]
				{
					new Array(new object[2]
					{
						RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 1 }),
						"But, wait, according to the guide book..."
					}),
					new Array(new object[2]
					{
						RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 16 }),
						"It seems to need something called 'Recipe'..."
					}),
					new Array(new object[2]
					{
						RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 16 }),
						"Do they sell it in the store?"
					})
				}, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", "Look for a recipe in the Store");
			}
			else
			{
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[1] { "You already have a recipe for the Maker.\nSo why not start making something with this Maker!" }, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", "Right-Click on the maker to open Maker's menu.\nThen click 'Change Recipe' to give the recipe to it.");
			}
		}
	}

	public virtual void checkProduct()
	{
		bool incomplete = false;
		// Any slot below its required count marks the recipe incomplete; with slots at 2/2 and
		// 1/3, production waits.
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(recipe[2], "length"))); i = checked(i + 1))
		{
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 }), RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 1 }))))
			{
				incomplete = true;
			}
		}
		if (!incomplete)
		{
			produce();
		}
		else if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(materialObject.GetComponent("item"), "gameName"), recipe[0]))
		{
			UnityRuntimeServices.Invoke(system, "playSE", new object[2] { "yummy", this.transform.position }, typeof(MonoBehaviour));
		}
	}

	public virtual void produce()
	{
		Instantiate(nukeLight, this.transform.position, Quaternion.identity);
		Instantiate(nuke, this.transform.position, Quaternion.identity);
		sayNnyu();
		model.animation.Play("make");
		// Cancelling before scheduling keeps a single pending checkAnimation, so the animation
		// returns to active or idle 1.3 s after the latest make.
		CancelInvoke("checkAnimation");
		Invoke("checkAnimation", 1.3f);
		maker self = this;
		object prefab = RuntimeServices.Invoke(system, "getItem", new object[1] { recipe[0] });
		if (!(prefab is UnityEngine.Object))
		{
			prefab = RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object));
		}
		object instance = Instantiate((UnityEngine.Object)prefab, comeOut.position, Quaternion.identity);
		if (!(instance is GameObject))
		{
			instance = RuntimeServices.Coerce(instance, typeof(GameObject));
		}
		self.productObject = (GameObject)instance;
		// Called after the product is spawned, so every slot restarts at zero for the next
		// product.
		applyRecipe(recipeName);
		Vector3 vector = this.transform.TransformDirection(Vector3.forward);
		productObject.SendMessage("applyMomentum", vector * pushForce);
		productObject.transform.parent = GameObject.Find("items").transform;
		RuntimeServices.SetProperty(productObject.GetComponent("item"), "fresh", true);
		// The product is remembered so checkAround does not take it straight back in while it is
		// still near the maker.
		recognized.Add(productObject);
		if (recognized.length > 10)
		{
			((System.Collections.CollectionBase)recognized).RemoveAt(0);
		}
		// The first iceCube produced sets a flag and shows the next hint once.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[1] { "iceCubeIsMade" })) && RuntimeServices.EqualityOperator(recipe[0], "iceCube"))
		{
			RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", "Great! Now sell the Ice Cubes");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[1] { "iceCubeIsMade" }, typeof(MonoBehaviour));
		}
	}

	public virtual void sayNnyu()
	{
		// Throttles the production sound to at most once per 0.4 s; unlockNnyu clears the lock.
		if (!lockNnyu)
		{
			UnityRuntimeServices.Invoke(system, "playSE", new object[2] { "oee", this.transform.position }, typeof(MonoBehaviour));
			lockNnyu = true;
			Invoke("unlockNnyu", 0.4f);
		}
	}

	public virtual void unlockNnyu()
	{
		lockNnyu = false;
	}

	public virtual void waste()
	{
		// Spawns garbage at the exit and pushes it forward like a product, then sends giveDamage
		// with 20 to the maker's own object.
		UnityRuntimeServices.Invoke(system, "playSE", new object[2] { "ahh", this.transform.position }, typeof(MonoBehaviour));
		model.animation.Play("make");
		CancelInvoke("checkAnimation");
		Invoke("checkAnimation", 1.3f);
		object prefab = RuntimeServices.Invoke(system, "getItem", new object[1] { "garbage" });
		if (!(prefab is UnityEngine.Object))
		{
			prefab = RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object));
		}
		object garbage = Instantiate((UnityEngine.Object)prefab, comeOut.position, Quaternion.identity);
		Vector3 vector = this.transform.TransformDirection(Vector3.forward);
		UnityRuntimeServices.Invoke(garbage, "SendMessage", new object[2] { "applyMomentum", vector * pushForce }, typeof(MonoBehaviour));
		Transform transform = GameObject.Find("items").transform;
		object garbageTransform = UnityRuntimeServices.GetProperty(garbage, "transform");
		RuntimeServices.SetProperty(garbageTransform, "parent", transform);
		UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(garbage, "transform", garbageTransform) });
		this.gameObject.SendMessage("giveDamage", 20);
		// The explanation messages appear only the first time, guarded by the wasted flag.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(system, "checkFlag", new object[1] { "wasted" })))
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(system, "flag"), "Add", new object[1] { "wasted" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[1]
			{
				new Array(new object[2]
				{
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 8 }),
					"Oops, the Maker swarrowed something it doesn't need"
				})
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(fieldGUI, "message"), "Add", new object[1]
			{
				new Array(new object[2]
				{
					RuntimeServices.GetSlice(fieldGUI, "messageTexture", new object[] { 8 }),
					"When a Maker intakes something that's not on the recipe, it might get damaged and eventually break."
				})
			}, typeof(MonoBehaviour));
		}
	}

	public virtual void checkAnimation()
	{
		if (working)
		{
			model.animation.Play("active");
		}
		else
		{
			model.animation.Play("idle");
		}
	}

	public virtual void checkAround()
	{
		// Cancelling first keeps only one pending poll, even when activate calls this while one is
		// already scheduled.
		CancelInvoke("checkAround");
		// Colliders within 0.7 units that are not remembered are fed to OnTriggerEnter, which also
		// catches items already inside the trigger when the maker started working. Because
		// recognized holds only ten objects, older ones can be processed again.
		Collider[] array = Physics.OverlapSphere(this.transform.position, 0.7f);
		foreach (Collider collider in array)
		{
			bool flag = true;
			foreach (object known in recognized)
			{
				if (RuntimeServices.EqualityOperator(known, collider.gameObject))
				{
					flag = false;
				}
			}
			if (flag)
			{
				OnTriggerEnter(collider);
			}
		}
		// The poll continues after deactivate; OnTriggerEnter then returns early.
		Invoke("checkAround", 3f);
	}

	public virtual void OnGUI()
	{
		// No hover window is drawn while the time scale is anything other than 1.
		if (Time.timeScale != 1f)
		{
			return;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(machine, "hovered"), 0)))
		{
			GUI.skin = makerSkin;
			if (recipe.length > 1)
			{
				object title = recipe[3];
				if (!(title is string))
				{
					title = RuntimeServices.Coerce(title, typeof(string));
				}
				string text = (string)title;
				GUI.Window(3, makerWindowRect, new GUI.WindowFunction(makerWindow), text);
			}
			else
			{
				GUI.Window(3, makerWindowRect, new GUI.WindowFunction(makerWindow), "No Recipe");
			}
		}
	}

	public virtual void Update()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(machine, "hovered"), 0)))
		{
			// Screen y counts up from the bottom while GUI y counts down from the top, so it is
			// flipped with Screen.height. The window's right edge ends 20 pixels right of the
			// maker, and its top sits 120 pixels above it.
			makerWindowRect.x = Camera.main.WorldToScreenPoint(this.transform.position).x - makerWindowRect.width + 20f;
			makerWindowRect.y = checked((float)Screen.height - Camera.main.WorldToScreenPoint(this.transform.position).y - 120f);
			if (recipe.length > 1)
			{
				// 30 pixels per ingredient plus 60, so three ingredients give 150.
				makerWindowRect.height = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(recipe[2], "length"), 30), 60));
			}
			else
			{
				makerWindowRect.height = 90f;
			}
			// Clamped to at least 20 from the left and top edges; the right and bottom edges are
			// not clamped.
			if (!(makerWindowRect.x >= 20f))
			{
				makerWindowRect.x = 20f;
			}
			if (!(makerWindowRect.y >= 20f))
			{
				makerWindowRect.y = 20f;
			}
		}
	}

	public virtual void makerWindow(int id)
	{
		if (recipe.length > 1)
		{
			// Each ingredient row, 20 pixels apart, shows its name and count/required.
			GUI.BeginGroup(new Rect(15f, 25f, 180f, checked(makerWindowRect.height - 25f)));
			for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(recipe[2], "length"))); i = checked(i + 1))
			{
				UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[2]
				{
					new Rect(0f, checked((float)(20 * i)), 100f, 30f),
					RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 0 })
				}, typeof(MonoBehaviour));
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 })))
				{
					UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[2]
					{
						new Rect(100f, checked((float)(20 * i)), 50f, 30f),
						RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 }), "/"), RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 1 }))
					}, typeof(MonoBehaviour));
				}
				else
				{
					// A zero count is falsy, so this branch prints it as 0/required.
					UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[2]
					{
						new Rect(100f, checked((float)(20 * i)), 50f, 30f),
						RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", 0, "/"), RuntimeServices.GetSlice(RuntimeServices.GetSlice(recipe[2], string.Empty, new object[] { i }), string.Empty, new object[] { 1 }))
					}, typeof(MonoBehaviour));
				}
			}
			GUI.EndGroup();
			return;
		}
		// Without a recipe only a setup hint is shown.
		GUI.BeginGroup(new Rect(15f, 25f, 180f, 50f));
		GUI.Label(new Rect(0f, 0f, 180f, 40f), "Right-Click to set up");
		GUI.EndGroup();
	}

	public virtual void deactivate()
	{
		model.animation.Play("idle");
		working = false;
	}

	public virtual void save()
	{
		// The save key is the three coordinates joined with "_", so (1,2,0) gives "1_2_0maker" and
		// makers in different places never share saved data.
		string value = (this.transform.position.x + "_" + this.transform.position.y + "_" + this.transform.position.z) + "maker";
		// Each slot's name and count are saved by index, next to the recipe name.
		UnityRuntimeServices.Invoke(system, "saveData", new object[2] { value + "recipeName", recipeName }, typeof(MonoBehaviour));
		for (int i = 0; i < storage.length; i = checked(i + 1))
		{
			UnityRuntimeServices.Invoke(system, "saveData", new object[2]
			{
				value + "storageName" + i,
				RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 0 })
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(system, "saveData", new object[2]
			{
				value + "storageCount" + i,
				RuntimeServices.GetSlice(storage[i], string.Empty, new object[] { 1 })
			}, typeof(MonoBehaviour));
		}
	}

	public virtual void load()
	{
		string value = (this.transform.position.x + "_" + this.transform.position.y + "_" + this.transform.position.z) + "maker";
		maker self = this;
		object loaded = UnityRuntimeServices.Invoke(system, "loadData", new object[2] { value + "recipeName", "String" }, typeof(MonoBehaviour));
		if (!(loaded is string))
		{
			loaded = RuntimeServices.Coerce(loaded, typeof(string));
		}
		self.recipeName = (string)loaded;
		// applyRecipe must run before the counts are restored, since it rebuilds storage with zero
		// counts. Counts are then read back by slot index, so they line up only if the recipe has
		// the same ingredient order as when saved. The key depends on position, so the maker must
		// be at its saved position when this runs.
		applyRecipe(recipeName);
		for (int i = 0; i < storage.length; i = checked(i + 1))
		{
			RuntimeServices.SetSlice(storage[i], string.Empty, new object[2]
			{
				1,
				UnityRuntimeServices.Invoke(system, "loadData", new object[2]
				{
					value + "storageCount" + i,
					"int"
				}, typeof(MonoBehaviour))
			});
		}
	}
}
