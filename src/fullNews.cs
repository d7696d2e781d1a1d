/*
 * Draws a horizontally paged news window with Unity's immediate-mode GUI, one page per entry in
 * news.currentNews, where each entry field is read at index 1 of a pair. openNews must run
 * getArray before the window is drawn, because windowContent indexes requiredIcons,
 * requiredNiceName and prizes by page index, and it also reads newsVectorVertical by that index.
 * The horizontal scroll position newsVector is changed by dragging, the arrow buttons and the
 * mouse wheel in Update, and it eases back to a page boundary while Fire1 is not held. jumpButton,
 * buttonIsPushed and unlockButton together let a press register only once.
 */
using System;


using UnityEngine;

using Object = UnityEngine.Object;
using Array = UnityScript.Lang.Array;

[Serializable]
public class fullNews : MonoBehaviour
{
	public Rect newsWindowRect = new Rect(160f, 100f, 400f, 300f);
	public Vector2 newsVector = Vector2.zero;
	public Vector2[] newsVectorVertical;
	public Texture newsPaper;
	public Texture newsPaperC;
	public dynamic news;
	public Texture upShadow;
	public Texture skyBlueFill;
	public Texture moneyTex;
	public Texture completedTex;
	public dynamic system;
	public dynamic fieldGUI;
	public Array requiredIcons = new Array();
	public Array requiredNiceName = new Array();
	public Array prizes = new Array();
	public Texture lightBlue;
	public Texture blue;
	public Texture darkBlue;
	public Texture newsTitle;
	public Texture goLeft;
	public Texture goRight;
	public bool buttonIsPushed;

	public virtual void Awake()
	{
		fieldGUI = GetComponent("fieldGUI");
		system = GameObject.Find("system").GetComponent("system");
		news = GameObject.Find("system").GetComponent("news");
	}

	/// <summary>
	/// Centres a 700x440 window horizontally, with its middle at 45% of the screen height.
	/// </summary>
	public virtual void fixRect()
	{
		newsWindowRect = new Rect(Screen.width * 0.5f - 350, Screen.height * 0.45f - 240, 700f, 440f);
	}

	public virtual void newsWindow()
	{
		GUI.Box(new Rect(newsWindowRect.x - 6, newsWindowRect.y - 6, newsWindowRect.width + 12, newsWindowRect.height + 12), string.Empty, GUI.skin.FindStyle("darkBox"));
		GUI.BeginGroup(newsWindowRect);
		var myRec = new Rect(3f, 30f, newsWindowRect.width - 6, newsWindowRect.height - 40);
		// The content is one page width per entry. For example, a 700-wide window gives 694-wide
		// pages, so 3 entries make 2082.
		var recVec = new Rect(0f, 0f, news.currentNews.length * myRec.width, newsWindowRect.height - 60);
		newsVector = GUI.BeginScrollView(myRec, newsVector, recVec);
		for (int i = 0; i < news.currentNews.length; ++i)
		{
			// Only the page at ceil(x / width) and the one before it are drawn. For example, x =
			// 1000 with width 694 gives 1.44, which rounds up to 2, so pages 1 and 2 are drawn.
			int forVar = (int)Mathf.Ceil(newsVector.x / myRec.width);
			if (i <= forVar && i >= forVar - 1)
			{
				windowContent(i, new Rect(i * myRec.width, 0f, myRec.width, recVec.height));
			}
		}
		GUI.EndScrollView();
		if (!Input.GetButton("Fire1"))
		{
			// Moves at 500 px/s toward the nearest page boundary. It is skipped while Fire1 is
			// held so that it does not fight a drag.
			newsVector.x = Mathf.MoveTowards(newsVector.x, myRec.width * Mathf.Round(newsVector.x / myRec.width), Time.deltaTime * 500);
		}
		if (jumpButton(new Rect(newsWindowRect.width - 50, 5f, 40f, 40f), fieldGUI.closeButtonTex, string.Empty))
		{
			fieldGUI.showNewsWindow = false;
		}
		if (jumpButton(new Rect(newsWindowRect.width - 160, 5f, 40f, 40f), goLeft, string.Empty))
		{
			// The arrows step by the window width minus 100, which is 600 at width 700. The
			// snapping above then settles on the nearest page.
			newsVector.x = newsVector.x + (newsWindowRect.width - 100) * -1;
		}
		if (jumpButton(new Rect(newsWindowRect.width - 110, 5f, 40f, 40f), goRight, string.Empty))
		{
			newsVector.x = newsVector.x + (newsWindowRect.width - 100);
		}
		GUI.EndGroup();
		GUI.DrawTexture(new Rect(newsWindowRect.x + newsWindowRect.width * 0.5f - 90, newsWindowRect.y - 30, 180f, 60f), newsTitle);
	}

