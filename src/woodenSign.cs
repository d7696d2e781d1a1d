/*
 * Makes a sign readable by double click: hovering within radius pixels tints it and shows a hint,
 * a first click focuses it for half a second, and a second click in that time, still over the
 * sign, queues its message lines on the field GUI.
 */
using UnityEngine;
[System.Serializable]
public class woodenSign : MonoBehaviour
{
    public string[] message;
    public GameObject model;
    
    public dynamic fieldGUI;
    
    public int radius = 50;
    
    public bool focused;
    public bool clicked;
    
    public float mag;
    public GUISkin menuSkin;
    public Vector3 op;
    
    public virtual void Start (){
    fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
        menuSkin = fieldGUI.menuSkin;
    }

    public virtual void Update (){
    if(Time.timeScale == 0 || fieldGUI.mouseIsOccupied) return;
        
        Vector3 mPos = Input.mousePosition;
        op = Camera.main.WorldToScreenPoint(transform.position);
        mag = ((Vector2)(op-mPos)).magnitude;
        
        // Any click while focused ends the focus, but only one within radius adds the messages.
        if(focused){
          if(Input.GetButtonDown("Fire1")){
            if(mag < radius){
                foreach (string m in message) fieldGUI.message.Add(m);
              }
              focused = false;
          }
        }else if(mag < radius){
            model.renderer.material.SetColor("_DiffuseColor", new Color(0.9f, 0.6f, 0.6f));
          if(Input.GetButtonDown("Fire1")){
                 focused = true;
            model.renderer.material.SetColor("_DiffuseColor", new Color(1f, 0.2f, 0.2f));
            Invoke("unfocus", 0.5f);
              }
          } else {
              model.renderer.material.SetColor("_DiffuseColor", new Color(0.8f, 0.8f, 0.8f));
          }
    }
    
    public virtual void OnGUI (){
    GUI.skin = menuSkin;
    // The label sits below the sign; screen y is flipped because GUI coordinates start at the top.
    if(mag < radius) GUI.Box(new Rect (op.x-55, Screen.height - op.y+10, 110, 30), "Double Click");
  }
    
    public virtual void unfocus (){
    focused = false;
  }
}
