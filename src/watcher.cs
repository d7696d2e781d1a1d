/*
 * Sits on a machine a switch pad linked; on activate or deactivate it makes that pad recheck its
 * links, or destroys itself once the pad is gone.
 */
using System;
using UnityEngine;

[Serializable]
public class watcher : MonoBehaviour
{
    public GameObject switchPad;
    public virtual void deactivate()
    {
        if ((bool)(UnityEngine.Object)switchPad)
            switchPad.SendMessage("checkConnection");
        else
            UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void activate()
    {
        if ((bool)(UnityEngine.Object)switchPad)
            switchPad.SendMessage("checkConnection");
        else
            UnityEngine.Object.Destroy(this.gameObject);
    }
}
