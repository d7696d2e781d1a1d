/*
 * Slides the object toward negative world x at speed units per second and destroys it once x falls
 * below -30.
 */
using System;
using UnityEngine;

[Serializable]
public class flatCloud : MonoBehaviour
{
	public float speed;

	public flatCloud()
	{
	}

	public virtual void Update()
	{
		this.transform.Translate(Vector3.right * -1 * speed * Time.deltaTime, Space.World);
		if (!(this.transform.position.x >= -30))
			Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
