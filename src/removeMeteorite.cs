/*
 * Sends removeMeteo to each meteorite that is not falling, then posts a success or an apology
 * message depending on whether any was sent, and finally destroys itself.
 */
using UnityEngine;

public class removeMeteorite : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		var used = false;
		if(GameObject.FindWithTag("meteorite")) {
			foreach(GameObject m in GameObject.FindGameObjectsWithTag("meteorite")) {
				// Falling meteorites are left alone and do not count toward used.
				if(!((dynamic)m.GetComponent("meteorite")).falling) {
					m.SendMessage("removeMeteo");
					used = true;
				}
			}
		} else used = false;
		if(used) ((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).message.Add("The meteorite is removed!");
		else ((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).message.Add(
			"There wasn't any meteorites around...",
			"But well... we still came all the way here.\nWe can't pay back. Sorry."
		);
		Destroy(this.gameObject);
	}
}
