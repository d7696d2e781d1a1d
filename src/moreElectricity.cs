/*
 * Raises electricityMax by 100, posts a message and a reward, and has the big battery refresh its
 * extra models for the new maximum.
 */
using UnityEngine;

public class moreElectricity : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		((dynamic)GameObject.Find("system").GetComponent("system")).electricityMax += 100;
		((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).message.Add("Now you can use more electricity!");
		((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).StartCoroutine(((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).reward());
		GameObject.Find("bigBattery").SendMessage("showExtra");
	}
}
