/*
 * Pushes items that land on the pad forward, but only a set number of times per activation. A
 * slider window, added as a button on the machine component, picks a count from 0 to 10. Each push
 * lowers currentCount and updates both text labels. At zero the pad broadcasts deactivate, which
 * turns it off and refills the counter. save and load keep the count, the progress and the on/off
 * state under keys built from the pad's position.
 */
using UnityEngine;
using UnityScript.Lang;

public class countPad : MonoBehaviour {
	public float pushForce;
	public bool working;
	public bool initiate;
	public GameObject model;
	public int count;
	public int currentCount;
	public TextMesh textm;
	public TextMesh textmd;
	public int scrollAdd;
	public object system;
	public object fieldGUI;
	public  object recipeData;
	
	public GameObject arrow;
	public Vector2 windowVector=Vector2.zero;
	public Rect windowRect;
	
	public float countPadCount;


	public virtual void  Awake (){
		// If no object named system exists, the pad is destroyed and the other lookups are not
		// made.
		if(GameObject.Find("system")){system=GameObject.Find("system").GetComponent("system");fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");recipeData=GameObject.Find("recipeData").GetComponent("recipeData");}
		else Destroy(gameObject);
	}
	
	public virtual void  Start (){
		windowRect=new Rect(0,0,160,200);
		((dynamic)GetComponent("machine")).buttons.Add(new Array(new object[]{"window","Set Count",new System.Action<Rect>(window)}));
		GameObject arrowInstance=(GameObject)Instantiate(arrow,transform.position,transform.rotation);
		((dynamic)arrowInstance.GetComponent("arrow")).blocking=true;
		((dynamic)arrowInstance.GetComponent("arrow")).maxLength=(int)pushForce;
		arrowInstance.transform.parent=transform;
	}
	
	
	public virtual void  openWindow (){
		windowVector=Vector2.zero;
		((dynamic)fieldGUI).realtimeMessage="Move the slider to select how many items this pad pushes, before turning off.";
		GUI.FocusWindow(3);
	}	
	public virtual void  closeWindow (){
		((dynamic)fieldGUI).realtimeMessage=null;
		setCount(Mathf.RoundToInt(countPadCount));
	}
	
	public virtual void window (Rect rec ){
		windowRect=rec;
		GUI.Window(3,windowRect,doWindow,"How many pushes?");
	}
	
	public virtual void  doWindow ( int id ){
		GUI.BeginGroup(new Rect(10,30,windowRect.width-20,windowRect.height-50));
		GUI.Box(new Rect(0,((windowRect.height-50)*0.5f)-17,60,35),countPadCount+"",GUI.skin.FindStyle("storageBox"));
		int m=10;
		// The top value is 10 and the bottom is 0, so dragging up raises the count. The previous
		// value is rounded before it is passed in.
		countPadCount=GUI.VerticalSlider(new Rect(90,0,25,windowRect.height-50),Mathf.RoundToInt(countPadCount),m,0);
		
		GUI.EndGroup();
		
		if(GUI.Button(new Rect(10,windowRect.height-40,60,30),"Apply")){closeWindow();((dynamic)fieldGUI).showWindow=false;}
		
		countPadCount=Mathf.Clamp(countPadCount,0,10);
	}
	
	
	public virtual void  OnTriggerEnter ( Collider other ){
		if(working){
			GameObject go=gameObject;
			if(other.gameObject.layer == LayerMask.NameToLayer("items")&&currentCount>0){
				gameObject.SendMessage("charge");
				go=other.gameObject;
				// The item is snapped onto the pad and stopped, so each push starts from the same
				// point with no leftover speed.
				go.transform.position=transform.position+Vector3.up*0.3f;
				go.rigidbody.velocity=Vector3.zero;
				Vector3 dir=transform.TransformDirection(Vector3.forward);
				go.SendMessage("applyMomentum",dir*pushForce);
				go.SendMessage("resetLife");
				model.animation.Play("push");
				CancelInvoke("checkAnimation");
				// Restarting the timer lets the push animation run until 1.3 s after the latest
				// push, then switches back to active or idle.
				Invoke("checkAnimation",1.3f);
				currentCount--;
				textm.text=currentCount+"/"+count;
				textmd.text=currentCount+"/"+count;
				// deactivate calls setCount(count). With a count of 3, the label reads 0/3 after
				// the third push, then returns to 3/3 with the pad off.
				if(currentCount<=0)gameObject.BroadcastMessage("deactivate");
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
		working=true;
		// The counter is refilled before the overlap check, so items already within 0.3 of the pad
		// are pushed at once.
		setCount(count);
		Collider[] c=Physics.OverlapSphere(transform.position,0.3f);
		foreach(Collider ua in c)OnTriggerEnter(ua);
		model.animation.Play("active");
	}
	
	public virtual void  deactivate (){
		working=false;
		model.animation.Play("idle");
		setCount(count);
	}
	
	public virtual void  setCount ( int c ){
		count=Mathf.Clamp(c,0,10);
		currentCount=count;
		textm.text=currentCount+"/"+count;
		textmd.text=currentCount+"/"+count;
	}
	
	public virtual void  save (){
		// Key is the three coordinates joined with "_", so each place has its own save keys.
		string id=(this.transform.position.x+"_"+this.transform.position.y+"_"+this.transform.position.z)+"countPad";
		((dynamic)system).saveData(id+"count",count);((dynamic)system).saveData(id+"currentCount",currentCount);
		((dynamic)system).saveData(id+"working",working);
	}
	
	public virtual void  load (){
		string id=(this.transform.position.x+"_"+this.transform.position.y+"_"+this.transform.position.z)+"countPad";
		working=System.Convert.ToBoolean(((dynamic)system).loadData(id+"working","boolean"));
		// setCount also resets currentCount, so it must run before the saved currentCount is read
		// back. Swapping the two lines would lose the saved progress.
		setCount(System.Convert.ToInt32(((dynamic)system).loadData(id+"count","int")));
		currentCount=System.Convert.ToInt32(((dynamic)system).loadData(id+"currentCount","int"));
		textm.text=currentCount+"/"+count;
		textmd.text=currentCount+"/"+count;
	}
	
	public virtual void Main () {
		
	}
}
