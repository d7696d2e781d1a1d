/*
 * Shows the field's main battery, whose sparks and scrolling ring grow with fieldGUI.lightBulb
 * against system.electricityMax, and whose extra models appear as the maximum rises. Hovering
 * within radius pixels of its screen position tints it and shows a hint. Two clicks within half a
 * second post two messages that explain it.
 */
using System;
using UnityEngine;

public class bigBattery : MonoBehaviour {
	
	public ParticleEmitter spark;
	public dynamic fieldGUI;
	public GameObject ring;
	public Vector2 offset;
	public GameObject explosion;
	public dynamic system;
	public bool focused;
	public float mag;
	public GUISkin menuSkin;
	public Vector3 op;
	public GameObject model;
	public int radius = 50;
	public GameObject[] extraBattries;
	
	public void Start() {
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		system = fieldGUI.system;
		showExtra();
		menuSkin = fieldGUI.menuSkin;
		// From here on, checkElectricity reschedules itself every second.
		Invoke("checkElectricity" , 1);
	}
	
	public void checkElectricity() {
		CancelInvoke("checkElectricity");
		// Emission follows the ratio of lightBulb to electricityMax, so a ratio of one half gives
		// 10 to 13.
		spark.maxEmission = fieldGUI.lightBulb / system.electricityMax * 20 + 3;
		spark.minEmission = fieldGUI.lightBulb / system.electricityMax * 20;
		Invoke("checkElectricity" , 1);
	}
	
	public void Update() {
		if(Time.timeScale == 0 || fieldGUI.mouseIsOccupied) return;
	 	
		Vector3 sp = Input.mousePosition;
		
		op = Camera.main.WorldToScreenPoint(transform.position);
		
		// Distance in screen pixels between the mouse and the battery, ignoring depth.
		mag = ((Vector2)(op-sp)).magnitude;
		
		if(focused) {
			if (Input.GetButtonDown ("Fire1")) {
				// This is the second click within 0.5 seconds of the first, and the messages are
				// added only if the mouse is still inside radius.
				if(!(mag >= radius)) fieldGUI.message.Add(new UnityScript.Lang.Array(new object[]{fieldGUI.messageTexture[17], "This big battery feeds all the machines in the field.\nBut it has limit to its capacity."}),
			new UnityScript.Lang.Array(new object[]{fieldGUI.messageTexture[17], "Watch the Electricity Meter and don't let it overdrive.\nOr something bad will happen..."}) );
				focused = false;
			}
		} else {
			if(!(mag >= radius)) {
				model.renderer.material.SetColor("_DiffuseColor", new Color(0.9f,0.6f,0.6f));
				if (Input.GetButtonDown ("Fire1")) {
					focused = true;
					model.renderer.material.SetColor("_DiffuseColor", new Color(1,0.2f,0.2f));
					Invoke("unfocus",0.5f);
				}
			} else model.renderer.material.SetColor("_DiffuseColor", new Color(0.8f,0.8f,0.8f));
		}

		
		offset.y += Time.deltaTime * -(fieldGUI.lightBulb / 100 + 0.1f);
		ring.renderer.material.SetTextureOffset("_MainTex", offset);
		ring.transform.localScale = Vector3.one * (fieldGUI.lightBulb / 100 * 5 + 3);
	}
	
	public void OnGUI() {
		GUI.skin = menuSkin;
		// GUI y runs down from the top, so the screen y is flipped to place the box under the
		// battery.
		if(!(mag >= radius)) GUI.Box(new Rect(op.x-55, Screen.height - op.y + 10, 110, 30), "Double Click");
	}
	
	public void unfocus() {
		focused = false;
	}
	
	public void showExtra() {
		// Example: an electricityMax of 300 shows the first two extra models and hides the third.
		if(system.electricityMax >= 200) extraBattries[0].SetActiveRecursively(true) ;
		else extraBattries[0].SetActiveRecursively(false) ;
		if(system.electricityMax >= 300) extraBattries[1].SetActiveRecursively(true) ;
		else extraBattries[1].SetActiveRecursively(false) ;
		if(system.electricityMax >= 400) extraBattries[2].SetActiveRecursively(true) ;
		else extraBattries[2].SetActiveRecursively(false) ;
	}
}
