/*
 * Moves a butterfly between random points near its current x and rests a few seconds whenever it
 * lands on a ground-level point. It is removed when beginDay is sent.
 */
using UnityEngine;

public class butterfly : MonoBehaviour {
	
	public Vector3 destination;
	public GameObject model;
	public float stopTime;
	public float speed;
	
	
	public void Start () {
		var minX = transform.position.x - 6;
		var maxX = transform.position.x + 6;
		minX = Mathf.Clamp(minX, -6, 90);
		maxX = Mathf.Clamp(maxX, -6, 90);
		// The int Range gives y from -5 to 4, which the clamp turns into 0.2, 1, 2 or 3, so most
		// points sit at ground level 0.2; z runs from -1 to 2.
		destination = new Vector3(Random.Range(minX,maxX),Random.Range(-5,5),Random.Range(-1,3));
		destination.y = Mathf.Clamp(destination.y, 0.2f, 3);
		speed = Random.Range(1,4);
		transform.LookAt(destination);
		
		var angleX = 0;
		// Keeps only the turn about y from LookAt, so the body stays level.
		var rotat = transform.rotation; var rotVec = rotat.eulerAngles; rotVec.x = angleX; rotat.eulerAngles = rotVec; transform.rotation = rotat;
		var angleZ = 0;
		rotat = transform.rotation; rotVec = rotat.eulerAngles; rotVec.z = angleZ; rotat.eulerAngles = rotVec; transform.rotation = rotat;
		
		model.animation.Play("fly");
	}
	
	public void Update () {
		if(stopTime > 0) {
			stopTime -= Time.deltaTime;
			if(stopTime <= 0) {
				stopTime = 0;
				model.animation.Play("fly");
			}
		}
		else {
			transform.position = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * speed);
			if((transform.position - destination).magnitude < 0.5f) {
				// Only the clamped ground height 0.2 is below 0.21, so rests happen only at ground
				// points and last 2 to 4 seconds.
				if(!(destination.y >= 0.21f)) {
					model.animation.Play("stop");
					stopTime = Random.Range(2,5);
				}
				var minX = transform.position.x - 6;
				var maxX = transform.position.x + 6;
				minX = Mathf.Clamp(minX, -6, 90);
				maxX = Mathf.Clamp(maxX, -6, 90);
				destination = new Vector3(Random.Range(minX,maxX),Random.Range(-5,5),Random.Range(-1,3));
				destination.y = Mathf.Clamp(destination.y, 0.2f, 3);
				speed = Random.Range(1,4);
				transform.LookAt(destination);
				
				var angleX = 0;
				var rotat = transform.rotation; var rotVec = rotat.eulerAngles; rotVec.x = angleX; rotat.eulerAngles = rotVec; transform.rotation = rotat;
				var angleZ = 0;
				rotat = transform.rotation; rotVec = rotat.eulerAngles; rotVec.z = angleZ; rotat.eulerAngles = rotVec; transform.rotation = rotat;
			}
		}
	}
	
	public void beginDay() {
		Destroy(gameObject);
	}
}
