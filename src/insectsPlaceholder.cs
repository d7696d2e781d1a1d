/*
 * Removes this placeholder object when a day begins.
 */
using UnityEngine;

[System.Serializable]
public class insectsPlaceholder : MonoBehaviour{
	
	public virtual void beginDay (){
		Destroy(gameObject);
	}
}
