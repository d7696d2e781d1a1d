/*
 * Rewards 100 money for each object on the balls or product layer that enters this trigger,
 * destroying it and spawning a particle effect where it was; without a system object the gate
 * removes itself.
 */
using UnityEngine;
[System.Serializable]
public class testGate : MonoBehaviour
{
    public ParticleEmitter particle;
    public dynamic system;
    public dynamic recipeData;
    
    public virtual void Awake (){
    if (GameObject.Find("system")) {
        system = GameObject.Find("system").GetComponent("system");
        recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
    } else Destroy(gameObject);
    }

    public virtual void OnTriggerEnter (Collider other){
    if(other.gameObject.layer == LayerMask.NameToLayer("balls") || other.gameObject.layer == LayerMask.NameToLayer("product")){
            Instantiate (particle, other.gameObject.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            system.money += 100;   
        }
    }
}
