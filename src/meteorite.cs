/*
 * Animates a meteorite that falls at 5 units per second, destroying what its trigger touches, then
 * becomes solid on landing. On landing it registers its child machine objects as occupied field
 * places, spawns seven metal items and adds camera shake. removeMeteo later unregisters those
 * places and destroys it.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class meteorite : MonoBehaviour {
	public GameObject explosion;
	public ParticleEmitter smoke;
	public dynamic fieldGUI;
	public Array places=new Array();
	public bool falling;
	public GameObject model;
	public dynamic system;
	public GameObject shadow;
	public void Start () {
		this.system=GameObject.Find("system").GetComponent("system");
		this.fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
		this.falling=true;
		this.places.Clear();
		this.shadow.renderer.enabled=false;
		this.model.transform.rotation=Random.rotation;
		// Only direct children with a machine component are collected; landed and removeMeteo both
		// work from this list.
		foreach(Transform i in this.transform){
			if(i.GetComponent("machine")){
				places.Add(i.gameObject);
			}
		}
	}
	public void OnTriggerEnter(Collider other){
		if(falling){
			kill(other.gameObject);
		}
	}
	public void kill(GameObject target){
		// Items simply die; machines named obstacle are left alone, and others get an explosion,
		// lose their field place and are sent die along with their children.
		if(target.GetComponent("item")){
			((item)target.GetComponent("item")).die();
		}else if(target.GetComponent("machine")){
			if(((machine)target.GetComponent("machine")).gameName!="obstacle"){
				Instantiate(explosion,target.transform.position,Quaternion.identity);
			    this.fieldGUI.removePlace(target);
				target.BroadcastMessage("die");
			}
		}
	}
	public void Update () {
		if(!falling){
			return;
		}
		Vector3 p=this.transform.position;
		if(p.y>0){
			transform.Translate(Vector3.up*(-5)*Time.deltaTime);
			model.transform.Rotate(new Vector3(1,2,3)*Time.deltaTime*20);
		}else{
			landed();
		}
	}
	public void landed () {
		Vector3 pos=this.transform.position;
		pos.y=0;
		this.transform.position=pos;
		Instantiate(explosion,transform.position,Quaternion.identity);
		// Clearing isTrigger and setting falling to false stop OnTriggerEnter from killing
		// anything after landing.
		collider.isTrigger=false;
		falling=false;
		this.fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
		foreach(GameObject i in this.places){
			Vector3 p=i.transform.position;
			// A place is registered only if checkPlace accepts its X and Z rounded to whole
			// numbers, with 0 as the third argument.
			if(this.fieldGUI.checkPlace(Mathf.RoundToInt(p.x),Mathf.RoundToInt(p.z),0)){
				this.fieldGUI.registerPlace(i);
			}
		}
		//create effect
		this.system.playSE("explosion",this.transform.position);
		this.shadow.renderer.enabled=true;
		this.shadow.transform.position=this.transform.position+Vector3.up*0.15f;
		Quaternion rot=this.shadow.transform.rotation;
		rot.eulerAngles=new Vector3(90,0,0);
		this.shadow.transform.rotation=rot;
		((cameraController)Camera.main.GetComponent("cameraController")).shaking+=1;
		for(int a=0;a<7;a++){
			// Seven metal items spawn 5 units up, offset 0.01 apart vertically, and are marked
			// fresh so their Start turns on the fresh particles.
			GameObject newM=(GameObject)Instantiate((Object)this.system.getItem("metal"),this.transform.position+Vector3.up*(a*0.01f+5),Quaternion.identity);
			newM.transform.parent=GameObject.Find("items").transform;
			((item)newM.GetComponent("item")).fresh=true;
		}
		// The explanatory message appears only the first time, 2 s after landing; firstTimeLanding
		// then sets the flag.
		if(!this.system.checkFlag("meteoriteLanded")){
			Invoke("firstTimeLanding",2);
		}
		this.fieldGUI.addStuck("A meteorite has landed!");
	}
	public void firstTimeLanding () {
		this.fieldGUI.message.Add("A meteorite has landed!","It takes up some space in the farm...\nBut I can't remove it by myself.","Maybe I should look for something in the store.");
		this.system.flag.Add("meteoriteLanded");
	}
	public void removeMeteo(){
		foreach(GameObject i in places){
			this.fieldGUI.removePlace(i);
		}
		//explosion
		Instantiate(explosion,this.transform.position,Quaternion.identity);
		Destroy(this.gameObject);
	}
}
