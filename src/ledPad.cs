/*
 * Lights the pad's second material in one of eight selectable colours, and toggles it each time an
 * item enters the trigger. A colour window added to the machine shows two rows of four swatches
 * drawn by jumpButton. save and load keep the colour index and the on/off state under keys built
 * from the rounded position.
 */
using UnityEngine;
using UnityScript.Lang;

public class ledPad : MonoBehaviour {
	public bool working;
	public bool initiate;
	public GameObject model;
	public bool on;
	public Material[] lightMat;
	public Color[] colors;
	public Color currentColor;
	public int selectedColor;
	public Texture whiteTex;
	
	public object system;
	public object fieldGUI;
	
	public Vector2 windowVector=Vector2.zero;
	public Rect windowRect;
	
	public bool buttonIsPushed;
	
	public virtual void  Awake (){
		if(GameObject.Find("system")){
			system=GameObject.Find("system").GetComponent("system");fieldGUI=GameObject.Find("GUI").GetComponent("fieldGUI");
		}
	}
	
	public virtual void  Start (){
		windowRect=new Rect(0,0,160,200);
		((dynamic)GetComponent("machine")).buttons.Add(new Array(new object[]{"window","Set Colour",new System.Action<Rect>(window)}));
	}
	
	
	public virtual void  openWindow (){
		windowVector=Vector2.zero;
		GUI.FocusWindow(3);
	}
	
	public virtual void  closeWindow (){
		currentColor=colors[selectedColor];
		changeTex();
	}
	
	public virtual void window (Rect rec ){
		windowRect=rec;
		GUI.Window(3,windowRect,doWindow,"Which colour?");
	}
	
	public virtual void  doWindow ( int id ){
		// Indices 0 to 3 fill the top row and 4 to 7 fill the bottom row, so colors needs at least
		// eight entries.
		for( int num=0  ; num < 4 ; num++)if(jumpButton(new Rect(10+(num*30),40,25,25),whiteTex,num)){
			selectedColor=num;currentColor=colors[selectedColor];changeTex();}
		
		for( int num=0  ; num < 4 ; num++)if(jumpButton(new Rect(10+(num*30),80,25,25),whiteTex,num+4)){
			selectedColor=num+4;currentColor=colors[selectedColor];changeTex();}
	}
	
	public virtual bool jumpButton (Rect rec,Texture tex,int sel){
		GUI.color=colors[ sel];
		
		// A hovered swatch is drawn 4 px above its pressed position. buttonIsPushed lets a click
		// count only once until unlockButton clears it 0.01 s later.
		if(rec.Contains(Event.current.mousePosition)){
			if(Input.GetButtonDown("Fire1")){if(!buttonIsPushed){buttonIsPushed=true;Invoke("unlockButton",0.01f);return true;}
				GUI.DrawTexture(new Rect(rec.x-4,rec.y-2,rec.width+8,rec.height+8),tex);
			}else GUI.DrawTexture(new Rect(rec.x-4,rec.y-6,rec.width+8,rec.height+8),tex);
		}else GUI.DrawTexture(rec,tex);
		GUI.color=Color.white;return false;}
	
	public virtual void  unlockButton (){
		buttonIsPushed=false;}
	
	
	public virtual void  OnTriggerEnter ( Collider other ){
		if(other.gameObject.layer == LayerMask.NameToLayer("items")){
			// Every item entry flips the state, so two items in a row turn the pad on and then off
			// again.
			on=!on;
			if(on)activate();
			else deactivate();
		}
	}
	
	public virtual void  changeTex (){
		int num=0;
		foreach(Material m in model.renderer.materials){
			// Only the material at index 1 is recoloured; the other materials keep their colours.
			if(num==1)m.color=currentColor;
			num++;
		}
	}
	
	public virtual void  activate (){
		working=true;
		currentColor=colors[selectedColor];
		on=true;
		changeTex();
	}
	
	public virtual void  deactivate (){
		working=false;
		on=false;
		// The multiplication also scales alpha, giving (0.2, 0.2, 0.2, 0.2) as the dim off colour.
		currentColor=Color.white*0.2f;
		changeTex();
	}
	
	public virtual void  save (){
		// Key uses rounded coordinates joined with "_", e.g. (1.2, 0, -3.6) gives "1_0_-4".
		string id=""+Mathf.Round(transform.position.x)+"_"+Mathf.Round(transform.position.y)+"_"+Mathf.Round(transform.position.z);
		((dynamic)system).saveData(id+"selectedColor",selectedColor);
		((dynamic)system).saveData(id+"working",working);
	}
	
	public virtual void load (){
		string id=""+Mathf.Round(transform.position.x)+"_"+Mathf.Round(transform.position.y)+"_"+Mathf.Round(transform.position.z);
		working=System.Convert.ToBoolean(((dynamic)system).loadData(id+"working","boolean"));
		on=working;
		selectedColor=System.Convert.ToInt32(((dynamic)system).loadData(id+"selectedColor","int"));
		currentColor=colors[selectedColor];
		// selectedColor is still restored while the pad is off, so the next activate shows the
		// saved colour.
		if(!working)currentColor=Color.white*0.2f;
		changeTex();
	}
	
	public virtual void Main () {
		
	}
}
