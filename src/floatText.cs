/*
 * A text label that rises at 0.5 units per second and destroys itself one second after Start;
 * setText writes the same string to the field and to both meshes.
 */
using System;
using UnityEngine;

[Serializable]
public class floatText : MonoBehaviour
{
	public string text;

	public TextMesh tm;

	public TextMesh tms;

	public bool off;

	public floatText()
	{
	}

	public virtual void Start()
	{
		Destroy(gameObject, 1);
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.y = transform.position.y + Time.deltaTime * 0.5f;
		transform.position = position;
	}

	public virtual void setText(string s)
	{
		text = s;
		tm.text = s;
		tms.text = s;
	}

	public virtual void Main()
	{
	}
}
