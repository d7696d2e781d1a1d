/*
 * Runs a repeating sweep along z. go puts the object at z = -8 and turns on its emitter and
 * collider, and Update advances it at 4 units per second. At z 6 or more it stops, switches both
 * off and schedules go again in 10 seconds. While the collider is on, a slow item that is not
 * already an ice cube is swapped for a new iceCube from the system's getItem at the same spot.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class freezer : MonoBehaviour
{
	public bool move;

	public ParticleEmitter air;

	public object system;

	public freezer()
	{
	}

	public virtual void Start()
	{
		system = GameObject.Find("system").GetComponent("system");
		go();
	}

	public virtual void Update()
	{
		if (move)
		{
			Vector3 position = this.transform.position;
			position.z = this.transform.position.z + Time.deltaTime * 4;
			this.transform.position = position;
			// From -8 to 6 is 14 units, so each sweep lasts about 3.5 seconds.
			if (!(this.transform.position.z < 6))
			{
				move = false;
				this.collider.enabled = false;
				air.emit = false;
				Invoke("go", 10);
			}
		}
	}

	public virtual void go()
	{
		int num = -8;
		Vector3 position = this.transform.position;
		position.z = num;
		this.transform.position = position;
		move = true;
		air.emit = true;
		this.collider.enabled = true;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("items"))
		{
			Component component = other.gameObject.GetComponent("item");
			// Both mv components must be at most 0.1, and the gameName check keeps ice cubes from
			// being replaced again.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(component, "mv"), "x"), 0.1f)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(component, "mv"), "z"), 0.1f)) && !RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(component, "gameName"), (object) "iceCube"))
			{
				object obj = RuntimeServices.Invoke(this.system, "getItem", new object[1] { "iceCube" });
				if (!(obj is Object))
					obj = RuntimeServices.Coerce(obj, typeof (Object));
				GameObject gameObject = (GameObject) Instantiate((Object) obj, component.transform.position, Quaternion.identity);
				Destroy(component.gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
