/*
 * Applies a bought land expansion: it widens the field by one, posts a reward and a message, moves
 * the right fence to the new edge, then destroys itself.
 */
using UnityEngine;

public class expandField : MonoBehaviour {
 
	// Use this for initialization
	public void Start () {
		dynamic system = GameObject.Find("system").GetComponent("system");
		system.fieldWidth += 1;
		dynamic fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		fieldGUI.StartCoroutine(fieldGUI.reward());
		fieldGUI.message.Add("You bought more land!");
		
		Vector3 leftPos = fieldGUI.fences[0].position;
		leftPos.x = -6.7f;
		fieldGUI.fences[0].position = leftPos;
		
		// Example: a fieldWidth of 3 gives upper 30 and puts the right fence at 30.7.
		float upper = 12 * system.fieldWidth - 6;
		Vector3 rightPos = fieldGUI.fences[1].position;
		rightPos.x = upper + 0.7f;
		fieldGUI.fences[1].position = rightPos;
		
		Destroy(this.gameObject);
	}

}
