/*
 * Lets the player place pads on a field: a button turns on placement mode, Update keeps a preview
 * pad under the mouse on the field collider, and a click activates it and ends the mode, while
 * OnGUI shows money.
 */
using UnityEngine;
[System.Serializable]
public class testSystem : MonoBehaviour
{
    public Collider fieldCollider;
    public bool placingPad;
    public GameObject pad;
    public GameObject tempPad;
    public int money;

    public virtual void Awake (){
    
    }

    public virtual void Update (){
    if(placingPad){
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
        // Only the field collider is tested, up to 500 units away, so the preview pad moves only
        // while the mouse is over the field.
        if(fieldCollider.Raycast(ray, out hit, 500f)){
            if(!tempPad) tempPad = (GameObject)Instantiate(pad, hit.point, Quaternion.identity);
            tempPad.transform.position = hit.point + Vector3.up * 0.1f;
            if(Input.GetAxis("Mouse ScrollWheel") != 0) tempPad.transform.Rotate(Vector3.up * 40 * Input.GetAxis("Mouse ScrollWheel"));
            if(Input.GetButton("Fire1")){
              tempPad.SendMessage("activate");
                 tempPad = null;
              placingPad = false;
              }
        }
    }
    }

    public virtual void OnGUI (){
    if(placingPad){
          GUI.Box (new Rect((Screen.width/2f) - 200, 300, 400, 50), "Click to place. Scroll to rotate");
      } else {
        if (GUI.Button (new Rect(0, 0, 200,50), "place Pad")) {
              placingPad = true;
          }
      }
      GUI.Box (new Rect( Screen.width - 200, Screen.height - 50, 200, 50), "MONEY: "+money);
    }
}
