/*
 * A selling gate. With openGate set, each item that enters is priced, paid for through fieldGUI,
 * tallied, announced and then told to die; with it unset, the item goes back into storage instead.
 * Awake links the scene's system, GUI and recipeData objects, and it destroys the gate when no
 * system exists. open only works once the pushPadIsOut flag is set, and beginDay clears the day's
 * deals and tally. After each sale, flag advances the tutorial using soldItem, which buyItem sets
 * before calling it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class gate : MonoBehaviour
{
	public string niceName;

	public string gameName;

	public GameObject floatText;

	/// <summary>
	/// Each entry pairs a type name with a price multiplier, and checkRate reads them.
	/// </summary>
	public Array rates;

	/// <summary>
	/// Each entry is a gameName and its sale count for the current day, kept by addRecord.
	/// </summary>
	public Array record;

	public object sunLight;

	public bool openGate;

	public GameObject shutter;

	public ParticleEmitter coins;

	/// <summary>
	/// Each entry receives a buyItem message with the sold object, and entries that test false are
	/// skipped.
	/// </summary>
	public Array newsInstances;

	/// <summary>
	/// Each entry pairs a gameName with a multiplier applied by buyItem, and beginDay empties the
	/// list.
	/// </summary>
	public Array specialDeal;

	public TextMesh sign;

	/// <summary>
	/// Item component of the latest sale, whose gameName flag reads.
	/// </summary>
	public object soldItem;

	public object system;

	public object recipeData;

	public object fieldGUI;

	/// <summary>
	/// The arrays start empty, so Clear, Add and enumeration work from the first call.
	/// </summary>
	public gate()
	{
		rates = new Array();
		record = new Array();
		newsInstances = new Array();
		specialDeal = new Array();
	}

	public virtual void Awake()
	{
		// Destroy is deferred, so without a system Awake still goes on to the sunLight lookup and
		// the sign text.
		if (GameObject.Find("system"))
		{
			system = (Component) GameObject.Find("system").GetComponent("system");
			fieldGUI = (Component) GameObject.Find("GUI").GetComponent("fieldGUI");
			recipeData = (Component) GameObject.Find("recipeData").GetComponent("recipeData");
		}
		else
			Destroy(this.gameObject);
		sunLight = (Component) GameObject.Find("sunBall").GetComponent("sunLight");
		sign.text = niceName;
	}

	public virtual void open()
	{
		// Without pushPadIsOut, the shutter and openGate are left untouched.
		if (RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "pushPadIsOut" })))
		{
			shutter.animation.Play("open");
			openGate = true;
		}
	}

	public virtual void close()
	{
		shutter.animation.Play("close");
		openGate = false;
	}

	/// <summary>
	/// Starts a fresh day: special deals and the sales tally are emptied, and openGate is cleared
	/// without playing the close animation.
	/// </summary>
	public virtual void beginDay()
	{
		specialDeal.Clear();
		record.Clear();
		openGate = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("items"))
		{
			// With the gate closed, an item with an item component goes back to storage as one
			// unit of its gameName through system.addStorage. A floating Return... label appears
			// and the item is told to die.
			if (openGate)
			{
				buyItem(other.gameObject);
				other.gameObject.SendMessage("die");
			}
			else
			{
				if ((Object) other.gameObject.GetComponent("item"))
					UnityRuntimeServices.Invoke(this.system, "addStorage", new object[3] { "item", UnityRuntimeServices.GetProperty(other.gameObject.GetComponent("item"), "gameName"), 1 }, typeof (MonoBehaviour));
				GameObject floatTextObject = (GameObject) Instantiate(this.floatText, this.transform.position + Vector3.up * 2.5f, Quaternion.identity);
				floatTextObject.SendMessage("setText", "Return...");
				other.gameObject.SendMessage("die");
				object message = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(other.gameObject.GetComponent("item"), "niceName"), " was returned to the Inventory");
				UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[1] { message }, typeof (MonoBehaviour));
			}
		}
	}

	/// <summary>
	/// The price is built in integer steps: the base price times each type's rate, truncated after
	/// each one, then times 1.2, then the first matching special deal, then a fresh bonus of 20%
	/// rounded up. Example: base 10 with one type at rate 1.5 gives 15, then 18; a deal of 2 gives
	/// 36, and fresh adds ceil(7.2) = 8, for 44.
	/// </summary>
	public virtual void buyItem(GameObject item)
	{
		UnityRuntimeServices.Invoke(this.system, "playSE", new object[2] { "coin", this.transform.position }, typeof (MonoBehaviour));
		int price = 0;
		string bonusText = string.Empty;
		UnityRuntimeServices.Invoke(this.system, "findItem", new object[1] { UnityRuntimeServices.GetProperty(item.GetComponent("item"), "gameName") }, typeof (MonoBehaviour));
		soldItem = item.GetComponent("item");
		price = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(this.soldItem, "price"));
		IEnumerator types = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.soldItem, "type"));
		object type;
		while (types.MoveNext())
		{
			type = types.Current;
			object rateName = type;
			if (!(rateName is string))
				rateName = RuntimeServices.Coerce(rateName, typeof (string));
			// Because the price is truncated after every type, rates of 1.5 and 1.5 on base 5 give
			// 7 and then 10, not 11.25.
			price = (int) (price * checkRate((string) rateName));
			UnityRuntimeServices.Update(types, type);
		}
		price = (int) (price * 1.2f);
		IEnumerator deals = UnityRuntimeServices.GetEnumerator(this.specialDeal);
		object deal;
		while (deals.MoveNext())
		{
			deal = deals.Current;
			// The break means only the first deal whose gameName matches is applied.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), RuntimeServices.GetSlice(deal, string.Empty, new object[1] { 0 })))
			{
				price = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", price, RuntimeServices.GetSlice(deal, string.Empty, new object[1] { 1 })));
				UnityRuntimeServices.Update(deals, deal);
				bonusText = bonusText + " (Special)";
				break;
			}
		}
		float freshBonus;
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.soldItem, "fresh")))
		{
			freshBonus = price * 0.2f;
			// Rounding up keeps the bonus whole for both the text and the sum, so any positive
			// price gains at least $1.
			freshBonus = Mathf.CeilToInt(freshBonus);
			bonusText = bonusText + " (Fresh +$" + freshBonus + ")";
			price = (int) (price + freshBonus);
		}
		UnityRuntimeServices.Invoke(this.fieldGUI, "modifyMoney", new object[1] { price }, typeof (MonoBehaviour));
		object soldName = UnityRuntimeServices.GetProperty(this.soldItem, "gameName");
		if (!(soldName is string))
			soldName = RuntimeServices.Coerce(soldName, typeof (string));
		addRecord((string) soldName);
		// Builds text such as '<item> was sold at <gate> gate for $44 ! (Special) (Fresh +$8)'.
		object soldMessage = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(this.soldItem, "niceName"), " was sold at "), this.niceName), " gate for $"), price), " !"), bonusText);
		UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[1] { soldMessage }, typeof (MonoBehaviour));
		GameObject floatTextObject = (GameObject) Instantiate(this.floatText, this.transform.position + Vector3.up * 2.5f, Quaternion.identity);
		// The floating label takes the item's niceName from the system's getObject lookup rather
		// than from the component.
		object floatMessage = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.Invoke(this.system, "getObject", new object[3] { "item", UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), "niceName" }), " $"), price), " "), bonusText);
		floatTextObject.SendMessage("setText", floatMessage);
		Instantiate(this.coins, this.transform.position, Quaternion.identity);
		IEnumerator instances = UnityRuntimeServices.GetEnumerator(this.newsInstances);
		object instance;
		while (instances.MoveNext())
		{
			instance = instances.Current;
			if (RuntimeServices.ToBool(instance))
			{
				// The listeners receive the sold object before OnTriggerEnter sends it die.
				UnityRuntimeServices.Invoke(instance, "SendMessage", new object[2] { "buyItem", item }, typeof (MonoBehaviour));
				UnityRuntimeServices.Update(instances, instance);
			}
		}
		// flag runs last, so soldItem already refers to this sale.
		this.flag();
	}

	/// <summary>
	/// A linear search over rates: the first entry whose name equals nm supplies the multiplier,
	/// and a name with no entry returns 1, leaving the price unchanged.
	/// </summary>
	public virtual float checkRate(string nm)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.rates);
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			if (RuntimeServices.EqualityOperator(nm, RuntimeServices.GetSlice(current, string.Empty, new object[1] { 0 })))
				return RuntimeServices.UnboxSingle(RuntimeServices.GetSlice(current, string.Empty, new object[1] { 1 }));
		}
		return 1;
	}

	/// <summary>
	/// Counts a sale: the first sale of a name appends [nm, 1], and each later one raises that
	/// entry's count by one, so two sales leave [nm, 2].
	/// </summary>
	public virtual void addRecord(string nm)
	{
		bool found = false;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.record);
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(current, string.Empty, new object[1] { 0 }), nm))
			{
				found = true;
				RuntimeServices.SetSlice(current, string.Empty, new object[2] { 1, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(current, string.Empty, new object[1] { 1 }), 1) });
				UnityRuntimeServices.Update(enumerator, current);
				break;
			}
		}
		if (!found)
			record.Add(new Array(new object[2] { nm, 1 }));
	}

	/// <summary>
	/// Tutorial steps keyed on system flags. The first sale that finds soldWater unset shows the
	/// water messages and sets pushPadIsOut if needed. Only on a later sale can the $100 step run,
	/// once money reaches 100 and got100dollars is unset. The ice cube step is checked separately
	/// on every sale.
	/// </summary>
	public virtual void flag()
	{
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "soldWater" })))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			// This check keeps pushPadIsOut from being added to the flag list twice.
			if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "pushPadIsOut" })))
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { "pushPadIsOut" }, typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[3] { "Unbelievable! \nRain water turned into money!", "Why don't I keep making money selling free water!", "Say... until I earn $100?" }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Let's keep making money out of rain water,\nuntil I earn $100!");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { "soldWater" }, typeof (MonoBehaviour));
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityRuntimeServices.GetProperty(this.system, "money"), 100)) && !RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "got100dollars" })))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			// The messages mix plain strings with [texture, text] pairs, where each texture is
			// picked from messageTexture by index.
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[5] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "Now I have ", UnityRuntimeServices.GetProperty(this.system, "money")), " dollars just for selling the water!"), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { 26 }), "It seems that when I sell items with stars, they are sold for about 15% more!" }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { 27 }), "...But it's not enough to rebuild an actual house...\nI don't want to be living in the tent..." }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { 27 }), "Maybe I should look for something useful in a store!" }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { 2 }), "Click on the 'Store' Button to view the store!" }) }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Click on the 'Store' Button");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { "got100dollars" }, typeof (MonoBehaviour));
			// Reveals the Store button and also adds the showStore flag.
			RuntimeServices.SetProperty(this.fieldGUI, "showStoreButton", true);
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { "showStore" }, typeof (MonoBehaviour));
		}
		// Runs only for the first iceCube sale, since it sets iceCubeIsSold.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "iceCubeIsSold" })) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), "iceCube"))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[3] { "Perfect!", "If you change the recipe in the Maker, it can produce something different", "For that you need to buy more recipes from the Store." }, typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { "iceCubeIsSold" }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "showStore", false);
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Let's buy more recipes from the Store!");
		}
	}

	public virtual void Main()
	{
	}
}
