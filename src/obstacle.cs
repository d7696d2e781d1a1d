/*
 * When it starts, registers its own object as a place with the fieldGUI component on the object
 * named GUI; it holds no state and does nothing more.
 */
using System;

[System.Serializable]
public class obstacle : UnityEngine.MonoBehaviour
{
    public obstacle()
    {
    }
    public virtual void Start()
    {
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI"), "registerPlace", new object[]{
                        this.gameObject
                    }, typeof(UnityEngine.MonoBehaviour));
    }
    public virtual void Main()
    {
    }
}
