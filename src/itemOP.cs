/*
 * Behaves like item, with the same hopping, momentum slide, model growth and timed death, but has
 * no save, load, resetLife or speed factor.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class itemOP : MonoBehaviour {
	public string niceName;
	public string gameName;
	public float lifeTime;
	public float life;
	public Texture texture;
	public Array type=new Array();
	public int price;
	public string description;
	public Texture icon;
	public Vector3 momentum;
	public Vector3 mv;
	public Vector3 absoluteV;
	public float absoluteLife=60;
	public ParticleEmitter deathParticle;
	public GameObject model;
	public void  Start () {
		lifeTime=20;
		absoluteLife=120;
		// Life always restarts at 20 here, while the 120 s hard cap also counts down.
		life=lifeTime;
		rigidbody.drag=5;
		// The net scale is 1.5 × 0.5 = 0.75 of the prefab, so Update's growth toward 0.6 happens
		// only for models whose original X scale is below 0.8.
		model.transform.localScale=model.transform.localScale*1.5f;
		Invoke("jump",2+Random.value);
		gameObject.name=gameName;
		model.transform.localScale=model.transform.localScale*0.5f;
	}
	public void  Update () {
		if(model.transform.localScale.x<0.6f){
			Vector3 scale=model.transform.localScale;
			scale.x=Mathf.MoveTowards(scale.x,0.6f,Time.deltaTime*0.2f);
			scale.y=scale.x;
			model.transform.localScale=scale;
		}
		Vector3 force=rigidbody.constantForce.force;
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
		// The force is 5 times the sign in absoluteV, applied while mv on that axis is above 0.01;
		// mv shrinks by the distance travelled.
		force.x=force.x*this.absoluteV.x;
		force.z=force.z*this.absoluteV.z;
		rigidbody.constantForce.force=force;
		life-=Time.deltaTime;
		absoluteLife-=Time.deltaTime;
		if(life<=0 || absoluteLife<=0){
				die();
		}
		model.transform.position=new Vector3(transform.position.x,transform.position.y+0.3f,transform.position.z);
	}
	public void  die () {
		Instantiate(deathParticle,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
	public void  applyMomentum (Vector3 v) {
		momentum=new Vector3(Mathf.Abs(v.x),0,Mathf.Abs(v.z));
		if(v.x<0)this.absoluteV.x=-1;
		else     this.absoluteV.x=1;
		if(v.z<0)this.absoluteV.z=-1;
		else     this.absoluteV.z=1;
		this.mv=this.momentum;
	}
	public void  jump () {
		rigidbody.AddForce(Vector3.up*100);
		Invoke("jump",1+Random.value);
	}
}
