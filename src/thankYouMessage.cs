/*
 * Shows closing text lines: while the mouse is within radius pixels of the object's screen
 * position the model is tinted, and a click queues every line on the field GUI's message list.
 */
using UnityEngine;
[System.Serializable]
public class thankYouMessage : MonoBehaviour
{
    public string[] message;
    public GameObject model;
    public dynamic fieldGUI;
    
    public int radius = 50;
    
    public virtual void Start (){
    fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
    message = new string[3];
    message[0] = "Thank you for playing Muddle Farm!";
    message[1] = ("We are students in Northfield College of Design.");
    message[2] = ("Alex Rowan: Artist\nSam Carter: Artist\nJordan Blake: Programmer\nCasey Moore: Artist/Programmer");
    }

    public virtual void Update (){
    // Hover and click are ignored while the game is paused or the field GUI reports the mouse as
    // occupied.
    if(Time.timeScale == 0 || fieldGUI.mouseIsOccupied) return;
        
        Vector3 mPos = Input.mousePosition;
        Vector3 oPos = Camera.main.WorldToScreenPoint(transform.position);
        float distance = ((Vector2)(oPos-mPos)).magnitude;
        // Casting to Vector2 drops the depth component, so only the on-screen distance counts.
        if(((Vector2)(oPos-mPos)).magnitude < radius){
            model.renderer.material.SetColor("_DiffuseColor", new Color(0.9f, 0.6f, 0.6f));
        if(Input.GetButtonDown("Fire1")){
                  foreach(string mes in message) fieldGUI.message.Add(mes);
              }
          } else {
              model.renderer.material.SetColor("_DiffuseColor", new Color(0.8f, 0.8f, 0.8f));
          }
    }
}
