/*
 * Pushes every item that touches the pad forward, with no limit, while working, and plays a
 * throttled sound. Besides trigger contact, it rescans a radius of 0.7 every three seconds and
 * skips the last four objects it pushed. Each push also schedules a tutorial step that unlocks the
 * storage button in three stages.
 */
using UnityEngine;
using UnityScript.Lang;

public class fastPad : MonoBehaviour {
	
	
	public float pushForce;
	public bool working;
	public bool initiate;
	public GameObject model;
	public Array recognized=new Array();
	public bool lockNnyu;
	public object system;
	public object fieldGUI;
	
	public GameObject arrow;
	 
	
	public virtual void Awake () {
		system=GameObject.Find("system").GetComponent("system");
		fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
	}
	
	public virtual void Start () {
		GameObject arrowInstance=(GameObject)Instantiate(arrow,transform.position,transform.rotation);
		((dynamic)arrowInstance.GetComponent("arrow")).blocking=true;
		((dynamic)arrowInstance.GetComponent("arrow")).maxLength=(int)pushForce;
		arrowInstance.transform.parent=transform;
	}
	
	

	
	public virtual void  OnTriggerEnter ( Collider other ){
		if(working){
			GameObject go=null;
			if(other.gameObject.layer == LayerMask.NameToLayer("items")){
				gameObject.SendMessage("charge");
				go=other.gameObject;
				recognized.Add(go);
				// Keeps only the four latest pushed objects. checkAround consults this list, but
				// trigger contact does not.
				if(recognized.length>4)recognized.RemoveAt(0);
				go.transform.position=transform.position+Vector3.up*0.3f;
				go.rigidbody.velocity=Vector3.zero;
				Vector3 dir=transform.TransformDirection(Vector3.forward);
				((dynamic)go.GetComponent("item")).applyMomentumWithSpeed(dir*pushForce,4);
				go.SendMessage("resetLife");
				model.animation.Play("push");
				CancelInvoke("checkAnimation");
				Invoke("checkAnimation",1.3f);
				sayNnyu();
				// Cancelling and re-invoking means flag runs only after pushes pause for 0.5 s, so
				// a burst of pushes counts as one step.
				if(!System.Convert.ToBoolean(((dynamic)fieldGUI).showStorageButton)){CancelInvoke("flag");Invoke("flag",0.5f);}
			}
		}
	}
	
	/// <summary>
	/// lockNnyu limits the sound to once every 0.4 s, however many items arrive.
	/// </summary>
	public virtual void  sayNnyu (){
		if(!lockNnyu){
			((dynamic)system).playSE("nnyu",transform.position);
			lockNnyu=true;
			Invoke("unlockNnyu",0.4f);
		}
	}
	
	public virtual void  unlockNnyu (){
		lockNnyu=false;
	}
	
	public virtual void  flag (){
		dynamic sys=system;
		dynamic gui=fieldGUI;
		// Each call adds at most one flag. The first call sets C01 and the second sets C02. The
		// third grants the reward, shows the storage button and sets showStorage, after which the
		// whole check is skipped. The check is also skipped while timeScale is not 1.
		if(!System.Convert.ToBoolean(sys.checkFlag("showStorage")) && Time.timeScale==1){
			if(
				!System.Convert.ToBoolean(sys.checkFlag("showStorageC01"))
			)sys.flag.Add("showStorageC01");
			else if(!System.Convert.ToBoolean(sys.checkFlag("showStorageC02")))sys.flag.Add("showStorageC02");
			else if(!System.Convert.ToBoolean(sys.checkFlag("showStorageC04"))){
				gui.StartCoroutine(gui.reward());
				sys.flag.Add("showStorageC04");
				gui.showStorageButton=true;
				gui.message.Add("Hmm...Rain water might be useful if I carry them to somewhere.",
					"But I probably need more Push Pads.",
					new Array(new object[]{gui.messageTexture[3],"Click 'Storage' button to open my storage."}),
					new Array(new object[]{gui.messageTexture[4],"Click 'Push Pad' to take more Push Pads out."}));
				gui.realtimeMessage="Click 'Storage' button at the right bottom corner"+
					"\nthen click 'Push Pad' button at the top";
				sys.flag.Add("showStorage");
			}
		}
	}
	
	
	public virtual void  checkAnimation (){
		if(working)
			model.animation.Play("active");
		else
			model.animation.Play("idle");
	}
	
	public virtual void  activate (){
		// A fresh list lets items pushed during an earlier activation be picked up again by the
		// rescan.
		recognized=new Array();
		working=true;
		checkAround();
	}
	
	public virtual void  deactivate (){
		working=false;
		model.animation.Play("idle");
	}
	
	public virtual void  checkAround (){
		CancelInvoke("checkAround");
		Collider[] e=Physics.OverlapSphere(transform.position,0.7f);
		foreach(Collider se in e){
			bool add=true;
			foreach(object r in recognized)if(object.Equals(r,se.gameObject))add=false;
			if(add)OnTriggerEnter(se);
		}
		Invoke("checkAround",3);
	}
	
	public virtual void Main () {
		
	}
}
