/*
 * Moves a creature from one grid cell to a neighbouring cell, burrows it to a random free cell
 * when it is boxed in, and kills it when it touches garbage. fakeMachine copies registered with
 * fieldGUI mark its cells: bodyMachine where it stands, destinationMachine where it is heading.
 * changeDestination picks a target and Update walks there. On arrival, Update swaps the markers
 * and schedules the next pick. beginDay removes the creature.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class insect : MonoBehaviour{
	
	public GameObject model;
	
	public GameObject rendered;
	
	public Vector3 destination;
	
	public dynamic system;
	
	public dynamic fieldGUI;
	
	public bool idle;
	
	public GameObject fakeMachine;
	
	public GameObject destinationMachine;
	
	public GameObject bodyMachine;
	
	public int eat;
	
	public virtual void Start (){
		system = GameObject.Find("system").GetComponent("system");
		fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
		destination = transform.position;
		model.animation.Play("idle");
		Quaternion q = transform.rotation;
		Vector3 ang = q.eulerAngles;
		ang.y = Random.value*360;
		q.eulerAngles = ang;
		transform.rotation = q;
		bodyMachine = (GameObject)Instantiate(fakeMachine,destination,Quaternion.identity);
		fieldGUI.registerPlace (bodyMachine);
		idle = true;
		// Random.Range with ints excludes 6, so the first move comes after 4 or 5 seconds.
		Invoke("changeDestination",Random.Range(4,6));
	}
	
	public virtual void beginDay (){
		Destroy(gameObject);
	}
	
	public virtual void Update (){
		// Off screen, the walk pauses and arrival is never detected, so no further moves are
		// scheduled until it is seen again.
		if (!rendered.renderer.isVisible){
			return;
		}
		if ((transform.position-destination).magnitude > 0.1f){
			idle = false;
			// It moves at 0.5 units a second, so a one-cell step takes about two seconds.
			transform.position = Vector3.MoveTowards(transform.position,destination,Time.deltaTime*0.5f);
		}
		else if (!idle){
			idle = true;
			model.animation.Play("idle");
			Invoke("changeDestination",5);
			// The old cell's marker is removed only on arrival, so both cells stay claimed during
			// the walk.
			Destroy(bodyMachine);
			bodyMachine = destinationMachine;
		}
	}

	public virtual void OnTriggerEnter ( Collider other ){
		if (other.gameObject.GetComponent("item")){
			other.gameObject.SendMessage("die");
			// Every item that enters gets "die", but only garbage kills the creature as well.
			if (((dynamic)other.gameObject.GetComponent("item")).gameName == "garbage"){
				StartCoroutine(die());
			}
		}
	}
	
	public virtual IEnumerator die (){
		model.animation.Play("die");
		yield return new WaitForSeconds(1.5f);
		if (bodyMachine){
			Destroy(bodyMachine);
		}
		Destroy(gameObject);
		if (destinationMachine){
			Destroy(destinationMachine);
		}
	}
	
	public virtual void changeDestination (){
		List<Vector3> places = new List<Vector3>();
		Vector3 currentPos = transform.position;
		currentPos.x = Mathf.Round(currentPos.x);
		currentPos.z = Mathf.Round(currentPos.z);
		currentPos.y = 0;
		places.Add(new Vector3(currentPos.x-1,currentPos.y,currentPos.z-1));
		places.Add(new Vector3(currentPos.x,currentPos.y,currentPos.z-1));
		places.Add(new Vector3(currentPos.x+1,currentPos.y,currentPos.z-1));
		places.Add(new Vector3(currentPos.x-1,currentPos.y,currentPos.z));
		places.Add(new Vector3(currentPos.x,currentPos.y,currentPos.z));
		places.Add(new Vector3(currentPos.x+1,currentPos.y,currentPos.z));
		places.Add(new Vector3(currentPos.x-1,currentPos.y,currentPos.z+1));
		places.Add(new Vector3(currentPos.x,currentPos.y,currentPos.z+1));
		places.Add(new Vector3(currentPos.x+1,currentPos.y,currentPos.z+1));
		// Candidates are the 3x3 block around the rounded position, its own cell included. The i--
		// after each RemoveAt keeps the next candidate from being skipped. For example, at x = -6
		// the x = -7 column is dropped by the bounds test.
		for (int i = 0;i<places.Count;i++){
			if (places[i].x > ((system.fieldWidth*12)-6) || places[i].x <-6)
			{
				places.RemoveAt(i);
				i--;
			}
			else if (places[i].z > 5 || places[i].z < -5){
				places.RemoveAt(i);
				i--;
			}
			else if (!fieldGUI.checkPlace((int)places[i].x,(int)places[i].z,0)){
				places.RemoveAt(i);
				i--;
			}
		}
		if (places.Count >= 1){
			// Random.Range with ints excludes its upper bound, so Count as the bound picks any
			// candidate.
			destination = places[Mathf.RoundToInt(Random.Range(0,places.Count))];
	destinationMachine = (GameObject)Instantiate(fakeMachine,destination,Quaternion.identity);
	destinationMachine.transform.parent = GameObject.Find("hazards").transform;
	transform.LookAt(destination);
	model.animation.Play("move");
	fieldGUI.registerPlace (destinationMachine);
		}
		else{
			// No candidate survived, so it burrows instead of moving.
			Debug.Log("dig in");
			StartCoroutine(digIn());
		}
}

public virtual IEnumerator digIn (){
	Debug.Log("dig inn");
	model.animation.Play("in");
	yield return new WaitForSeconds(1);
	// comeOut starts one second after the burrow animation's one-second wait.
	Invoke("comeOut",1);
}

public virtual void comeOut (){
	Vector3 newPos = Vector3.zero;
	// Integer Random.Range excludes the upper bound, so x runs from -6 to fieldWidth*12-7 and z
	// from -5 to 4.
	newPos.x = Mathf.Round(Random.Range(-6,(int)((system.fieldWidth*12)-6)));
	newPos.z = Mathf.Round(Random.Range(-5,5));
	if (fieldGUI.checkPlace((int)newPos.x,(int)newPos.z,0)){
		destination = new Vector3(newPos.x,0,newPos.z);
		destinationMachine = (GameObject)Instantiate(fakeMachine,destination,Quaternion.identity);
		destinationMachine.transform.parent = GameObject.Find("hazards").transform;
		transform.position = destination;
		fieldGUI.registerPlace (destinationMachine);
		// idle stays true while digOut plays. After digOut clears it, Update sees a creature
		// already at its destination and runs the arrival branch, which restarts the move loop and
		// swaps the markers.
		idle = true;
		StartCoroutine(digOut());
	}
	else{
		// It retries every second until a randomly chosen cell passes checkPlace.
		Invoke("comeOut",1);
	}
}


public virtual IEnumerator digOut (){
	model.animation.Play("out");
	yield return new WaitForSeconds(1);
	idle = false;
}
}
