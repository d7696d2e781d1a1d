/*
 * Closes the tutorial and opens normal play once, when its object starts. It looks up shared
 * components by object name, starts the day's news, refreshes the store inventory and sets the sun
 * component's rate from the day length. It then clears the piggy bank's first-day flag, gives a
 * reward, queues three closing messages, turns the pause button and character speech back on, and
 * records a tutorialEnd flag. Three seconds later more() queues one further message about unread
 * news. Every member access goes through late-bound runtime calls, so a renamed object or member
 * fails only when Start runs.
 */
using System;

[System.Serializable]
public class moreItemsInStore : UnityEngine.MonoBehaviour
{
    public object system;
    public object recipeData;
    public object fieldGUI;
    public object sunLight;
    public object news;
    public UnityEngine.Texture morenews;
    public moreItemsInStore()
    {
    }
    public virtual void Start()
    {
        // Find returns null when no object has the given name, and calling GetComponent on that
        // null throws, which stops the rest of Start.
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
        this.fieldGUI = UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI");
        this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        this.sunLight = UnityEngine.GameObject.Find("sunBall").GetComponent("sunLight");
        // news is taken from the same system object as the system field, not from an object of its
        // own.
        this.news = UnityEngine.GameObject.Find("system").GetComponent("news");
        UnityScript.Lang.UnityRuntimeServices.Invoke(this.news, "beginDay", new object[0], typeof(UnityEngine.MonoBehaviour));
        // SendMessage calls refreshInventory on every script on storeData that defines it, and
        // logs an error if none does.
        UnityEngine.GameObject.Find("storeData").SendMessage("refreshInventory");
        // hps is oneday, parsed as a float, divided by howManySeconds; for example oneday 240 and
        // howManySeconds 60 give an hps of 4.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.sunLight, "hps", (object)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Division", (object)Boo.Lang.Runtime.RuntimeServices.Invoke((object)typeof(UnityScript.Lang.UnityBuiltins), "parseFloat", new object[]{
                            UnityScript.Lang.UnityRuntimeServices.GetProperty(this.sunLight, "oneday")
                        }), (object)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.sunLight, "howManySeconds")));
        // piggyBank is read from fieldGUI, and firstDay is set on the piggyBank component fetched
        // from it.
        Boo.Lang.Runtime.RuntimeServices.SetProperty((object)Boo.Lang.Runtime.RuntimeServices.Invoke((object)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "piggyBank"), "GetComponent", new object[]{
                            "piggyBank"
                        }), "firstDay", false);
        UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof(UnityEngine.MonoBehaviour));
        // message.Add gets a heading string followed by three two-element arrays, each pairing a
        // texture picked from fieldGUI's messageTexture by index with the line of text to show.
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[]{
                            "Now the Store should be back to normal!",
                            new UnityScript.Lang.Array(new object[]{
                                Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{
                                    28
                                }),
                                "Well it seems I'm ready to start some business in this garden!"
                            }),
                            new UnityScript.Lang.Array(new object[]{
                                Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{
                                    28
                                }),
                                "All I've got to do now is to make more money and re-build the house I lost!"
                            }),
                            new UnityScript.Lang.Array(new object[]{
                                Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{
                                    29
                                }),
                                "*Now time has been unlocked.\nYou can save your progress at the end of each day."
                            })
                        }, typeof(UnityEngine.MonoBehaviour));
        // These resets run only after the closing messages are queued, in the same frame.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", null);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "showPauseButton", true);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(UnityEngine.GameObject.Find("character").GetComponent("character"), "shutup", false);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[]{
                            "tutorialEnd"
                        }, typeof(UnityEngine.MonoBehaviour));
        // Invoke counts scaled game time, so the follow-up message waits on the game clock rather
        // than real time.
        Invoke("more", 3);
    }
    /// <summary>
    /// Runs only through the delayed Invoke in Start; it queues one message pairing the morenews
    /// texture with a prompt to read unseen news.
    /// </summary>
    public virtual void more()
    {
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[]{
                        new UnityScript.Lang.Array(new object[]{
                            this.morenews,
                            "There seems to be news you haven't seen yet. \nCheck them out!"
                        })
                    }, typeof(UnityEngine.MonoBehaviour));
    }
    public virtual void Main()
    {
    }
}
