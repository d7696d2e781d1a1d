/*
 * Scales an object up when the mouse pointer comes near its on-screen position and back down when
 * the pointer moves away, starting from the small size.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class magnify : MonoBehaviour {
	public bool ax;
	public float shrinkTo; // when small
	public float original = 1;
	public float radius; // in pixels
	public Vector3 adjustment;
	public object fieldGUI;
	public virtual void Start() {
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		transform.localScale = Vector3.one * shrinkTo;
	}
	
	public virtual void Update() {
		if (Time.timeScale == 0 || Boo.Lang.Runtime.RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(fieldGUI, "mouseIsOccupied"))) return;
		
		
		Vector3 mousePos = Input.mousePosition;
		Vector3 scrPos = Camera.main.WorldToScreenPoint(transform.position + adjustment);
					
		// Distance is measured in screen pixels; the Vector2 cast drops the depth value returned
		// by WorldToScreenPoint.
		float dist = ((Vector2)(scrPos - mousePos)).magnitude;
		if(dist < radius) ax = true; else ax = false;
			
		// Scale moves toward original or shrinkTo at most 5 units per second.
		if (ax) transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * original, Time.deltaTime * 5);
		else transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * shrinkTo, Time.deltaTime * 5);
	}
}
