/*
 * Passes every trigger entry on this collider to OnTriggerEnter on the parent object.
 */
using UnityEngine;
[System.Serializable]
public class triggerExntension : MonoBehaviour
{
    public GameObject parent;
    
    public virtual void OnTriggerEnter (Collider other){
    parent.SendMessage("OnTriggerEnter", other);
    }
}
