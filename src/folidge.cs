/*
 * Rebuilds the foliage under this object when setUpFoliage is called. Every existing child is
 * destroyed, then maxPerField copies of each prefab are spawned and parented here. Prefab i gets
 * its own 12-unit strip along x, and each copy gets a random z, yaw and scale.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class folidge : MonoBehaviour
{
	public GameObject[] foliageObject;

	public int maxPerField;

	public folidge()
	{
	}

	public virtual void setUpFoliage()
	{
		// Destroy is deferred to the end of the frame, so the children being enumerated stay in
		// place until then.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
		object current;
		while (enumerator.MoveNext())
		{
			current = enumerator.Current;
			object child = UnityRuntimeServices.GetProperty(current, "gameObject");
			if (!(child is Object))
				child = RuntimeServices.Coerce(child, typeof (Object));
			Destroy((Object) child);
			UnityRuntimeServices.Update(enumerator, current);
		}
		for (int i = 0; i < foliageObject.Length; i++)
		{
			for (int j = 0; j < maxPerField; j++)
			{
				Transform foliage = ((GameObject) Instantiate(foliageObject[i], Vector3.zero, Quaternion.identity)).transform;
				Vector3 position = foliage.position;
				// Integer Random.Range excludes the maximum, so z is a whole number from -6 to 5.
				position.z = Random.Range(-6, 6);
				foliage.position = position;
				position = foliage.position;
				// For i = 1 this gives x from 6 to 17, so the strips do not overlap.
				position.x = Random.Range(i * 12 - 6, i * 12 + 6);
				foliage.position = position;
				Quaternion rotation = foliage.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				eulerAngles.y = Random.value * 360;
				rotation.eulerAngles = eulerAngles;
				foliage.rotation = rotation;
				foliage.localScale = foliage.localScale * (1 + Random.value);
				foliage.parent = this.transform;
			}
		}
	}

	public virtual void Main()
	{
	}
}
