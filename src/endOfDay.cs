/*
 * Shows an end-of-day money summary over a blackout and lets the player save or start the next
 * day. activateEndOfDay resets the reveal state and saves into the slot with index 3. Update then
 * raises showMax frame by frame, so endOfDayWindow, drawn during a GUI pass, lists one more
 * payCheck row at a time. Pressing any key reveals all rows at once. Once every row is shown, the
 * current money total and the NEXT DAY button appear, and that button hands control back to
 * fieldGUI.beginDay.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class endOfDay : MonoBehaviour
{
	/// <summary>
	/// Both references are typed object and set in Awake, so every member used on them is looked up
	/// by name at runtime.
	/// </summary>
	public object fieldGUI;
	public object system;
	public int showMax;
	/// <summary>
	/// -1 means no save message is shown, 1 to 3 name a manual slot, and 4 selects the auto save
	/// message.
	/// </summary>
	public int savedData;
	/// <summary>
	/// Fractional reveal counter. Starting at -1 keeps the first row hidden for a while: with a
	/// step of 0.024, its ceiling stays 0 until about the 42nd frame.
	/// </summary>
	public float showMaxF;
	public float tempDelta;
	
	public endOfDay()
	{
		savedData = -1;
		showMaxF = -1;
	}
	
	public virtual void Awake()
	{
		fieldGUI = GetComponent("fieldGUI");
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public virtual void activateEndOfDay()
	{
		savedData = -1;
		showMax = 0;
		showMaxF = -1;
		// The frame time at activation is reused as a fixed step on every later frame, so the
		// reveal speed follows the frame count, not real time.
		tempDelta = Time.deltaTime;
		RuntimeServices.SetProperty(system, "currentSave", 3);
		// 4 makes the window report the save as the auto save.
		savedData = 4;
		UnityRuntimeServices.Invoke(system, "save", new object[] {}, typeof(MonoBehaviour));
	}
	
	public virtual void Update()
	{
		// Growth stops once showMax reaches the number of payCheck rows.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", showMax, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI, "payCheck"), "length"))))
		{
			showMaxF += tempDelta * 1.2f;
			showMax = Mathf.CeilToInt(showMaxF);
		}
	}
	
	public virtual void endOfDayWindow()
	{
		if (Input.anyKeyDown)
		{
			// Any key skips the reveal by jumping straight to the full row count.
			showMax = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI, "payCheck"), "length"));
		}
		object blackOut = UnityRuntimeServices.GetProperty(fieldGUI, "blackOut");
		if (!(blackOut is Texture))
		{
			blackOut = RuntimeServices.Coerce(blackOut, typeof(Texture));
		}
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), (Texture)blackOut);
		GUI.BeginGroup(new Rect(100, 100, 400, 300));
		// n counts the rows drawn so far, and each row sits n times 25 pixels down inside the
		// group.
		int n = 0;
		int bar = 200;
		var moneyLabel = new Rect(bar, 25, 200, 25);
		GUI.Label(new Rect(0, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), "Starting Money:");
		UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(moneyLabel.x, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), RuntimeServices.InvokeBinaryOperator("op_Addition", "  $", UnityRuntimeServices.GetProperty(system, "beginningMoney"))}, typeof(MonoBehaviour));
		n++;
		int x = 0;
		// Each payCheck entry is read as [0] for its caption and [1] for its amount.
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI, "payCheck"), "length"))) && x < showMax)
		{
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(0, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), RuntimeServices.GetSlice(RuntimeServices.GetSlice(fieldGUI, "payCheck", new object[] {x}), string.Empty, new object[] {0}) + ":"}, typeof(MonoBehaviour));
			// A negative amount is shown as a minus sign with its absolute value, so -30 reads "-
			// $30".
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetSlice(RuntimeServices.GetSlice(fieldGUI, "payCheck", new object[] {x}), string.Empty, new object[] {1}), 0)))
			{
				UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(moneyLabel.x, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), "+ $" + RuntimeServices.GetSlice(RuntimeServices.GetSlice(fieldGUI, "payCheck", new object[] {x}), string.Empty, new object[] {1})}, typeof(MonoBehaviour));
			}
			else
			{
				UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(moneyLabel.x, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), "- $" + RuntimeServices.Invoke(typeof(Mathf), "Abs", new object[] {RuntimeServices.GetSlice(RuntimeServices.GetSlice(fieldGUI, "payCheck", new object[] {x}), string.Empty, new object[] {1})})}, typeof(MonoBehaviour));
			}
			n++;
			x++;
		}
		// The total appears only after the last row has been revealed.
		if (RuntimeServices.EqualityOperator(x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI, "payCheck"), "length")))
		{
			GUI.Label(new Rect(0, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), "Current Money:");
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(moneyLabel.x, moneyLabel.y * n, moneyLabel.width, moneyLabel.height), "= $" + UnityRuntimeServices.GetProperty(system, "money")}, typeof(MonoBehaviour));
			n++;
		}
		GUI.EndGroup();
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fieldGUI, "payCheck"), "length"))) && GUI.Button(new Rect(Screen.width - 240, Screen.height - 100, 200, 35), "NEXT DAY"))
		{
			UnityRuntimeServices.Invoke(fieldGUI, "beginDay", new object[] {}, typeof(MonoBehaviour));
		}
		GUI.Label(new Rect(Screen.width - 240, 2, 200, 30), "Save Game:");
		for (int i = 0; i < 3; i++)
		{
			// Slot i is saved and remembered as i+1, so the message reads Data 1 to Data 3.
			if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI), "Button", new object[] {new Rect(Screen.width - 240, 35 + 40 * i, 200, 35), "Data " + (i + 1) + ": " + RuntimeServices.GetSlice(system, "saveDataName", new object[] {i})})))
			{
				RuntimeServices.SetProperty(system, "currentSave", i);
				savedData = i + 1;
				UnityRuntimeServices.Invoke(system, "save", new object[] {}, typeof(MonoBehaviour));
			}
			if (RuntimeServices.ToBool(RuntimeServices.Invoke(typeof(GUI), "Button", new object[] {new Rect(Screen.width - 240, 155, 200, 35), "Auto Save : " + RuntimeServices.GetSlice(system, "saveDataName", new object[] {3})})))
			{}
		}
		if (savedData != -1)
		{
			GUI.Label(new Rect(Screen.width - 240, Screen.height - 40, 300, 30), savedData == 4 ? "Saved in Auto Save" : "Saved in Data " + savedData);
		}
	}
}
