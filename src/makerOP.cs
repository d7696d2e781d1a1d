/*
 * Handles a different machine that reacts to objects entering its trigger by name. A "cassetTape"
 * spawns the product at the outlet with explosion effects, a launch and a sound, and the model
 * returns to its active animation a second later. A "bread" plays a sound. Everything except "hum"
 * is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class makerOP : MonoBehaviour {
	public GameObject materialBall;
	public GameObject productObject;
	public float pushForce;
	
	public string recipeName;
	
	public Transform comeOut;
	
	public object machine;
	
	public Texture[] matTex;
	
	public GameObject model;
	
	public object system;
	
	public GameObject product;
	
	public GameObject nuke;
	public GameObject nukeLight;
	
	// Use this for initialization
	public virtual void Start () {
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.name == "cassetTape") {
			var ball = (GameObject)Instantiate(product,comeOut.transform.position,Quaternion.identity);
			model.animation.Play("make");
			// The make animation plays first, and `act` switches back to active after one second.
			Invoke("act",1);
			push(ball);
		}
		if (other.name == "bread")
		((dynamic)system).playSE ("yummy",transform.position);
		
		// This also destroys the cassette and bread after they are handled above.
		if (other.name != "hum")
		other.gameObject.SendMessage("die");
	}
	
	public virtual void push(GameObject balls) {
		// Both effects spawn at the machine itself, not at the outlet.
		Instantiate(nuke,transform.position,Quaternion.identity);
		Instantiate(nukeLight,transform.position,Quaternion.identity);
		
		balls.transform.position = comeOut.position;
		balls.rigidbody.velocity = Vector3.zero;
		var dicForce = transform.TransformDirection (Vector3.forward);
		balls.SendMessage("applyMomentum",dicForce*pushForce);
		
		((dynamic)system).playSE ("oee",transform.position);
	}
	
	public virtual void act () {
		model.animation.Play ("active");
	}
}
