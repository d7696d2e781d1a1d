/*
 * Destroys the object held in body when it receives die.
 */
using UnityEngine;

public class bomb : MonoBehaviour {
	public GameObject body;
	public void die() {
		Destroy(body);
	}
}
