/*
 * A light that drifts upward and dims every frame, then destroys its own object once the intensity
 * is gone.
 */
using System;
using UnityEngine;

[Serializable]
public class flash : MonoBehaviour
{
	public flash()
	{
	}

	public virtual void Start()
	{
		this.light.intensity = 10;
	}

	public virtual void Update()
	{
		Vector3 position = this.transform.position;
		position.y = this.transform.position.y + Time.deltaTime * 0.5f;
		this.transform.position = position;
		this.light.intensity = this.light.intensity - Time.deltaTime * 4;
		// Starting from 10 and losing 4 per second, the light lasts about 2.5 seconds.
		if (!(this.light.intensity > 0))
			Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
