/*
 * Draws a row of arrow segments from this object along its forward axis, up to the nearest
 * blocking target, and lights the square markers on the targets it reaches. makeArrow rebuilds the
 * row and moves the lit markers from the previous targets to the new ones. The blocking flag
 * decides whether this object stops other arrows.
 */
using System;
using UnityEngine;

public class arrow : MonoBehaviour {
	
	public int maxLength;
	public int currentLength;
	public bool blocking;
	public float shortest;
	
	public GameObject arrowModel;
	public GameObject arrowTransModel;
	
	public object layerMask;
	
	/// <summary>
	/// Targets lit by the last makeArrow, kept so their markers can be turned off the next time.
	/// </summary>
	public UnityScript.Lang.Array connected = new UnityScript.Lang.Array();
	
	public GameObject square;
	public GameObject squareS;
	
	public bool noArrow;
	public bool neverBlock;
	
	public void Start () {
		square.renderer.enabled = false;
		squareS.renderer.enabled = false;
		var levelPos = transform.position;
		levelPos.y = 0.11f;
		transform.position = levelPos;
		if(neverBlock) blocking = false ;
		if(noArrow) { var angleY = 0;
			var rotat = transform.rotation; rotat.y = angleY; transform.rotation = rotat; }
	}
	
	public void makeArrow() {
		var levelPos = transform.position;
		levelPos.y = 0.11f;
		transform.position = levelPos;
		if(noArrow) return;
		// Removes the previous segments but keeps the two marker children.
		foreach(Transform c in transform) if(c.gameObject != square && c.gameObject != squareS) {
			Destroy(c.gameObject);
		}
		
		var fwd = transform.TransformDirection (Vector3.forward);
		
		RaycastHit[] hit;
		shortest = maxLength;
		
		// 2048 is bit 11, so only colliders on layer 11 are hit, and each hit must carry an arrow
		// component.
		layerMask = 2048;
		
		hit = Physics.RaycastAll(transform.position, fwd, maxLength + 0.49f, (int)layerMask);
		
		var connectTo = new UnityScript.Lang.Array();
		// RaycastAll gives no order, so the hits are taken nearest first: a blocker shortens the
		// length, and targets behind it are not connected.
		System.Array.Sort(hit, (a, b) => a.distance.CompareTo(b.distance));
		for(var i=0; i<hit.Length; i++) {
			if(hit[i].collider.gameObject.GetComponent<arrow>().blocking) {
				if(hit[i].distance < shortest) {
					shortest = hit[i].distance;
					connectTo.Add(hit[i].collider.gameObject);
				}
			} else {
				if(hit[i].distance < shortest) {
					connectTo.Add(hit[i].collider.gameObject);
				}
			}
		}
		
		// Example: with maxLength 5, a plain target at 2 and a blocker at 3 are both connected, a
		// blocker at 4.5 is skipped, and 3 segments go at 1, 2 and 3 units.
		currentLength = Mathf.FloorToInt(shortest);
		for(var i=0; i<currentLength; i++) {
			GameObject arr = null;
			if(blocking) arr = (GameObject) Instantiate(arrowModel, transform.position + fwd * (i+1), transform.rotation);
			else arr = (GameObject) Instantiate(arrowTransModel, transform.position + fwd * (i+1), transform.rotation);
			
			arr.transform.parent = transform;
		}
		
		// Markers go off before they go on, so a target in both lists stays lit.
		foreach(GameObject ele in connected) if(ele) ele.SendMessage("squareOff");
		foreach(GameObject ele in connectTo) ele.SendMessage("squareOn");
		
		connected = connectTo;
	}
	
	public void makeArrowLate() {
		Invoke("makeArrow", 0.01f);
	}
	
	public void squareOn() {
		square.renderer.enabled = true;
		squareS.renderer.enabled = true;
	}
	
	public void squareOff() {
		square.renderer.enabled = false;
		squareS.renderer.enabled = false;
	}
	
	public void blockArrow() {
		if(!neverBlock ) {
			blocking = true ;
		}
	}
	
	public void unblockArrow() {
		blocking = false ;
	}
	
	public void die() {
		foreach(GameObject ele in connected) if(ele) ele.SendMessage("squareOff");
	}
}
