/*
 * Plays named background clips on this object's AudioSource. Each frame it copies the mute state
 * from the system component and eases the volume toward 0 while fadeOut is set, or toward 0.4
 * otherwise.
 */
using System;

[System.Serializable]
public class music : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip[] AS;
    public string[] ASName;
    public bool fadeOut;
    public object system;
    public music()
    {
    }
    public virtual void Start()
    {
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
    }
    public virtual void playAS(string st)
    {
        // Looking system up here lets playAS work even when it is called before Start has set the
        // field.
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.system, "mute")))
            return;
        // If several names match, the last match wins; if none match, whatever clip is already set
        // plays again.
        for (int i = 0; i < this.AS.Length; i++)
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(st, this.ASName[i]))
                this.audio.clip = this.AS[i];
        this.audio.Play();
    }
    public virtual void Update()
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(this.system, "mute")))
            this.audio.mute = true;
        else
            this.audio.mute = false;
        if (this.fadeOut)
            this.audio.volume = UnityEngine.Mathf.MoveTowards(this.audio.volume, 0, UnityEngine.Time.deltaTime * 0.1f);
        else
            this.audio.volume = UnityEngine.Mathf.MoveTowards(this.audio.volume, 0.4f, UnityEngine.Time.deltaTime * 0.1f);
    }
    public virtual void actuallyPlay()
    {
        this.audio.Play();
    }
    public virtual void Main()
    {
    }
}
