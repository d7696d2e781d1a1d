/*
 * Pulls nearby items toward this object while working. Items are found by trigger contact and by a
 * sphere check repeated every three seconds. Recently handled objects are remembered so each one
 * is pulled only once.
 */
using UnityEngine;
using UnityScript.Lang;

public class attractor : MonoBehaviour 
{
	public bool working;
	public GameObject model;
	/// <summary>
	/// Holds at most the 20 most recent objects and drops the oldest first. An object is handled
	/// again only after 20 newer ones arrive, or after a fresh activate clears the list.
	/// </summary>
	public Array recognized=new Array();
	public GameObject attractorField;
	public Vector2 offset;
	public object system;
	public object recipeData;
	public object fieldGUI;
	public object machine;
	public virtual void  Awake (){
		if(GameObject.Find("system")){
			system=GameObject.Find("system").GetComponent("system");
			recipeData=GameObject.Find("recipeData").GetComponent("recipeData");
			fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
		}
		machine=gameObject.GetComponent("machine");
	}
	
	public virtual void  OnTriggerEnter (Collider other ){
		if (!working)return;
		GameObject go=other.gameObject;
		bool add=true;
		foreach(object o in recognized)if(object.Equals(o,other.gameObject))add=false;
		
		if(add){
			recognized.Add(go);
			if(recognized.length>20)recognized.RemoveAt(0);
		}else return;
		
		if(go.GetComponent("item")&&LayerMask.LayerToName(go.layer)=="items"){
			Vector3 dir=Vector3.zero;
			// Only x and z are set and the vector is not normalized, so the pull grows with
			// horizontal distance: an attractor at (0,0,0) and an item at (1,2,3) give (-1,0,-3).
			dir.x=transform.position.x-go.transform.position.x;
			dir.z=transform.position.z-go.transform.position.z;
			go.SendMessage("applyMomentum",dir);
			go.SendMessage("resetLife");
		}
	}
	
	public virtual void  activate (){
		working=true;
		model.animation.Play("active");
		recognized.Clear();
		checkAround();
	}
	
	public virtual void  deactivate (){
		model.animation.Play("idle");
		working=false;
	}
	
	public virtual void  checkAround (){
		// Cancelling first keeps a single polling chain when activate calls this while a call is
		// already scheduled.
		CancelInvoke("checkAround");
		Vector3 pos=transform.position;
		pos.y=0;
		Collider[] c=Physics.OverlapSphere(pos,2.5f);
		foreach(Collider ua in c)OnTriggerEnter(ua);
		Invoke("checkAround",3);
	}
	
	public virtual void  Update (){
		offset.y=Time.time*0.2f;
		attractorField.renderer.material.SetTextureOffset("_MainTex",offset);
	}
	
	public virtual void Main () {
		
	}
}
