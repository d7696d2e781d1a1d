/*
 * Slides its object along x toward moveTo at 1.1 units per second and repeats a loop: play "haai"
 * through system, drop i1 or i2 in turn half a unit below, retreat to x 5, return to x 1. takeOut
 * schedules moveBack and comeBack, and comeBack schedules the next say and takeOut, so each loop
 * takes 10 seconds.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class storageOP : MonoBehaviour {
	public GameObject i1;
	public GameObject i2;
	public object system;
	public float moveTo;
	public bool cas;
	
	public virtual void  Update() {
		gameObject.transform.position = new Vector3(Mathf.MoveTowards(transform.position.x, moveTo, Time.deltaTime * 1.1f), transform.position .y, transform.position .z) ;
	}
	
	public virtual void  Start() {
		moveTo = 1;
		Invoke("takeOut", 5);
		Invoke("say", 4);
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public virtual void  takeOut() {
		if (!(cas)) {
			Instantiate(i1, transform.position + (Vector3.up * -0.5f), Quaternion.identity);
		} else {
			Instantiate(i2, transform.position + (Vector3.up * -0.5f), Quaternion.identity);
		}
		cas = !(cas);
		Invoke("moveBack", 1);
		Invoke("comeBack", 5);
	}
	
	public virtual void  moveBack() {
		moveTo = 5;
	}
	
	public virtual void  comeBack() {
		moveTo = 1;
		Invoke("takeOut", 5);
		Invoke("say", 4);
	}
	
	public virtual void  say() {
		UnityRuntimeServices.Invoke(system, "playSE", new object[] {
			"haai",
			transform.position}, typeof(MonoBehaviour));
	}
	
	public virtual void  Main() {
	}
}
