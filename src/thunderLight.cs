/*
 * Flickers a light at random intensities for a random 0.2 to 1 second, then after a further random
 * delay plays a sound and destroys itself.
 */
using UnityEngine;
[System.Serializable]
public class thunderLight : MonoBehaviour
{
    public float life;
    
    public virtual void Start (){
    life = Random.Range(0.2f, 1f);
    }

    public virtual void Update (){
    // Pausing freezes both the flicker and the countdown.
    if(Time.timeScale == 0) return;
        if(life > 0){
            light.intensity = Random.Range(-2f, 1.5f);
            life -= Time.deltaTime;
        }else{
            // Once life runs out, one die call is queued.
            if(!IsInvoking("die")) Invoke("die", Random.Range(0.2f, 2f));
        }
    }
    
    public virtual void die (){
        ((dynamic)GameObject.Find("system").GetComponent("system")).playSE("thunderLight", Vector3.zero);
        Destroy(gameObject);
    }
}
