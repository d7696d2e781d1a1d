/*
 * Raises the system's expandable count by one on start and posts a message pointing the player to
 * the store.
 */
using System.Linq;
using UnityEngine;

public class unlockField : MonoBehaviour {
	public void Start () {
		((dynamic)GameObject.Find("system").GetComponent("system")).expandable += 1;
		((dynamic)GameObject.Find("GUI").GetComponent("fieldGUI")).message.Add("Check the store tomorrow!\nYou will be able to buy more land from 'Other' tab!");
	}
}
