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
		// Old foliage children are destroyed first so that repeated setup does not pile up.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((Component) this).transform);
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
		// Each foliage prefab gets its own field, 12 units wide along x. Field i spans x from
		// i*12-6 to i*12+6, so field 1 covers 6 to 18.
		for (int i = 0; i < foliageObject.Length; i++)
		{
			for (int j = 0; j < maxPerField; j++)
			{
				Transform transform = ((GameObject) Instantiate(foliageObject[i], Vector3.zero, Quaternion.identity)).transform;
				// The integer Random.Range excludes its upper bound, so z falls in -6..5 and x in
				// i*12-6..i*12+5.
				int num = Random.Range(-6, 6);
				Vector3 position = transform.position;
				position.z = num;
				transform.position = position;
				int num2 = Random.Range(i * 12 - 6, i * 12 + 6);
				position = transform.position;
				position.x = num2;
				transform.position = position;
				float num3 = Random.value * 360;
				Quaternion rotation = transform.rotation;
				Vector3 eulerAngles = rotation.eulerAngles;
				eulerAngles.y = num3;
				rotation.eulerAngles = eulerAngles;
				transform.rotation = rotation;
				// Scale ends up between 1x and 2x the prefab scale.
				transform.localScale = transform.localScale * (1 + Random.value);
				transform.parent = ((Component) this).transform;
			}
		}
	}

	public virtual void Main()
	{
	}
}
