/*
 * Sends play through the scene named system when no object named system exists yet, then returns
 * to the scene it started in.
 */
using UnityEngine;
[System.Serializable]
public class systemRedirect : MonoBehaviour
{
    public string levelName;
    public bool doLoad;
    
    public virtual void Awake (){
    levelName = Application.loadedLevelName;
    }

    public virtual void Start (){
    if (GameObject.Find("system")) {
        doLoad = false;
        Destroy(gameObject, 0.1f);
        } else {
        DontDestroyOnLoad(this);
        doLoad = true;
        Debug.Log("level is: " + levelName);
        if(levelName != "system") Application.LoadLevel("system");
    }
    }

    public virtual void OnLevelWasLoaded (){
    if(doLoad){
    // Cleared so that only the first level load after the redirect schedules a return.
    doLoad = false;
        Invoke("redirect", 0.01f);
    }
    }

    public virtual void redirect (){
    Application.LoadLevel(levelName);
        Destroy(gameObject);
    }
}
