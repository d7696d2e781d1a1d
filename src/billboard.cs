using UnityEngine;

public class billboard : MonoBehaviour {
	public bool reverse;
	
	public void Update () {
		transform.LookAt(Camera.main.transform);
		if(reverse) {
			// Turns the board half round its y axis, in degrees.
			var angleY = transform.localRotation.eulerAngles.y + 180;
			var rotat = transform.localRotation.eulerAngles; rotat.y = angleY; transform.localRotation = Quaternion.Euler(rotat);
		}
	}
}
