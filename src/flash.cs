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
		((Component) this).light.intensity = 10;
	}

	public virtual void Update()
	{
		Vector3 position = ((Component) this).transform.position;
		position.y = ((Component) this).transform.position.y + Time.deltaTime * 0.5f;
		((Component) this).transform.position = position;
		((Component) this).light.intensity = ((Component) this).light.intensity - Time.deltaTime * 4;
		// Intensity drops 4 per second from 10, so the flash lasts about 2.5 seconds while rising
		// 0.5 units per second.
		if (!(((Component) this).light.intensity > 0))
			Destroy(((Component) this).gameObject);
	}

	public virtual void Main()
	{
	}
}
