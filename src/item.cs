/*
 * Drives one physics item: it hops at random intervals, slides along X and Z after applyMomentum
 * until a travel budget runs out, grows its model toward a fixed size, and is destroyed with a
 * particle burst when its idle or hard-cap timer runs out. Awake fetches the system component, so
 * load can run right after Instantiate and before Start, and Start's life check relies on that
 * order. save writes the state under a free numbered key prefix, and load reads state back from
 * such a prefix.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class item : MonoBehaviour {
	public string niceName;
	public string gameName;
	public float lifeTime;
	public float life;
	public Texture texture;
	public Array type=new Array();
	public int price;
	public string description;
	public Texture icon;
	public float level;
	public Vector3 momentum;
	public Vector3 mv;
	public Vector3 absoluteV;
	public float absoluteLife=60;
	public ParticleEmitter deathParticle;
	public string[] ingredients;
	public GameObject model;
	public float speed=1;
	public ParticleEmitter freshParticle;
	public bool fresh;
	public dynamic system;
	public void Awake(){
		this.system=GameObject.Find("system").GetComponent("system");
	}
	public void  Start () {
		// Overrides any inspector values: 20s idle life, 120s hard cap that resetLife never
		// extends. An item that load has already given its remaining life keeps it.
		lifeTime=20;
		absoluteLife=120;
		if(life<=0) life=lifeTime;
		rigidbody.drag=5;
		Invoke("jump",2+Random.value);
		transform.parent=GameObject.Find("items").transform;
		gameObject.name=gameName;
		// Halves the model, and Update then grows X and Y back toward 0.6, so a model of scale 1
		// starts at 0.5 and reaches 0.6 after 0.5 s at 0.2 per second.
		model.transform.localScale=model.transform.localScale*0.5f;
		if(this.fresh){
			freshParticle.emit=true;
			freshParticle.maxSize=0.4f;
			freshParticle.minSize=0.4f;
		}else{
			freshParticle.emit=false;
		}
	}
	public void  Update () {
		if(model.transform.localScale.x<0.6f){
			Vector3 scale=model.transform.localScale;
			scale.x=Mathf.MoveTowards(scale.x,0.6f,Time.deltaTime*0.2f);
			scale.y=scale.x;
			model.transform.localScale=scale;
		}
		Vector3 force=rigidbody.constantForce.force;
		// mv is a remaining distance per axis: each frame it drops by that axis's speed times
		// deltaTime, and a push of 5 applies until it falls to 0.01 or below.
		if(mv.x>0.01f){
			force.x=5;
			mv.x=mv.x-Time.deltaTime*Mathf.Abs(rigidbody.velocity.x);
		}else{
			force.x=0;
		}
		if(mv.z>0.01f){
			force.z=5;
			mv.z=mv.z-Time.deltaTime*Mathf.Abs(rigidbody.velocity.z);
		}else{
			force.z=0;
		}
		// absoluteV supplies the sign, so applyMomentum((-3,0,2)) gives a force of -5 on X and +5
		// on Z, each then scaled by speed.
		force.x=force.x*(this.absoluteV.x*this.speed);
		force.z=force.z*(this.absoluteV.z*this.speed);
		rigidbody.constantForce.force=force;
		life-=Time.deltaTime;
		absoluteLife-=Time.deltaTime;
		if(life<=0 || absoluteLife<=0){
				die();
		}
		// Keeps the model 0.3 above the body; only its position follows, not its rotation.
		model.transform.position=new Vector3(transform.position.x,transform.position.y+0.3f,transform.position.z);
	}
	public void  resetLife () {
		life=20;
	}
	public void  die () {
		Instantiate(deathParticle,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
	public void  applyMomentum (Vector3 v) {
		this.speed=1;
		// Splits v into magnitudes, which are copied into mv, and per-axis signs; a zero component
		// counts as positive and Y is ignored.
		momentum=new Vector3(Mathf.Abs(v.x),0,Mathf.Abs(v.z));
		if(v.x<0)this.absoluteV.x=-1;
		else     this.absoluteV.x=1;
		if(v.z<0)this.absoluteV.z=-1;
		else     this.absoluteV.z=1;
		this.mv=this.momentum;
	}
	public void  applyMomentumWithSpeed (Vector3 v,float sp) {
		this.speed=sp;
		momentum=new Vector3(Mathf.Abs(v.x),0,Mathf.Abs(v.z));
		if(v.x<0)this.absoluteV.x=-1;
		else     this.absoluteV.x=1;
		if(v.z<0)this.absoluteV.z=-1;
		else     this.absoluteV.z=1;
		this.mv=this.momentum;
	}
	/// <summary>
	/// Pushes up by 100 and reschedules itself 1 to 2 s later, so hops repeat for as long as the
	/// object exists.
	/// </summary>
	public void  jump () {
		rigidbody.AddForce(Vector3.up*100);
		Invoke("jump",1+Random.value);
	}
	public void save(){
		bool first=false;
		string idName=null;
		int id=0;
		// Probes item0, item1 and so on until a key with no int entry is found, then claims it by
		// storing the id there.
		while(!first){
			if(!this.system.checkSave("item"+id,"int")){
				this.system.saveData("item"+id,id);
				idName="item"+id;
				first=true;
				break;
			}
			id++;
		}
		this.system.saveData(idName+"mv",this.mv);
		Vector3 p=this.transform.position;
		this.system.saveData(idName+"pos",p);
		Vector3 v=this.absoluteV;
		this.system.saveData(idName+"v",v);
		this.system.saveData(idName+"name",this.gameName);
		this.system.saveData(idName+"lifeTime",this.lifeTime);
		this.system.saveData(idName+"life",this.life);
		Debug.Log("saved:"+gameName+"-"+idName);
	}
	public void load(string id){
		this.mv=this.system.loadData(id+"mv","Vector3");
		Vector3 p;
		p=this.system.loadData(id+"pos","Vector3");
		Vector3 v;
		v=this.system.loadData(id+"v","Vector3");
		this.absoluteV=v;
		this.transform.position=p;
		lifeTime=this.system.loadData(id+"lifeTime","float");
		life=this.system.loadData(id+"life","float");
	}
}
