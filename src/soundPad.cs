/*
 * A pad that, while working, catches objects on the "items" layer, sets them 0.3 above itself and
 * launches them along its forward axis with pushForce momentum, playing a push animation and a
 * pitched sound. Items arrive through the trigger or through checkAround, which polls a 0.7 sphere
 * every 3 seconds and skips the recent items held in recognized. The pitch is picked in a "Set
 * Pitch" window registered on the machine component in Start. The slider edits soundPadPitch, and
 * only Apply copies it into pitch via setCount. save and load keep pitch and working through the
 * system component under a position-based key.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class soundPad : MonoBehaviour {
	/// <summary>
	/// Used twice: as the arrow's maxLength in Start and as the momentum multiplier in
	/// OnTriggerEnter.
	/// </summary>
	public float pushForce;
	public bool working;
	public bool initiate;
	public GameObject model;
	/// <summary>
	/// Recently pushed items, oldest first; checkAround skips anything listed here, and
	/// OnTriggerEnter keeps at most four entries.
	/// </summary>
	public Array recognized;
	/// <summary>
	/// Set for 0.4 seconds after each sound, so a burst of items produces a single sound.
	/// </summary>
	public bool lockNnyu;
	public AudioClip clip;
	/// <summary>
	/// Applied pitch in semitone steps; 0 shows "C".
	/// </summary>
	public int pitch;
	public TextMesh textm;
	public TextMesh textmd;
	public object system;
	public object fieldGUI;
	public GameObject arrow;
	public Vector2 windowVector;
	public Rect windowRect;
	/// <summary>
	/// Slider value while the window is open; it is copied into pitch only on Apply.
	/// </summary>
	public int soundPadPitch;
	
	public soundPad() {
		recognized = new Array();
		windowVector = Vector2.zero;
	}
	
	/// <summary>
	/// Resolves the system and fieldGUI components once; save, load and the Apply button reach them
	/// through late-bound calls.
	/// </summary>
	public virtual void  Awake() {
		system = GameObject.Find("system").GetComponent("system");
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
	}
	
	public virtual void  Start() {
		// The arrow prefab is spawned at the pad's pose and parented to it, so it follows the pad.
		GameObject arrowInstance = (GameObject)Instantiate(arrow, transform.position, transform.rotation);
		RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "blocking", true);
		RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "maxLength", pushForce);
		arrowInstance.transform.parent = transform;
		// Shows the pitch on both labels: "C" for a new pad, the restored one after load.
		setCount(pitch);
		windowRect = new Rect(0, 0, 160, 200);
		// Adds a "Set Pitch" entry to the machine component's buttons list, with window wrapped as
		// a buttonAction as its third element.
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GetComponent("machine"), "buttons"), "Add", new object[] {
			new Array(new object[] {
				"window",
				"Set Pitch",
				new buttonAction(this.window)})}, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Resets the scroll vector and focuses window 3, the id that window() uses; soundPadPitch
	/// keeps its last chosen value and is not reloaded from pitch.
	/// </summary>
	public virtual void  openWindow() {
		windowVector = Vector2.zero;
		GUI.FocusWindow(3);
	}
	
	/// <summary>
	/// Commits the slider value: setCount updates both labels and pitch.
	/// </summary>
	public virtual void  closeWindow() {
		setCount(soundPadPitch);
	}
	
	public virtual void  window( Rect rec) {
		windowRect = rec;
		GUI.Window(3, windowRect, doWindow, "Set Pitch");
	}
	
	/// <summary>
	/// Draws the window body: a box naming soundPadPitch and a slider that runs from 18 at the top
	/// to -6 at the bottom.
	/// </summary>
	public virtual void  doWindow( int id) {
		GUI.BeginGroup(new Rect(10, 30, (windowRect.width - 20), (windowRect.height - 50)));
		string pitchText = null;
		switch (soundPadPitch) {
			case -7:
				pitchText = "F-";
				break;
			case -6:
				pitchText = "F#-";
				break;
			case -5:
				pitchText = "G-";
				break;
			case -4:
				pitchText = "G#-";
				break;
			case -3:
				pitchText = "A";
				break;
			case -2:
				pitchText = "A#";
				break;
			case -1:
				pitchText = "B";
				break;
			case 0:
				pitchText = "C";
				break;
			case 1:
				pitchText = "C#";
				break;
			case 2:
				pitchText = "D";
				break;
			case 3:
				pitchText = "D#";
				break;
			case 4:
				pitchText = "E";
				break;
			case 5:
				pitchText = "F";
				break;
			case 6:
				pitchText = "F#";
				break;
			case 7:
				pitchText = "G";
				break;
			case 8:
				pitchText = "G#";
				break;
			case 9:
				pitchText = "A+";
				break;
			case 10:
				pitchText = "A#+";
				break;
			case 11:
				pitchText = "B+";
				break;
			case 12:
				pitchText = "C+";
				break;
			case 13:
				pitchText = "C#+";
				break;
			case 14:
				pitchText = "D+";
				break;
			case 15:
				pitchText = "D#+";
				break;
			case 16:
				pitchText = "E+";
				break;
			case 17:
				pitchText = "F+";
				break;
			case 18:
				pitchText = "F#+";
				break;
		}
		GUI.Box(new Rect(0, (((windowRect.height - 50) * 0.5f) - 17), 60, 35), pitchText, GUI.skin.FindStyle("storageBox"));
		// The float slider value is cast to int, which truncates toward zero: 4.8 gives 4 and -2.6
		// gives -2.
		soundPadPitch = ((int)(GUI.VerticalSlider(new Rect(90, 0, 25, (windowRect.height - 50)), Mathf.RoundToInt(soundPadPitch), 18f, -6f)));
		GUI.EndGroup();
		// Apply commits the value and tells fieldGUI to hide the window.
		if (GUI.Button(new Rect(10, (windowRect.height - 40), 60, 30), "Apply")) {
			closeWindow();
			RuntimeServices.SetProperty(fieldGUI, "showWindow", false);
		}
	}
	
	/// <summary>
	/// Pushes an item: moves it to 0.3 above the pad, clears its velocity, then sends applyMomentum
	/// of the pad's world forward times pushForce, e.g. pushForce 5 facing +z gives (0, 0, 5).
	/// Other layers, and any object while the pad is not working, are ignored.
	/// </summary>
	public virtual void  OnTriggerEnter( Collider other) {
		if (working) {
			GameObject item = null;
			if (other.gameObject.layer == LayerMask.NameToLayer("items")) {
				gameObject.SendMessage("charge");
				item = other.gameObject;
				recognized.Add(item);
				// Adding a fifth entry drops the oldest, so the list holds the four latest items.
				if (recognized.length >= 5) {
					recognized.RemoveAt(0);
				}
				item.transform.position = (transform.position + (Vector3.up * 0.3f));
				item.rigidbody.velocity = Vector3.zero;
				Vector3 vel = transform.TransformDirection(Vector3.forward);
				item.SendMessage("applyMomentum", (vel * pushForce));
				item.SendMessage("resetLife");
				model.animation.Play("push");
				// Restarting the timer keeps the push animation running until 1.3 seconds after
				// the last push; then checkAnimation picks active or idle.
				CancelInvoke("checkAnimation");
				Invoke("checkAnimation", 1.3f);
				sayNnyu();
			}
		}
	}
	
	/// <summary>
	/// Maps a semitone offset from -7 to 18 to its note label, writes it to both labels and stores
	/// the offset in pitch; any other value gives null label text.
	/// </summary>
	public virtual void  setCount( int i) {
		string text = null;
		switch (i) {
			case -7:
				text = "F-";
				break;
			case -6:
				text = "F#-";
				break;
			case -5:
				text = "G-";
				break;
			case -4:
				text = "G#-";
				break;
			case -3:
				text = "A";
				break;
			case -2:
				text = "A#";
				break;
			case -1:
				text = "B";
				break;
			case 0:
				text = "C";
				break;
			case 1:
				text = "C#";
				break;
			case 2:
				text = "D";
				break;
			case 3:
				text = "D#";
				break;
			case 4:
				text = "E";
				break;
			case 5:
				text = "F";
				break;
			case 6:
				text = "F#";
				break;
			case 7:
				text = "G";
				break;
			case 8:
				text = "G#";
				break;
			case 9:
				text = "A+";
				break;
			case 10:
				text = "A#+";
				break;
			case 11:
				text = "B+";
				break;
			case 12:
				text = "C+";
				break;
			case 13:
				text = "C#+";
				break;
			case 14:
				text = "D+";
				break;
			case 15:
				text = "D#+";
				break;
			case 16:
				text = "E+";
				break;
			case 17:
				text = "F+";
				break;
			case 18:
				text = "F#+";
				break;
		}
		this.textm.text = text;
		this.textmd.text = text;
		this.pitch = i;
	}
	
	public virtual void  sayNnyu() {
		if (!(lockNnyu)) {
			// Each step multiplies the playback rate by 1.05946, so pitch 12 ("C+") plays at about
			// 2.0 and -3 ("A") at about 0.84.
			this.audio.pitch = Mathf.Pow(1.05946f, this.pitch);
			this.audio.Play();
			lockNnyu = true;
			Invoke("unlockNnyu", 0.4f);
		}
	}
	
	public virtual void  unlockNnyu() {
		lockNnyu = false;
	}
	
	/// <summary>
	/// Runs after the push animation: back to active if the pad still works, otherwise idle.
	/// </summary>
	public virtual void  checkAnimation() {
		if (working) {
			model.animation.Play("active");
		} else {
			model.animation.Play("idle");
		}
	}
	
	/// <summary>
	/// Clearing recognized lets items already on the pad be pushed again by the immediate
	/// checkAround.
	/// </summary>
	public virtual void  activate() {
		recognized = new Array();
		working = true;
		checkAround();
	}
	
	public virtual void  deactivate() {
		working = false;
		model.animation.Play("idle");
	}
	
	/// <summary>
	/// CancelInvoke first keeps a single pending poll even if activate runs several times. Each
	/// collider within 0.7 is compared against recognized, and unmatched ones go through
	/// OnTriggerEnter, which still checks working and the layer. Polling continues after deactivate
	/// but pushes nothing.
	/// </summary>
	public virtual void  checkAround() {
		CancelInvoke("checkAround");
		Collider[] cols = ((Collider[])(Physics.OverlapSphere(transform.position, 0.7f)));
		int col = 0;
		while (col < cols.Length) {
			bool doIt = true;
			IEnumerator item = UnityRuntimeServices.GetEnumerator(recognized);
			while (item.MoveNext()) {
				object i = item.Current;
				if (RuntimeServices.EqualityOperator(i, cols[col].gameObject)) {
					doIt = false;
				}
			}
			if (doIt) {
				OnTriggerEnter(cols[col]);
			}
			col++;
		}
		Invoke("checkAround", 3);
	}
	
	public virtual void  save() {
		// The key comes from x, y and z joined with "_", so pads in different places keep their
		// own saved data.
		string s = RuntimeServices.op_Addition(transform.position.x + "_" + transform.position.y + "_" + transform.position.z, "soundPad");
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(s, "pitch"),
			pitch}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(system, "saveData", new object[] {
			RuntimeServices.op_Addition(s, "working"),
			working}, typeof(MonoBehaviour));
	}
	
	public virtual void  load() {
		// Uses the same unrounded key as save, e.g. position (1.5, 0, 2) gives "1.5_0_2soundPad";
		// working is restored first, then setCount restores pitch and both labels.
		string s = RuntimeServices.op_Addition(transform.position.x + "_" + transform.position.y + "_" + transform.position.z, "soundPad");
		working = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(s, "working"),
			"boolean"}, typeof(MonoBehaviour)));
		setCount(RuntimeServices.UnboxInt32(RuntimeServices.Invoke(system, "loadData", new object[] {
			RuntimeServices.op_Addition(s, "pitch"),
			"int"})));
	}
	
	public virtual void  Main() {
	}
}
