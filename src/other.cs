/*
 * Holds shop data for an item and parents it under the 'others' object on start.
 */
using System;
using UnityEngine;

public class other : MonoBehaviour {
 	
	public String niceName;
	public String gameName;
	public int price;
	public Texture icon;
	public String description;

	public void Start () { transform.parent = GameObject.Find("others").transform; }
}
