/*
 * A wind gust that spawns with a random yaw and birth particles, waits one second, then drifts
 * toward negative x at 1 unit per second. It sinks to ground level, spins its model and wind
 * particles, and keeps its shadow at a fixed height. Items it touches are shoved sideways.
 * Touching the machine layer or reaching deathDistance makes it burst into death particles and
 * destroy itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class gale : MonoBehaviour
{
	public GameObject deathParticle;

	public GameObject birthParticle;

	public bool move;

	public Transform model;

	public float deathDistance;

	public Transform windParticle;

	public Transform shadow;

	public gale()
	{
	}

	public virtual void Start()
	{
		int num = Random.Range(0, 360);
		Quaternion rotation = this.transform.rotation;
		Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.y = num;
		rotation.eulerAngles = eulerAngles;
		this.transform.rotation = rotation;
		Instantiate(birthParticle, this.transform.position, Quaternion.identity);
		deathDistance = 6;
		Invoke("startMoving", 1);
	}

	public virtual void Update()
	{
		float num;
		if (this.transform.position.y != 0)
		{
			// MoveTowards never overshoots, so y lands exactly on 0 and this branch then stops
			// running.
			num = Mathf.MoveTowards(this.transform.position.y, 0, Time.deltaTime * 2);
			Vector3 position = this.transform.position;
			position.y = num;
			this.transform.position = position;
		}
		// Before move is set, a gust with x above deathDistance just waits, while one spawned at
		// or below it dies on its first Update.
		if (!(this.transform.position.x <= deathDistance) && move)
			this.transform.Translate(Vector3.right * -1 * Time.deltaTime, Space.World);
		else if (!(this.transform.position.x > deathDistance))
			die();
		model.Rotate(Vector3.up * 60 * Time.deltaTime);
		windParticle.Rotate(Vector3.up * 240 * Time.deltaTime);
		num = 0.13f;
		Vector3 shadowPosition = shadow.position;
		shadowPosition.y = num;
		shadow.position = shadowPosition;
	}

	public virtual void die()
	{
		Instantiate(deathParticle, this.transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (LayerMask.LayerToName(other.gameObject.layer) == "items")
		{
			// Float Random.Range(-1f, 1f) pushes the item in any direction on the ground.
			Vector3 normalized = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)).normalized;
			// The direction is normalized, so every push has a magnitude of 600.
			other.rigidbody.AddForce(normalized * 600);
		}
		else if (LayerMask.LayerToName(other.gameObject.layer) == "machine")
			die();
	}

	public virtual void startMoving()
	{
		move = true;
	}

	public virtual void Main()
	{
	}
}
