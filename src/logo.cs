/*
 * Shows a centred 400 by 195 splash texture, then after at least three seconds loads the system
 * level once it is streamed.
 */
using UnityEngine;

[System.Serializable]
public class logo : MonoBehaviour {
	public Texture bg;
	public bool ready;
	public void  Start () {
		Invoke("goToOP",3);
	}
	public void  OnGUI () {
		GUI.DrawTexture(new Rect(Screen.width*0.5f-200,Screen.height*0.5f-100,400,195),bg);
	}
	public void  Update () {
		if(this.ready && Application.CanStreamedLevelBeLoaded("system")){
			Application.LoadLevel("system");
		}
	}
	public void goToOP(){
		this.ready=true;
	}
}
