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

	public Array rates;

	public Array record;

	public object sunLight;

	public bool openGate;

	public GameObject shutter;

	public ParticleEmitter coins;

	public Array newsInstances;

	public Array specialDeal;

	public TextMesh sign;

	public object soldItem;

	public object system;

	public object recipeData;

	public object fieldGUI;

	public gate()
	{
		rates = new Array();
		record = new Array();
		newsInstances = new Array();
		specialDeal = new Array();
	}

	public virtual void Awake()
	{
		// Without a "system" object the gate removes itself. The sunBall lookup below still runs.
		if (GameObject.Find("system"))
		{
			system = (Component) GameObject.Find("system").GetComponent("system");
			fieldGUI = (Component) GameObject.Find("GUI").GetComponent("fieldGUI");
			recipeData = (Component) GameObject.Find("recipeData").GetComponent("recipeData");
		}
		else
			Destroy(((Component) this).gameObject);
		sunLight = (Component) GameObject.Find("sunBall").GetComponent("sunLight");
		sign.text = niceName;
	}

	public virtual void open()
	{
		// The gate opens only after the "pushPadIsOut" flag is set.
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

	public virtual void beginDay()
	{
		specialDeal.Clear();
		record.Clear();
		openGate = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// With the gate closed, items go back to storage instead of being sold.
		if (other.gameObject.layer == LayerMask.NameToLayer("items"))
		{
			if (openGate)
			{
				buyItem(other.gameObject);
				other.gameObject.SendMessage("die");
			}
			else
			{
				if ((Object) other.gameObject.GetComponent("item"))
					UnityRuntimeServices.Invoke(this.system, "addStorage", new object[3] { (object) "item", UnityRuntimeServices.GetProperty((object) other.gameObject.GetComponent("item"), "gameName"), (object) 1 }, typeof (MonoBehaviour));
				GameObject gameObject = (GameObject) Instantiate((Object) this.floatText, ((Component) this).transform.position + Vector3.up * 2.5f, Quaternion.identity);
				gameObject.SendMessage("setText", (object) "Return...");
				other.gameObject.SendMessage("die");
				object obj2 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty((object) other.gameObject.GetComponent("item"), "niceName"), (object) " was returned to the Inventory");
				UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[1] { obj2 }, typeof (MonoBehaviour));
			}
		}
	}

	public virtual void buyItem(GameObject item)
	{
		UnityRuntimeServices.Invoke(this.system, "playSE", new object[2] { (object) "coin", (object) ((Component) this).transform.position }, typeof (MonoBehaviour));
		int num = 0;
		string obj = string.Empty;
		// The result of findItem is not used here.
		UnityRuntimeServices.Invoke(this.system, "findItem", new object[1] { UnityRuntimeServices.GetProperty((object) item.GetComponent("item"), "gameName") }, typeof (MonoBehaviour));
		soldItem = item.GetComponent("item");
		// The base price is multiplied in turn by the rate for each of the item's types. Types
		// with no rate entry use 1. The result is truncated to int after each step.
		num = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(this.soldItem, "price"));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.soldItem, "type"));
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			float num2 = num;
			object rateName = current;
			if (!(rateName is string))
				rateName = RuntimeServices.Coerce(rateName, typeof (string));
			num = (int) (num2 * checkRate((string) rateName));
			UnityRuntimeServices.Update(enumerator, current);
		}
		// A flat 20% markup is applied before deals. For example, a price of 10 at rate 1.5
		// becomes 15, then 18.
		num = (int) (num * 1.2f);
		// Each specialDeal entry is [gameName, multiplier]. Only the first match applies.
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.specialDeal);
		object current2;
		while (enumerator2.MoveNext())
		{
			current2 = enumerator2.Current;
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), RuntimeServices.GetSlice(current2, string.Empty, new object[1] { (object) 0 })))
			{
				num = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", (object) num, RuntimeServices.GetSlice(current2, string.Empty, new object[1] { (object) 1 })));
				UnityRuntimeServices.Update(enumerator2, current2);
				obj = obj + " (Special)";
				break;
			}
		}
		float num4;
		// Fresh items get 20% more, rounded up. For example, 18 earns an extra 4, giving 22.
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.soldItem, "fresh")))
		{
			num4 = num * 0.2f;
			num4 = Mathf.CeilToInt(num4);
			obj = obj + " (Fresh +$" + num4 + ")";
			num = (int) (num + num4);
		}
		// Money is added before the record and the messages. flag() then reads the updated total
		// for the $100 check.
		UnityRuntimeServices.Invoke(this.fieldGUI, "modifyMoney", new object[1] { (object) num }, typeof (MonoBehaviour));
		object obj5 = UnityRuntimeServices.GetProperty(this.soldItem, "gameName");
		if (!(obj5 is string))
			obj5 = RuntimeServices.Coerce(obj5, typeof (string));
		addRecord((string) obj5);
		object niceName = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(this.soldItem, "niceName"), (object) " was sold at "), (object) this.niceName), (object) " gate for $"), (object) num), (object) " !"), (object) obj);
		UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[1] { niceName }, typeof (MonoBehaviour));
		GameObject obj7 = (GameObject) Instantiate((Object) this.floatText, ((Component) this).transform.position + Vector3.up * 2.5f, Quaternion.identity);
		object nn = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.Invoke(this.system, "getObject", new object[3] { (object) "item", UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), (object) "niceName" }), (object) " $"), (object) num), (object) " "), (object) obj);
		obj7.SendMessage("setText", nn);
		Instantiate(this.coins, ((Component) this).transform.position, Quaternion.identity);
		// News objects are notified only when they evaluate as true. Null entries are skipped.
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(this.newsInstances);
		object current3;
		while (enumerator3.MoveNext())
		{
			current3 = enumerator3.Current;
			if (RuntimeServices.ToBool(current3))
			{
				UnityRuntimeServices.Invoke(current3, "SendMessage", new object[2] { (object) "buyItem", (object) item }, typeof (MonoBehaviour));
				UnityRuntimeServices.Update(enumerator3, current3);
			}
		}
		this.flag();
	}

	/// <summary>
	/// Each rates entry is [typeName, multiplier]. The first match wins, and a type with no entry
	/// gives 1.
	/// </summary>
	public virtual float checkRate(string nm)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.rates);
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			if (RuntimeServices.EqualityOperator((object) nm, RuntimeServices.GetSlice(current, string.Empty, new object[1] { (object) 0 })))
				return RuntimeServices.UnboxSingle(RuntimeServices.GetSlice(current, string.Empty, new object[1] { (object) 1 }));
		}
		return 1;
	}

	/// <summary>
	/// The record keeps one [gameName, count] pair per item. A repeat sale increments the count
	/// instead of adding a duplicate.
	/// </summary>
	public virtual void addRecord(string nm)
	{
		bool flag = false;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.record);
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(current, string.Empty, new object[1] { (object) 0 }), (object) nm))
			{
				flag = true;
				RuntimeServices.SetSlice(current, string.Empty, new object[2] { (object) 1, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(current, string.Empty, new object[1] { (object) 1 }), (object) 1) });
				UnityRuntimeServices.Update(enumerator, current);
				break;
			}
		}
		if (!flag)
			record.Add((object) new Array(new object[2] { nm, 1 }));
	}

	public virtual void flag()
	{
		// These tutorial steps run in order: first the sale, then reaching $100. Each step fires
		// once, guarded by its flag.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "soldWater" })))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "pushPadIsOut" })))
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { (object) "pushPadIsOut" }, typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[3] { (object) "Unbelievable! \nRain water turned into money!", (object) "Why don't I keep making money selling free water!", (object) "Say... until I earn $100?" }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", (object) "Let's keep making money out of rain water,\nuntil I earn $100!");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { (object) "soldWater" }, typeof (MonoBehaviour));
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityRuntimeServices.GetProperty(this.system, "money"), (object) 100)) && !RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "got100dollars" })))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[5] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", (object) "Now I have ", UnityRuntimeServices.GetProperty(this.system, "money")), (object) " dollars just for selling the water!"), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { (object) 26 }), (object) "It seems that when I sell items with stars, they are sold for about 15% more!" }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { (object) 27 }), (object) "...But it's not enough to rebuild an actual house...\nI don't want to be living in the tent..." }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { (object) 27 }), (object) "Maybe I should look for something useful in a store!" }), new Array(new object[2] { RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[1] { (object) 2 }), (object) "Click on the 'Store' Button to view the store!" }) }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", (object) "Click on the 'Store' Button");
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { (object) "got100dollars" }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "showStoreButton", (object) true);
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { (object) "showStore" }, typeof (MonoBehaviour));
		}
		// This check is independent of the chain above, so selling the first ice cube can trigger
		// it in the same call.
		if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[1] { "iceCubeIsSold" })) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.soldItem, "gameName"), (object) "iceCube"))
		{
			UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[3] { (object) "Perfect!", (object) "If you change the recipe in the Maker, it can produce something different", (object) "For that you need to buy more recipes from the Store." }, typeof (MonoBehaviour));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[1] { (object) "iceCubeIsSold" }, typeof (MonoBehaviour));
			RuntimeServices.SetProperty(this.fieldGUI, "showStore", (object) false);
			RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", (object) "Let's buy more recipes from the Store!");
		}
	}

	public virtual void Main()
	{
	}
}
