using UnityEngine;

public class billboard : MonoBehaviour {
	public bool reverse;
	
	public void Update () {
		transform.LookAt(Camera.main.transform);
		if(reverse) {
			// Adds 180 to a quaternion component directly, not to an angle in degrees.
			var angleY = transform.localRotation.y + 180;
			var rotat = transform.localRotation; rotat.y = angleY; transform.localRotation = rotat;
		}
	}
}
