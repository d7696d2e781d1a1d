/*
 * Makes this object act as a switch for other machines. Start adds an Add Machine button and one
 * switchMode-chosen action button to the sibling machine component. While picking is on, Update
 * raycasts under the mouse and a left click links the hit machine through connect. Each link is an
 * entry in connected holding the target, its beam object and a recorded position. checkConnection
 * prunes lost targets, rebuilds beams and re-queues itself every half second while links remain.
 * An item entering the trigger of a working pad runs effect on all links, and save and load keep
 * links by rounded positions through the system component.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

/// <summary>
/// Every call into machine, system, fieldGUI and the linked machines goes through Boo runtime
/// services by member name, so a renamed or missing member on those components fails only when the
/// call runs, not when the code is built.
/// </summary>
[Serializable]
public class switchPad : MonoBehaviour
{
    public delegate void ButtonFunction();

    public float pushForce = default(float);

    /// <summary>
    /// Gates OnTriggerEnter, so only a working pad reacts to items. activate sets it, deactivate
    /// clears it, load restores it from saved data and save writes it out.
    /// </summary>
    public bool working;

    public bool initiate;

    /// <summary>
    /// Object whose animation component plays the on clip when an item triggers the pad and the
    /// idle clip on activate, deactivate and checkAnimation.
    /// </summary>
    public GameObject model;

    /// <summary>
    /// One entry per linked machine, each a UnityScript array read by index: slot 0 is the target
    /// GameObject, slot 1 the beam object, slot 2 the position the beam was built for. connect
    /// appends entries, checkConnection removes them or rewrites slot 1, and resetBeams overwrites
    /// slot 2.
    /// </summary>
    public UnityScript.Lang.Array connected = new UnityScript.Lang.Array();

    /// <summary>
    /// Prefab cloned onto each newly linked target. Its watcher component gets this pad in its
    /// switchPad field so the target can call checkConnection back here.
    /// </summary>
    public GameObject watcher;

    /// <summary>
    /// Prefab cloned once per link and again on every rebuild. Each of its children needs a
    /// renderer, because texture scale, offset and tint are set on every child.
    /// </summary>
    public GameObject beam;

    /// <summary>
    /// 0 toggles linked machines, 1 switches them on, 2 switches them off. It also picks the action
    /// button label in Start. With any other value, Start adds only the Add Machine button and
    /// effect sends no message.
    /// </summary>
    public int switchMode;

    /// <summary>
    /// True while the player is choosing machines to link. doAddMachine sets it, and selectSwitch
    /// clears it on a right click or on any click whose ray hits no collider.
    /// </summary>
    public bool addMachine;

    /// <summary>
    /// Sibling machine component, held as object so its members are reached by late binding.
    /// checkHover reads its hovered value every frame, so it must be set before Update first runs.
    /// </summary>
    public object machine;

    /// <summary>
    /// Last hover state seen by checkHover, so beamOn and beamOff run only when it changes.
    /// checkConnection also reads it to give rebuilt beams the current tint.
    /// </summary>
    public bool hovering;

    /// <summary>
    /// Component on the object named system. save writes through its saveData and load reads
    /// through its loadData.
    /// </summary>
    public object system;

    /// <summary>
    /// GUI component whose showWindow, dontPlace, realtimeMessage and mouseIsOccupied members this
    /// pad sets or reads while linking.
    /// </summary>
    public object fieldGUI;

    /// <summary>
    /// Caches the shared components once. The GUI and machine lookups run only when an object named
    /// system exists; otherwise all three fields stay null.
    /// </summary>
    public virtual void Awake()
    {
        if ((bool)(UnityEngine.Object)GameObject.Find("system"))
        {
            this.system = GameObject.Find("system").GetComponent("system");
            this.fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
            this.machine = GetComponent("machine");
        }
    }
    /// <summary>
    /// Runs after Awake. Each button entry is a three-item array of the word function, a label and
    /// a ButtonFunction delegate bound to this pad, added late-bound to the machine's buttons list.
    /// Add Machine always goes in first, then at most one action entry chosen by switchMode.
    /// </summary>
    public virtual void Start()
    {
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.GetComponent("machine"), "buttons"), "Add", new object[]
                                                                                                                     {
                                                                                                                         new UnityScript.Lang.Array(new object[]
                                                                                                                                                        {
                                                                                                                                                            "function", "Add Machine", new ButtonFunction(this.doAddMachine)
                                                                                                                                                        })
                                                                                                                     }, typeof(MonoBehaviour));
        // All three action buttons call effect and differ only in label, so effect has to branch
        // on switchMode again to decide what to send.
        switch (switchMode)
        {
        case 0:
            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.GetComponent("machine"), "buttons"), "Add", new object[]
                                                                                                                         {
                                                                                                                             new UnityScript.Lang.Array(new object[]
                                                                                                                                                            {
                                                                                                                                                                "function", "Toggle connected", new ButtonFunction(this.effect)
                                                                                                                                                            })
                                                                                                                         }, typeof(MonoBehaviour));
            break;
        case 1:
            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.GetComponent("machine"), "buttons"), "Add", new object[]
                                                                                                                         {
                                                                                                                             new UnityScript.Lang.Array(new object[]
                                                                                                                                                            {
                                                                                                                                                                "function", "ON connected", new ButtonFunction(this.effect)
                                                                                                                                                            })
                                                                                                                         }, typeof(MonoBehaviour));
            break;
        case 2:
            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.GetComponent("machine"), "buttons"), "Add", new object[]
                                                                                                                         {
                                                                                                                             new UnityScript.Lang.Array(new object[]
                                                                                                                                                            {
                                                                                                                                                                "function", "OFF connected", new ButtonFunction(this.effect)
                                                                                                                                                            })
                                                                                                                         }, typeof(MonoBehaviour));
            break;
        }
    }
    /// <summary>
    /// Picking runs only while the GUI does not report the mouse as occupied, so clicks on GUI
    /// windows are not taken as link choices. Hover checking runs every frame whatever the picking
    /// state.
    /// </summary>
    public virtual void Update()
    {
        if (addMachine &&
            !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(fieldGUI, "mouseIsOccupied")))
            selectSwitch();
        checkHover();
    }
    /// <summary>
    /// hovered is compared with 0 through late-bound operators, and a positive value counts as
    /// hovered. Only a change in state calls beamOn or beamOff, so the tint is not reapplied every
    /// frame while the state holds.
    /// </summary>
    public virtual void checkHover()
    {
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                UnityRuntimeServices.GetProperty(machine, "hovered"), 0)))
        {
            if (!hovering)
            {
                hovering = true;
                beamOn();
            }
        }
        else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual",
                     UnityRuntimeServices.GetProperty(machine, "hovered"), 0)) &&
                 hovering)
        {
            hovering = false;
            beamOff();
        }
    }
    /// <summary>
    /// Callback of the Add Machine button. It turns picking on, closes the GUI window, sets
    /// dontPlace and shows a prompt; selectSwitch undoes dontPlace and the prompt when picking
    /// ends.
    /// </summary>
    public virtual void doAddMachine()
    {
        addMachine = true;
        RuntimeServices.SetProperty(fieldGUI, "showWindow", false);
        RuntimeServices.SetProperty(fieldGUI, "dontPlace", true);
        RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", "Click on a machine to connect.");
    }
    /// <summary>
    /// Casts a ray from the main camera through the mouse, up to 500 units. On a machine it calls
    /// that machine's hover, then a left click links it and a right click ends picking. On any
    /// other collider only a right click ends picking; if the ray hits nothing, either button ends
    /// it. Picking stays on after a link, so several machines can be linked in a row.
    /// </summary>
    public virtual void selectSwitch()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = default(RaycastHit);
        if (Physics.Raycast(ray, out hit, 500))
        {
            if ((bool)(UnityEngine.Object)hit.collider.GetComponent("machine"))
            {
                UnityRuntimeServices.Invoke(hit.collider.GetComponent("machine"), "hover", new object[]
                                                                                           {}, typeof(MonoBehaviour));
                if (Input.GetButtonDown("Fire1"))
                    this.connect(hit.collider.gameObject);
                else
                    if (Input.GetButtonDown("Fire2"))
                    {
                        // Ending picking takes three steps, repeated in each exit branch: clear
                        // dontPlace, drop addMachine and remove the prompt. A change to one branch
                        // has to be copied to the other two.
                        RuntimeServices.SetProperty(fieldGUI, "dontPlace", false);
                        addMachine = false;
                        RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", null);
                    }
            }
            else
                if (Input.GetButtonDown("Fire2"))
                {
                    RuntimeServices.SetProperty(fieldGUI, "dontPlace", false);
                    addMachine = false;
                    RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", null);
                }
        }
        else
            if (Input.GetButtonDown("Fire1") ||
                Input.GetButtonDown("Fire2"))
            {
                RuntimeServices.SetProperty(fieldGUI, "dontPlace", false);
                addMachine = false;
                RuntimeServices.SetProperty(fieldGUI, "realtimeMessage", null);
            }
    }
    /// <summary>
    /// Acts only while working and only for colliders on the items layer. It sends charge to this
    /// object's components, runs effect on every link, plays the on clip and cancels any pending
    /// checkAnimation call.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (working)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("items"))
            {
                // SendMessage reaches every component on this object that has a charge method,
                // including this pad's own sibling components.
                this.gameObject.SendMessage("charge");
                effect();
                // The on clip plays after effect has sent its messages; activate and deactivate
                // later switch the model back to idle.
                model.animation.Play("on");
                CancelInvoke("checkAnimation");
            }
        }
    }
    /// <summary>
    /// Links target to this pad unless it is the pad itself, has no machine component, has
    /// fakeMachineMode set, or is already linked. A new link gets a beam clone aimed from the pad
    /// at the target, a watcher clone parented to the target, and a new entry in connected. The
    /// method ends with checkConnection, which starts the half-second check loop.
    /// </summary>
    public virtual void connect(GameObject target)
    {
        if (target == this.gameObject)
            return;
        if (!target.GetComponent("machine"))
            return;
        // fakeMachineMode is read late-bound and converted with ToBool, so a false or null value
        // lets the link go ahead.
        if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(target.GetComponent("machine"), "fakeMachineMode")))
            return;
        // Duplicate check: slot 0 of each entry is compared with target, and a match returns
        // before any beam or watcher is made, so picking the same machine twice adds nothing.
        IEnumerator connectedEnumerator = connected.GetEnumerator();
        try
        {
            do
            {
                if (!connectedEnumerator.MoveNext())
                {
                    break;
                }
                object i = connectedEnumerator.Current;
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(i, string.Empty, new object[]
                                                                                                {
                                                                                                    0
                                                                                                }), target))
                    return;
            } while (true);
        }
        finally
        {
            IDisposable disposable = connectedEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        Debug.Log(RuntimeServices.op_Addition("connect",
            target.name));
        GameObject b =
            (GameObject)
            UnityEngine.Object.Instantiate((UnityEngine.Object)beam, transform.position, Quaternion.identity);
        // LookAt points the beam's z axis at the target, and the z scale then sets the texture
        // tiling along that axis below.
        b.transform.LookAt(target.transform.position);
        Vector3 diff = target.transform.position - transform.position;
        // Half the pad-to-target distance scales the beam. With the pad at (0,0,0) and the target
        // at (6,0,8) the distance is 10 and the factor 5, so a prefab scale of (1,1,1) becomes
        // (5,5,5) before y is fixed.
        float mag = diff.magnitude * .5f;
        b.transform.localScale = b.transform.localScale * mag;
        {
            Vector3 beamScale = b.transform.localScale;
            // y is forced to 2 after the uniform scaling, so only x and z follow the distance; the
            // (5,5,5) example ends as (5,2,5).
            beamScale.y = 2;
            b.transform.localScale = beamScale;
        }
        // Parenting to the pad and naming it beam lets beamOn and beamOff find it among the pad's
        // children by that name.
        b.transform.parent = transform;
        b.name = "beam";
        // Each child renderer's texture is tiled by the beam's z scale and shifted by -(z-1)/2 on
        // x. For z = 5 that gives scale (5,1) and offset (-2,1), so the repeats stay aligned
        // around the centre as the beam grows.
        IEnumerator childEnumerator = b.transform.GetEnumerator();
        try
        {
            do
            {
                if (!childEnumerator.MoveNext())
                {
                    break;
                }
                object i2 = childEnumerator.Current;
                UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetTextureScale",
                    new object[]
                    {
                        "_MainTex", new Vector2(b.transform.localScale.z, 1)
                    }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetTextureOffset",
                    new object[]
                    {
                        "_MainTex", new Vector2(.5f * -((b.transform.localScale.z) - 1), 1)
                    }, typeof(MonoBehaviour));
            } while (true);
        }
        finally
        {
            IDisposable disposable = childEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        // Entry layout read by checkConnection, effect and save: slot 0 is the target, slot 1 the
        // beam, slot 2 the target position at link time.
        UnityScript.Lang.Array pair = new UnityScript.Lang.Array();
        // The watcher clone is placed at the target and parented to it, so it moves with the
        // target and is destroyed with it. Its switchPad field lets it call checkConnection here
        // when the target receives activate or deactivate.
        GameObject watcherClone =
            (GameObject)
            UnityEngine.Object.Instantiate((UnityEngine.Object)watcher, target.transform.position,
                Quaternion.identity);
        RuntimeServices.SetProperty(watcherClone.GetComponent("watcher"), "switchPad", this.gameObject);
        watcherClone.transform.parent = target.transform;
        pair.Add(target, new object[]{b, target.transform.position});
        connected.Add(pair);
        // Starts or restarts the periodic check. checkConnection cancels any pending call first,
        // so links made in a row do not stack timers.
        checkConnection();
    }
    /// <summary>
    /// Walks connected by index. An entry whose target tests false has its beam destroyed and is
    /// removed. An entry whose slot 2 differs from the target's current position has its beam
    /// replaced by a new one built as in connect and tinted by hovering. While any link remains,
    /// the method re-queues itself after 0.5 seconds.
    /// </summary>
    public virtual void checkConnection()
    {
        // Cancelling first leaves at most one pending call after this run, whether it came from
        // the timer, connect, effect, resetBeams or a watcher message.
        CancelInvoke("checkConnection");
        for (int i = 0; i < connected.length; i++)
        {
            // A destroyed or missing target makes slot 0 test false through ToBool; this is how
            // the loop notices a machine that has gone away.
            if (!RuntimeServices.ToBool(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                  {
                                                                                                      0
                                                                                                  })))
            {
                Debug.Log("Disconnect");
                // Destroying slot 1 removes the beam this pad parented to itself. The entry is
                // then removed by index, so later entries shift down by one.
                UnityEngine.Object.Destroy(
                    (UnityEngine.Object)RuntimeServices.Coerce(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                                   {
                                                                                                                       1
                                                                                                                   }),
                        typeof (UnityEngine.Object)));
                ((System.Collections.CollectionBase)connected).RemoveAt(i);
                // Stepping back keeps the shifted entry from being skipped. With three entries and
                // entry 0 removed, i becomes -1, and the loop increment returns it to 0, which now
                // holds the former entry 1.
                i--;
            }
            else
                if (true !=
                    RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                          {
                                                                                                              2
                                                                                                          }),
                        UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                              {
                                                                                                                  0
                                                                                                              }),
                            "transform"), "position")))
                {
                    // Slot 2 is compared with the live position by equality, and a mismatch
                    // destroys the old beam. Only slot 1 is rewritten below; slot 2 keeps the
                    // value it had.
                    UnityEngine.Object.Destroy(
                        (UnityEngine.Object)RuntimeServices.Coerce(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                                  {
                                                                                                                      1
                                                                                                                  }),
                            typeof (UnityEngine.Object)));
                    // Same construction as in connect: placed at the pad, aimed at the target,
                    // scaled by half the distance, with y set to 2, parented to the pad and named
                    // beam.
                    GameObject beamClone =
                        (GameObject)
                        UnityEngine.Object.Instantiate((UnityEngine.Object)beam, transform.position,
                            Quaternion.identity);
                    UnityRuntimeServices.Invoke(beamClone.transform, "LookAt",
                        new object[]
                        {
                            UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                                  {
                                                                                                                      0
                                                                                                                  }),
                                "transform"), "position")
                        }, typeof(MonoBehaviour));
                    // The late-bound subtraction yields the vector from pad to target, which is
                    // cast back to Vector3 so its magnitude can set the scale.
                    Vector3 diff =
                        (Vector3)
                        RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i], string.Empty, new object[]
                                                                                                                  {
                                                                                                                      0
                                                                                                                  }),
                                "transform"), "position"), transform.position);
                    float mag = diff.magnitude * .5f;
                    beamClone.transform.localScale = beamClone.transform.localScale * mag;
                    {
                        Vector3 beamScale = beamClone.transform.localScale;
                        float beamHeight = 2;
                        beamScale.y = beamHeight;
                        beamClone.transform.localScale = beamScale;
                    }
                    beamClone.transform.parent = transform;
                    beamClone.name = "beam";
                    IEnumerator childEnumerator = beamClone.transform.GetEnumerator();
                    try
                    {
                        while (childEnumerator.MoveNext())
                        {
                            object i2 = childEnumerator.Current;
                            UnityRuntimeServices.Invoke(
                                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetTextureScale",
                                new object[]
                                {
                                    "_MainTex", new Vector2(beamClone.transform.localScale.z, 1)
                                }, typeof(MonoBehaviour));
                            UnityRuntimeServices.Invoke(
                                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetTextureOffset",
                                new object[]
                                {
                                    "_MainTex",
                                    new Vector2(.5f * -((beamClone.transform.localScale.z) - 1), 1)
                                }, typeof(MonoBehaviour));
                            // Slot 1 is set inside the child loop, so it is updated only when the
                            // new beam has at least one child.
                            RuntimeServices.SetSlice(connected[i], string.Empty, new object[]
                                                                                  {
                                                                                      1,
                                                                                      beamClone
                                                                                  });
                            // Alpha 1 while the machine is hovered and 0.15 otherwise, the same
                            // values beamOn and beamOff use, so a rebuilt beam keeps the current
                            // highlight.
                            if (hovering)
                            {
                                UnityRuntimeServices.Invoke(
                                    UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetColor",
                                    new object[]
                                    {
                                        "_TintColor", new UnityEngine.Color(.5f, .5f, .5f, 1)
                                    }, typeof(MonoBehaviour));
                            }
                            else
                                if (!hovering)
                                {
                                    UnityRuntimeServices.Invoke(
                                        UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i2, "renderer"), "material"), "SetColor",
                                        new object[]
                                        {
                                            "_TintColor",
                                            new UnityEngine.Color(.5f, .5f, .5f, .15f)
                                        }, typeof(MonoBehaviour));
                                }
                        }
                    }
                    finally
                    {
                        IDisposable disposable = childEnumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
        }
        // With no links left the loop stops and nothing re-queues it; the next connect, effect or
        // resetBeams call starts it again.
        if (connected.length > 0)
            Invoke("checkConnection", .5f);
    }
    /// <summary>
    /// Sets _TintColor to grey with alpha 1 on every renderer under each child of this pad named
    /// beam, so all link beams show at full alpha while the machine is hovered.
    /// </summary>
    public virtual void beamOn()
    {
        IEnumerator childEnumerator = transform.GetEnumerator();
        try
        {
            do
            {
                if (!childEnumerator.MoveNext())
                {
                    break;
                }
                object o = childEnumerator.Current;
                // Beams are found only by the name beam that connect and checkConnection give
                // them; other children of the pad are left alone.
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(o, "gameObject"), "name"), "beam"))
                {
                    IEnumerator partEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(o, "transform"));
                    try
                    {
                        while (partEnumerator.MoveNext())
                        {
                            object i = partEnumerator.Current;
                            UnityRuntimeServices.Invoke(
                                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i, "renderer"), "material"), "SetColor", new object[]
                                                                                                      {
                                                                                                          "_TintColor",
                                                                                                          new UnityEngine.Color(.5f,
                                                                                                              .5f,
                                                                                                              .5f, 1)
                                                                                                      }, typeof(MonoBehaviour));
                        }
                    }
                    finally
                    {
                        IDisposable disposable = partEnumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            } while (true);
        }
        finally
        {
            IDisposable disposable = childEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
    /// <summary>
    /// Mirrors beamOn with alpha 0.15, so every link beam fades back when hover ends.
    /// </summary>
    public virtual void beamOff()
    {
        IEnumerator childEnumerator = transform.GetEnumerator();
        try
        {
            do
            {
                if (!childEnumerator.MoveNext())
                {
                    break;
                }
                object o = childEnumerator.Current;
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(o, "gameObject"), "name"), "beam"))
                {
                    IEnumerator partEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(o, "transform"));
                    try
                    {
                        while (partEnumerator.MoveNext())
                        {
                            object i = partEnumerator.Current;
                            UnityRuntimeServices.Invoke(
                                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i, "renderer"), "material"), "SetColor", new object[]
                                                                                                      {
                                                                                                          "_TintColor",
                                                                                                          new UnityEngine.Color(.5f,
                                                                                                              .5f,
                                                                                                              .5f,
                                                                                                              .15f)
                                                                                                      }, typeof(MonoBehaviour));
                        }
                    }
                    finally
                    {
                        IDisposable disposable = partEnumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            } while (true);
        }
        finally
        {
            IDisposable disposable = childEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
    /// <summary>
    /// Writes (5,5,5) into slot 2 of every entry. Any target not at exactly that point then
    /// mismatches in checkConnection, which runs at once, so each beam is destroyed and rebuilt
    /// from the current positions.
    /// </summary>
    public virtual void resetBeams()
    {
        for (int i = 0; i < connected.length; i++)
        {
            RuntimeServices.SetSlice(connected[i], string.Empty, new object[]
                                                                  {
                                                                      2,
                                                                      Vector3.one * 5
                                                                  });
        }
        checkConnection();
    }
    /// <summary>
    /// Runs checkConnection first, so destroyed targets are pruned and moved ones get new beams
    /// before any message goes out. For each link it sets justLoaded true on the target's machine
    /// component and then broadcasts activate or deactivate to the target and all its children,
    /// chosen by switchMode.
    /// </summary>
    public virtual void effect()
    {
        checkConnection();
        switch (switchMode)
        {
        case 0:
            IEnumerator toggleEnumerator = connected.GetEnumerator();
            try
            {
                while (toggleEnumerator.MoveNext())
                {
                    object i = toggleEnumerator.Current;
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(i, string.Empty, new object[]
                                                                                                                   {
                                                                                                                       0
                                                                                                                   }),
                        "GetComponent", new object[]
                                        {
                                            "machine"
                                        }), "justLoaded", true);
                    // Toggle mode reads working before the broadcast: a working machine gets
                    // deactivate and any other gets activate.
                    if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(i,
                                string.Empty, new object[]
                                              {
                                                  0
                                              }), "GetComponent", new object[]
                                                                  {
                                                                      "machine"
                                                                  }), "working")))
                    {
                        // The broadcast also reaches the watcher clone that connect parented to
                        // the target, and that clone calls checkConnection on this pad in
                        // response.
                        UnityRuntimeServices.Invoke(RuntimeServices.GetSlice(i,
                            string.Empty, new object[]
                                          {
                                              0
                                          }), "BroadcastMessage", new object[]
                                                                  {
                                                                      "deactivate"
                                                                  }, typeof(MonoBehaviour));
                    }
                    else
                    {
                        UnityRuntimeServices.Invoke(RuntimeServices.GetSlice(i,
                            string.Empty, new object[]
                                          {
                                              0
                                          }), "BroadcastMessage", new object[]
                                                                  {
                                                                      "activate"
                                                                  }, typeof(MonoBehaviour));
                    }
                }
            }
            finally
            {
                IDisposable disposable = toggleEnumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            break;
        case 1:
            IEnumerator onEnumerator = connected.GetEnumerator();
            try
            {
                while (onEnumerator.MoveNext())
                {
                    object i = onEnumerator.Current;
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(i, string.Empty, new object[]
                                                                                                                  {
                                                                                                                      0
                                                                                                                  }),
                        "GetComponent", new object[]
                                        {
                                            "machine"
                                        }), "justLoaded", true);
                    // Mode 1 sends activate whatever the machine's working state, so already
                    // working machines get it again.
                    UnityRuntimeServices.Invoke(RuntimeServices.GetSlice(i,
                        string.Empty, new object[]
                                      {
                                          0
                                      }), "BroadcastMessage", new object[]
                                                              {
                                                                  "activate"
                                                              }, typeof(MonoBehaviour));
                }
            }
            finally
            {
                IDisposable disposable = onEnumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            break;
        case 2:
            IEnumerator offEnumerator = connected.GetEnumerator();
            try
            {
                while (offEnumerator.MoveNext())
                {
                    object i = offEnumerator.Current;
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.GetSlice(i, string.Empty, new object[]
                                                                                                                  {
                                                                                                                      0
                                                                                                                  }),
                        "GetComponent", new object[]
                                        {
                                            "machine"
                                        }), "justLoaded", true);
                    // Mode 2 sends deactivate to every link whatever its current state.
                    UnityRuntimeServices.Invoke(RuntimeServices.GetSlice(i,
                        string.Empty, new object[]
                                      {
                                          0
                                      }), "BroadcastMessage", new object[]
                                                              {
                                                                  "deactivate"
                                                              }, typeof(MonoBehaviour));
                }
            }
            finally
            {
                IDisposable disposable = offEnumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            break;
        }
    }
    public virtual void checkAnimation()
    {
        if (working)
            model.animation.Play("idle");
        else
            model.animation.Play("idle");
    }
    /// <summary>
    /// Marks the pad working and pushes every rigidbody within 0.3 units. The integer Random.Range
    /// overload gives each of x and z a force from -50 to 49, with none on y. It then plays idle
    /// and calls resetBeams so every beam is rebuilt.
    /// </summary>
    public virtual void activate()
    {
        working = true;
        Collider[] cc = Physics.OverlapSphere(transform.position, .3f);
        Collider ua;
        IEnumerator colliderEnumerator = cc.GetEnumerator();
        try
        {
            while (colliderEnumerator.MoveNext())
            {
                ua = ((Collider)(colliderEnumerator.Current));
                // Colliders without a rigidbody are skipped; each one that has a rigidbody gets
                // its own random pair of values.
                if ((bool)(UnityEngine.Object)ua.rigidbody)
                    ua.rigidbody.AddForce(UnityEngine.Random.Range(-50, 50), 0,
                        UnityEngine.Random.Range(-50, 50));
            }
        }
        finally
        {
            IDisposable disposable = colliderEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        model.animation.Play("idle");
        resetBeams();
    }
    /// <summary>
    /// Only clears working and plays idle. Links and beams stay, and OnTriggerEnter ignores items
    /// until activate runs again.
    /// </summary>
    public virtual void deactivate()
    {
        working = false;
        model.animation.Play("idle");
    }
    /// <summary>
    /// The save key is the rounded x, y and z joined with "_". Example: (1, 23, 4) gives "1_23_4"
    /// and (12, 3, 4) gives "12_3_4", so each pad keeps its own data.
    /// </summary>
    public virtual void save()
    {
        string str = string.Empty
                     + Mathf.Round(transform.position.x) + "_" + Mathf.Round(transform.position.y) + "_" +
                     Mathf.Round(transform.position.z);
        int i;
        // Each link's target position is rounded per axis and stored under the key plus trans plus
        // its index, such as 1_23_4trans0 for the first link. load later matches machines against
        // these values.
        for (i = 0; i < connected.length; ++i)
        {
            UnityRuntimeServices.Invoke(system, "saveData", new object[]
                                                            {
                                                                str + "trans" + i, new UnityEngine.Vector3(Mathf.Round(((Vector3)(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i],
                                                                                string.Empty,
                                                                                new object[]
                                                                                {
                                                                                    0
                                                                                }), "transform"), "position"))).x),
                                                                    Mathf.Round(((Vector3)(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i],
                                                                            string.Empty,
                                                                            new object[]
                                                                            {
                                                                                0
                                                                            }), "transform"), "position"))).y),
                                                                    Mathf.Round(((Vector3)(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(connected[i],
                                                                            string.Empty,
                                                                            new object[]
                                                                            {
                                                                                0
                                                                            }), "transform"), "position"))).z))
                                                            }, typeof(MonoBehaviour));
        }
        // totalNum stores the link count, which bounds load's index loop. With no links it is 0
        // and no trans keys are written.
        UnityRuntimeServices.Invoke(system, "saveData", new object[]
                                                        {
                                                            str + "totalNum", connected.length
                                                        }, typeof(MonoBehaviour));
        // The mode key alone carries a dash, for example 1_23_4-switchMode, while the other keys
        // join the suffix straight onto the position.
        UnityRuntimeServices.Invoke(system, "saveData", new object[]
                                                        {
                                                            str + "-" + "switchMode", switchMode
                                                        }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(system, "saveData", new object[]
                                                        {
                                                            str + "working", working
                                                        }, typeof(MonoBehaviour));
    }
    /// <summary>
    /// Rebuilds links from saved data. It first takes every child of the object named machines
    /// together with its position. Then, for each machine, it compares the rounded position with
    /// every saved trans entry below totalNum and connects on a match. Scanning stops once
    /// connectedCount reaches totalNum, then working is restored and resetBeams rebuilds all beams.
    /// </summary>
    public virtual void load()
    {
        string str = string.Empty + Mathf.Round(transform.position.x) + "_"
                     + Mathf.Round(transform.position.y) + "_" + Mathf.Round(transform.position.z);
        bool temp;
        UnityScript.Lang.Array machArr = new UnityScript.Lang.Array();
        // Taking the machines into machArr first keeps connect's new watcher children and beams
        // out of the list being walked.
        IEnumerator machineEnumerator = GameObject.Find("machines").transform.GetEnumerator();
        try
        {
            while (machineEnumerator.MoveNext())
            {
                object i = machineEnumerator.Current;
                // Each entry pairs a machine's GameObject with its position at the time load runs.
                machArr.Add(new UnityScript.Lang.Array(new object[]{
                    UnityRuntimeServices.GetProperty(i, "gameObject"),
                UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(i, "transform"), "position")}));
            }
        }
        finally
        {
            IDisposable disposable = machineEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        // connectedCount counts matches across all machines and ends the outer loop once it
        // reaches totalNum.
        int connectedCount = 0;
        IEnumerator machArrEnumerator = machArr.GetEnumerator();
        try
        {
            do
            {
                if (!machArrEnumerator.MoveNext())
                {
                    break;
                }
                object m = machArrEnumerator.Current;
                // The inner loop reads totalNum through loadData on every pass. With totalNum 0 it
                // breaks at once, and the count test below then ends the outer loop too.
                int index = 0;
                do
                {
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",
                            index, RuntimeServices.Invoke(system,
                                "loadData", new object[]
                                            {
                                                str + "totalNum", "int"
                                            }))))
                    {
                        object n = RuntimeServices.GetSlice(m, string.Empty, new object[]
                                                                              {
                                                                                  1
                                                                              });
                        // Rounding the live position per axis gives the same form save wrote, so a
                        // machine at (1.2, 0.4, 3.6) matches a saved (1, 0, 4).
                        n =
                            (Vector3)
                            new Vector3(Mathf.Round(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(n, "x"))),
                                Mathf.Round(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(n, "y"))),
                                Mathf.Round(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(n, "z"))));
                        // Every saved index is tried for each machine, so the order in which links
                        // were saved has no effect on which machines match.
                        if (RuntimeServices.EqualityOperator(n, RuntimeServices.Invoke(this.system,
                                "loadData", new object[]
                                            {
                                                str + "trans" + index, "Vector3"
                                            })))
                        {
                            connect((GameObject)RuntimeServices.GetSlice(m, string.Empty, new object[]
                                                                                           {
                                                                                               0
                                                                                           }));
                            // The count rises on every match, even when connect returns without
                            // adding a link because the machine is already linked or fails one of
                            // its guards.
                            connectedCount += 1;
                        }
                    }
                    else
                    {
                        break;
                    }
                    index++;
                } while (true);
                // If two machines share a rounded position, both can match, and connect adds each
                // one, so connectedCount can exceed the matches saved.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual",
                        connectedCount, RuntimeServices.Invoke(this.system,
                            "loadData", new object[]
                                        {
                                            str + "totalNum", "int"
                                        }))))
                    break;
            } while (true);
        }
        finally
        {
            IDisposable disposable = machArrEnumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        // The log reads totalNum straight from PlayerPrefs under the same key rather than through
        // system.
        Debug.Log("totalConnection" + PlayerPrefs.GetInt(str + "totalNum") + "machinesLength" + machArr.length);
        temp =
            RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(this.system,
                    "loadData", new object[]
                                {
                                    str + "working", "boolean"
                                }, typeof(MonoBehaviour)));
        // working is restored before resetBeams, which rebuilds the beams that connect made during
        // the scan from the current positions.
        working = temp;
        resetBeams();
    }
}
