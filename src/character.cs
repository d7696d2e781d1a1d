/*
 * Shows a character whose animation and face follow the house level read from a system component,
 * with a speech box above its head. selectAnimation picks an emotion and a random index, and
 * doAnimation plays a clip, swaps the face texture and schedules selectAnimation again after a
 * clip-dependent delay, so the pair loops through Invoke. Messages are built in Start by
 * getAllMsg; changeMsg picks one every 10 seconds and builds a short preview. OnGUI draws the full
 * message when the magnify component reports ax, otherwise the preview, at rectangles Update
 * recomputes each frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class character : MonoBehaviour
{
    public GameObject model;
    public string emotion;
    public object system;
    public object fieldGUI;
    public GUISkin msgSkin;
    /// <summary>
    /// Magnify component on the same object, read late-bound for its ax flag.
    /// </summary>
    public object mag;
    public bool showFull;
    public int currentMsg;
    public UnityScript.Lang.Array msg;
    public Vector3 pos;
    public Texture[] faces;
    public GameObject faceModel;
    /// <summary>
    /// When true, OnGUI draws no speech box.
    /// </summary>
    public bool shutup;
    public GUIContent gc;
    public string gcs;
    public int h;
    public Rect rec;
    public Rect recs;

    /// <summary>
    /// msg is created here so getAllMsg can clear and refill it.
    /// </summary>
    public character()
    {
        this.msg = new UnityScript.Lang.Array();
        return;
    }

    public virtual void Start()
    {
        this.fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
        this.mag = GetComponent("magnify");
        this.system = GameObject.Find("system").GetComponent("system");
        this.getAllMsg();
        this.changeMsg();
        return;
    }

    /// <summary>
    /// References are looked up again and the animation loop is started; Start itself does not
    /// start it.
    /// </summary>
    public virtual void beginDay()
    {
        this.system = GameObject.Find("system").GetComponent("system");
        this.fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
        this.selectAnimation();
    }

    public virtual void selectAnimation()
    {
        // Cancelling first keeps a restart from leaving two loops scheduled.
        CancelInvoke("selectAnimation");
        // A houseLevel below 1 selects the sad set of animations.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(this.system, "houseLevel"), 1)))
        {
            this.emotion = "sad";
        }
        else
        {
            this.emotion = "normal";
        }
        // Flooring a float in 0..3.99 yields indices 0 to 3.
        this.doAnimation(Mathf.FloorToInt(Random.Range(0, 3.99f)));
    }

    public virtual void doAnimation(int i)
    {
        CancelInvoke("doAnimation");
        // Delay in seconds before the next selection; an index outside 0..3 keeps the default of 1
        // second.
        float a = 1;
        if (this.emotion == "sad")
        {
            if (i == 0)
            {
                this.changeFace("cry");
                this.model.animation.Play("cry");
                a = 5;
            }
            else if (i == 1)
            {
                this.changeFace("normal");
                this.model.animation.Play("lookAround");
                a = 5;
            }
            else if (i == 2)
            {
                this.changeFace("cry");
                this.model.animation.Play("cry");
                a = 6;
            }
            else if (i == 3)
            {
                this.changeFace("hmm");
                this.model.animation.Play("hmm");
                a = 3.7f;
            }
        }
        else
        {
            if (i == 0)
            {
                this.changeFace("happy");
                this.model.animation.Play("armSwing");
                a = 5;
            }
            else if (i == 1)
            {
                this.changeFace("normal");
                this.model.animation.Play("lookAround");
                a = 5;
            }
            else if (i == 2)
            {
                this.changeFace("sleepy");
                this.model.animation.Play("stretch");
                a = 6;
            }
            else if (i == 3)
            {
                this.changeFace("hmm");
                this.model.animation.Play("hmm");
                a = 3.7f;
            }
        }
        this.Invoke("selectAnimation", a);
    }

    public virtual void OnGUI()
    {
        if (this.shutup)
        {
            return;
        }
        GUI.skin = this.msgSkin;
        // The large box is drawn through runtime invocation because message entries are untyped.
        if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.mag, "ax")))
        {
            UnityRuntimeServices.Invoke(typeof(GUI), "Box", new object[] { this.rec, this.msg[this.currentMsg], GUI.skin.FindStyle("large") }, typeof(MonoBehaviour));
        }
        else
        {
            GUI.Box(this.recs, this.gcs, GUI.skin.FindStyle("small"));
        }
        return;
    }

    public virtual void Update()
    {
        // The anchor sits 3 units above the character; the full box is placed 100 px above the
        // preview box after flipping y.
        this.pos = Camera.main.WorldToScreenPoint(this.transform.position + Vector3.up * 3);
        this.rec = new Rect(this.pos.x - 50, Screen.height - this.pos.y - 100, 400, 60);
        this.recs = new Rect(this.pos.x - 50, Screen.height - this.pos.y, 100, 50);
    }

    public virtual void getAllMsg()
    {
        this.msg.Clear();
        this.msg.Add("I can close the window by Right-Clicking");
        // The tent lines depend on houseLevel at the moment of the call, which happens only from
        // Start.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(this.system, "houseLevel"), 1)))
        {
            this.msg.Add("I don't like living in this tent...");
            this.msg.Add("Why do I have to lose my house...what did I do?");
        }
        this.msg.Add("When I have a problem, I should take a look at 'Help' in the menu.");
        this.msg.Add("Those worms eat my items...");
        this.msg.Add("The gates are closed early in the morning and late at night.");
        this.msg.Add("I should be careful to not use too much electricity...");
        this.msg.Add("When I use too much electricity at once, some machines might explode!");
        this.msg.Add("The wealthier I am, the more products the Store will have.");
        this.msg.Add("I'm getting a little tired of standing in the same spot...");
        this.msg.Add("Worms love eating items...but not garbage. Nobody likes garbage.");
        this.msg.Add("Item Index is part of Wealth, so I should sell many kinds of items.");
        this.msg.Add("There is more than one gate and each gate pays differently for the same items.");
        this.msg.Add("I should try to not send unnecessary items to a Maker, since it will break.");
    }

    public virtual void changeMsg()
    {
        // The integer overload excludes its upper bound, so every index of msg can be chosen.
        this.currentMsg = Random.Range(0, this.msg.length);
        object message = this.msg[this.currentMsg];
        object preview = string.Empty;
        for (int index = 0; index < 7; index++)
        {
            preview = RuntimeServices.InvokeBinaryOperator("op_Addition", preview, RuntimeServices.GetSlice(message, string.Empty, new object[] { index }));
        }
        preview = RuntimeServices.InvokeBinaryOperator("op_Addition", preview, "...");
        this.gcs = (string)RuntimeServices.Coerce(preview, typeof(string));
        // Rescheduling after cancelling keeps exactly one pending change.
        this.CancelInvoke("changeMsg");
        this.Invoke("changeMsg", 10);
        return;
    }

    public virtual void changeFace(string st)
    {
        Texture a = null;
        // Names map to faces 0..4; an unknown name leaves a null texture.
        if (st == "normal")
        {
            a = this.faces[0];
        }
        else if (st == "happy")
        {
            a = this.faces[1];
        }
        else if (st == "cry")
        {
            a = this.faces[2];
        }
        else if (st == "sleepy")
        {
            a = this.faces[3];
        }
        else if (st == "hmm")
        {
            a = this.faces[4];
        }
        // renderer.materials returns a copy, so the edited array is assigned back; the face
        // texture is material slot 1.
        Material[] materials = this.faceModel.renderer.materials;
        materials[1].SetTexture("_MainTex", a);
        this.faceModel.renderer.materials = materials;
    }
}
