using UnityEngine;

public class butterfly : MonoBehaviour {
	
	public Vector3 destination;
	public GameObject model;
	public float stopTime;
	public float speed;
	
	
	public void Start () {
		var x_0 = transform.position.x - 6;
		var x_1 = transform.position.x + 6;
		// Targets stay within x from -6 to 90 and at most 6 from the current spot.
		x_0 = Mathf.Clamp(x_0, -6, 90);
		x_1 = Mathf.Clamp(x_1, -6, 90);
		destination = new Vector3(Random.Range(x_0,x_1),Random.Range(-5,5),Random.Range(-1,3));
		// Half of the y picks land at the 0.2 floor; these become rests on the ground.
		destination.y = Mathf.Clamp(destination.y, 0.2f, 3);
		// Whole speeds only, 1 to 3.
		speed = Random.Range(1,4);
		transform.LookAt(destination);
		
		var angleX = 0;
		// Keeps only the heading so the butterfly stays level.
		var rotat = transform.rotation; var rotVec = rotat.eulerAngles; rotVec.x = angleX; rotat.eulerAngles = rotVec; transform.rotation = rotat;
		var angleZ = 0;
		var rotat2 = transform.rotation; var rotVec2 = rotat2.eulerAngles; rotVec2.z = angleZ; rotat2.eulerAngles = rotVec2; transform.rotation = rotat2;
		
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
				// Lands only when the target was on the ground floor at 0.2.
				if(!(destination.y >= 0.21f)) {
					model.animation.Play("stop");
					stopTime = Random.Range(2,5);
				}
				var x_0 = transform.position.x - 6;
				var x_1 = transform.position.x + 6;
				x_0 = Mathf.Clamp(x_0, -6, 90);
				x_1 = Mathf.Clamp(x_1, -6, 90);
				destination = new Vector3(Random.Range(x_0,x_1),Random.Range(-5,5),Random.Range(-1,3));
				destination.y = Mathf.Clamp(destination.y, 0.2f, 3);
				speed = Random.Range(1,4);
				transform.LookAt(destination);
				
				var angleX = 0;
				var rotat = transform.rotation; var rotVec = rotat.eulerAngles; rotVec.x = angleX; rotat.eulerAngles = rotVec; transform.rotation = rotat;
				var angleZ = 0;
				var rotat2 = transform.rotation; var rotVec2 = rotat2.eulerAngles; rotVec2.z = angleZ; rotat2.eulerAngles = rotVec2; transform.rotation = rotat2;
			}
		}
	}
	
	public void beginDay() {
		// Butterflies last a single day.
		Destroy(gameObject);
	}
}
