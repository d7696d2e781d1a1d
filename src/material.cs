/*
 * Moves and expires a physics object the same way as item, with a higher 0.2 stopping threshold
 * for the slide and with no hopping, growth or saving.
 */
using UnityEngine;

[System.Serializable]
public class material : MonoBehaviour {
	public string niceName;
	public string gameName;
	public float lifeTime;
	public float life;
	public float absoluteLife=60;
	public ParticleEmitter deathParticle;
	public Texture icon;
	public int price=5;
	public string[] type;
	public string description;
	public Vector3 momentum;
	public Vector3 mv;
	public Vector3 absoluteV;
	public GameObject model;
	public void  Start () {
		lifeTime=20;
		absoluteLife=120;
		life=lifeTime;
		rigidbody.drag=5;
		// Scales the model by 1.5 once; nothing in Update resizes it afterwards.
		model.transform.localScale=model.transform.localScale*1.5f;
	}
	public void  Update () {
		Vector3 force=rigidbody.constantForce.force;
		// With the 0.2 threshold, a momentum of 3 on X keeps pushing until roughly 2.8 units have
		// been travelled along X.
		if(mv.x>0.2f){
			force.x=5;
			mv.x=mv.x-Time.deltaTime*Mathf.Abs(rigidbody.velocity.x);
		}else{
			force.x=0;
		}
		if(mv.z>0.2f){
			force.z=5;
			mv.z=mv.z-Time.deltaTime*Mathf.Abs(rigidbody.velocity.z);
		}else{
			force.z=0;
		}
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
	/// <summary>
	/// Restores the 20 s idle timer; absoluteLife still ends the object 120 s after Start.
	/// </summary>
	public void  resetLife () {
		life=20;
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
}