	public virtual void Update()
	{
		if (fieldGUI.showNewsWindow)
		{
			// A positive wheel axis pages right, a negative one pages left, and zero does nothing.
			if (!(Input.GetAxis("Mouse ScrollWheel") <= 0))
			{
				newsVector.x = newsVector.x + (newsWindowRect.width - 100);
			}
			else
			{
				if (!(Input.GetAxis("Mouse ScrollWheel") >= 0))
				{
					newsVector.x = newsVector.x + (newsWindowRect.width - 100) * -1;
				}
			}
		}
	}

	public virtual void openNews()
	{
		getArray();
	}

	/// <summary>
	/// Returns true only on the frame Fire1 goes down inside rec while no lock is held. It then
	/// sets the lock, which unlockButton clears 0.01 s later, and it draws nothing on that call. On
	/// hover it draws the texture raised, and while locked it draws it lower.
	/// </summary>
	public virtual bool jumpButton(Rect rec, Texture tex, string nam)
	{
		if (rec.Contains(Event.current.mousePosition))
		{
			if (Input.GetButtonDown("Fire1"))
			{
				if (!buttonIsPushed)
				{
					buttonIsPushed = true;
					Invoke("unlockButton", 0.01f);
					return true;
				}
				GUI.DrawTexture(new Rect(rec.x - 4, rec.y - 2, rec.width + 8, rec.height + 8), tex);
			}
			else
			{
				GUI.DrawTexture(new Rect(rec.x - 4, rec.y - 6, rec.width + 8, rec.height + 8), tex);
			}
		}
		else
		{
			GUI.DrawTexture(rec, tex);
		}
		return false;
	}

	public virtual void unlockButton()
	{
		buttonIsPushed = false;
	}

