/*
 * Runs one lightning strike: Start shows the leader particles and schedules fall after four
 * seconds, and fall plays a sound, shows flash and model, switches off nearby machines, spawns
 * items and removes the object a second later.
 */
using UnityEngine;
[System.Serializable]
public class thunder : MonoBehaviour
{
    public ParticleEmitter leader;
    public ParticleEmitter death;
    public GameObject model;
    
    public Light flash;
    public dynamic system;
    
    public virtual void Start (){
    leader.emit = true;
    death.emit = false;
    
    flash.enabled = false;
    model.renderer.enabled = false;
    
        Invoke("fall", 4);
        system = GameObject.Find("system").GetComponent("system");
    }
    
    public virtual void fall (){
    system.playSE("lightning", transform.position);
    
        death.emit = true;
    
        model.renderer.enabled = true;
        flash.enabled = true;
        Destroy(gameObject, 1);
        
        // Each machine within one unit, except one whose gameName is thunderPad, gets deactivate
        // broadcast to it and its children.
        foreach(Collider c in Physics.OverlapSphere(transform.position, 1)) if(c.gameObject.GetComponent("machine") != null && (bool)(((dynamic)c.gameObject.GetComponent("machine")).gameName != "thunderPad")){
        c.gameObject.BroadcastMessage("deactivate");
        
        // The firstThunder flag makes the two explanatory messages appear only the first time a
        // strike hits a machine.
        if(!system.checkFlag("firstThunder")){
         system.flag.Add("firstThunder");
         
          dynamic gui = GameObject.Find("GUI").GetComponent("fieldGUI");
             gui.StartCoroutine(gui.wasteTime(1));
          gui.message.Add(new UnityScript.Lang.Array(new object[] { gui.messageTexture[22], "Wow, the lightning struck the machine!" }), new UnityScript.Lang.Array(new object[] { gui.messageTexture[22], "It seems the machine turned OFF...because of the strike." }));
       }
     }
        
        // Seven lightning items are stacked one unit apart, from two to eight units above the
        // strike, and marked fresh.
        for(int i = 0; i < 7; i++){
        GameObject item = (GameObject)Instantiate((Object)system.getItem("lightning"), transform.position + Vector3.up * (i+2), Quaternion.identity);
          item.transform.parent = GameObject.Find("items").transform;
          ((dynamic)item.GetComponent("item")).fresh = true;
      }
    }
}
