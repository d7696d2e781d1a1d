/*
 * Throws a random item out of a bin at random intervals, pushing each new item sideways along the
 * model's right axis.
 */
using System;
using UnityEngine;

public class bin : MonoBehaviour {
	
	public dynamic system;
	public GameObject model;
	
	public void Start() {
		var angleY = UnityEngine.Random.value * 360;
		var rotat = model.transform.rotation; var rotVec = rotat.eulerAngles; rotVec.y = angleY; rotat.eulerAngles = rotVec; model.transform.rotation = rotat;
		system = GameObject.Find("system").GetComponent("system");
		// The int Range leaves out its upper bound, so the first item comes after 1 to 9 whole
		// seconds and later ones after 15 to 49.
		Invoke("itemOut" , UnityEngine.Random.Range(1,10));
	}
	
	public void itemOut() {
		// Clears any other pending itemOut so only one stays scheduled.
		CancelInvoke("itemOut");
		String str = null;
		// The int Range gives 0 to 5, so garbage comes out three times in six.
		int n = Mathf.RoundToInt(UnityEngine.Random.Range(0,6));
		if(n==0) str = "garbage";
		else if(n==1) str = "garbage";
		else if(n==2) str = "garbage";
		else if(n==3) str = "bluntPencil";
		else if(n==4) str = "crocsShoes";
		else if(n==5) str = "teddyBear";
		else str = "garbage";
		UnityEngine.Object prefab = system.getObject("item", str,"object");
		var newItem = (GameObject) Instantiate(prefab, transform.position + Vector3.up * 1.7f, Quaternion.identity);
		var amountPushBack = model.transform.TransformDirection(Vector3.right);
		newItem.rigidbody.AddForce(amountPushBack * 200);
		model.animation.Play("out");
		Invoke("itemOut" , UnityEngine.Random.Range(15,50));
	}
}
