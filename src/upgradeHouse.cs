/*
 * Raises houseLevel by one on start, posts two messages about the renovation, then destroys its
 * own object.
 */
using UnityEngine;

public class upgradeHouse : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		((dynamic)GameObject.Find("system").GetComponent("system")).houseLevel += 1;
		((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).message.Add("You upgraded the house!", "The renovation will be done by tomorrow");
		Destroy(this.gameObject);
	}
}