	public virtual void windowContent(int id, Rect rec)
	{
		dynamic currents = new Array();
		currents = (Array)news.currentNews[id];
		GUI.BeginGroup(rec);
		// A nonzero field 6, the time limit, selects newsPaper; zero selects newsPaperC.
		if (currents[6][1] != 0)
		{
			GUI.DrawTexture(new Rect(0f, 0f, 390f, rec.height), newsPaper, ScaleMode.StretchToFill);
		}
		else
		{
			GUI.DrawTexture(new Rect(0f, 0f, 390f, rec.height), newsPaperC, ScaleMode.StretchToFill);
		}
		// The "sms" label is drawn first, so the "sm" label is painted over it, offset by one
		// pixel.
		GUI.Label(new Rect(11f, 2f, 400f, 40f), currents[0][1], GUI.skin.FindStyle("sms"));
		GUI.Label(new Rect(10f, 1f, 400f, 40f), currents[0][1], GUI.skin.FindStyle("sm"));
		string str = currents[1][1];
		// The inner vertical scroll view takes its content height from the measured height of the
		// body text.
		float nHeight = GUI.skin.FindStyle("news").CalcHeight(new GUIContent(str), rec.width - 120);
		newsVectorVertical[id] = GUI.BeginScrollView(new Rect(10f, 80f, 380f, rec.height - 140), newsVectorVertical[id], new Rect(0f, 0f, 370f, nHeight));
		GUI.Label(new Rect(0f, 0f, 365f, rec.height), str, GUI.skin.FindStyle("news"));
		GUI.EndScrollView();
		if (currents[2][1] == "mission")
		{
			GUI.BeginGroup(new Rect(10f, rec.height - 35, 350f, 30f));
			GUI.Label(new Rect(3f, 3f, 100f, 25f), "Completed: ", GUI.skin.FindStyle("sm"));
			GUI.BeginGroup(new Rect(new Rect(100f, 0f, 200f, 25f)));
			// Each progress square is 200 divided by the required count, capped at 20. For
			// example, a count of 5 gives 40, which is capped to 20, and a count of 20 gives 10.
			int cubeSize = (200 / currents[12][1]);
			cubeSize = Mathf.Clamp(cubeSize, 0, 20);
			for (int i = 0; i < currents[12][1]; ++i)
			{
				// Squares below the count in field 18 use lightBlue and the rest use blue.
				if (i < currents[18][1])
				{
					GUI.DrawTexture(new Rect(i * cubeSize, 0f, cubeSize, cubeSize), lightBlue);
				}
				else
				{
					GUI.DrawTexture(new Rect(i * cubeSize, 0f, cubeSize, cubeSize), blue);
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
		}
		GUI.Box(new Rect(rec.width - 308, 30f, 306f, rec.height - 30), string.Empty, GUI.skin.FindStyle("tabBox"));
		GUI.BeginGroup(new Rect(rec.width - 305, 30f, 300f, rec.height - 30));
		if (currents[6][1] > 0)
		{
			// Days left is field 16 plus field 6 minus system.day. For example, 10 + 5 - 12 gives
			// 3.
			GUI.Box(new Rect(50f, 5f, 200f, 30f), "Days left:" + (currents[16][1] + currents[6][1] - system.day) + string.Empty, GUI.skin.FindStyle("tabBox"));
		}
		else
		{
			GUI.Box(new Rect(50f, 5f, 200f, 30f), "No Time Limit", GUI.skin.FindStyle("tabBox"));
		}
		GUI.Label(new Rect(10f, 40f, 150f, 30f), "REQUIRED:", GUI.skin.FindStyle("storageLabel"));
		GUI.DrawTexture(new Rect(20f, 60f, 100f, 100f), (Texture)requiredIcons[id]);
		GUI.Label(new Rect(120f, 70f, 200f, 30f), requiredNiceName[id] + string.Empty, GUI.skin.FindStyle("storageLabel"));
		if (currents[2][1] == "mission")
		{
			GUI.Box(new Rect(130f, 100f, 60f, 30f), "x" + currents[12][1], GUI.skin.FindStyle("storageBox"));
			GUI.Label(new Rect(10f, 200f, 150f, 30f), "REWARD:", GUI.skin.FindStyle("storageLabel"));
			int bigCounter = 0;
			// Prizes are laid out in a row, 100 px apart.
			foreach (dynamic prize in (dynamic)prizes[id])
			{
				// A recipe prize draws its icon, prize[3], inset over system.recipeIcon. A money
				// prize shows moneyTex and its amount from prize[1].
				if (prize[0] != "money")
				{
					if (prize[0] == "recipe")
					{
						GUI.DrawTexture(new Rect(5 + bigCounter * 100, 240f, 95f, 95f), system.recipeIcon);
						GUI.DrawTexture(new Rect(15 + bigCounter * 100, 250f, 75f, 75f), prize[3]);
					}
					else
					{
						GUI.DrawTexture(new Rect(5 + bigCounter * 100, 240f, 95f, 95f), prize[3]);
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(5 + bigCounter * 100, 240f, 60f, 60f), moneyTex);
					GUI.Label(new Rect(5 + bigCounter * 100, 300f, 60f, 30f), "$ " + prize[1], GUI.skin.FindStyle("storageLabel"));
				}
				++bigCounter;
			}
		}
		GUI.EndGroup();
		// A true field 15 overlays completedTex on the page.
		if (currents[15][1])
		{
			GUI.DrawTexture(new Rect((rec.width - 20) * 0.5f - 100, 80f, 200f, 100f), completedTex);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Rebuilds three lists parallel to news.currentNews, so each list index matches a page index.
	/// A pending invocation of getArray is cancelled first.
	/// </summary>
	public virtual void getArray()
	{
		CancelInvoke("getArray");
		requiredIcons.Clear();
		foreach (dynamic currents in news.currentNews)
		{
			requiredIcons.Add(system.getObject("item", currents[11][1], "icon"));
		}
		requiredNiceName.Clear();
		foreach (dynamic currents in news.currentNews)
		{
			requiredNiceName.Add(system.getObject("item", currents[11][1], "niceName"));
		}
		prizes.Clear();
		foreach (dynamic currents in news.currentNews)
		{
			var newArray = new Array();
			// Each copied prize holds a type and a value. For any type other than money it also
			// holds prize[2], followed by the icon and nice name looked up from system. These sit
			// at indices 3 and 4, which windowContent reads.
			foreach (dynamic prize in currents[8][1])
			{
				Array pNew = new Array();
				pNew.Add(prize[0]);
				pNew.Add(prize[1]);
				if (prize[0] != "money")
				{
					pNew.Add(prize[2]);
					pNew.Add(system.getObject(pNew[0], pNew[1], "icon"));
					pNew.Add(system.getObject(pNew[0], pNew[1], "niceName"));
				}
				newArray.Add(pNew);
			}
			prizes.Add(newArray);
		}
	}
}
