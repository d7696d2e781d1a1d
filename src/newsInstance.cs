/*
 * Holds one news event on its own GameObject, saves its state as a list of [key, value] pairs and
 * restores it, links it to a named gate and tracks a mission's sales until the prizes are paid.
 * Awake looks up the shared system, news and fieldGUI components and records the current day as
 * the start date. applyNews then loads the event's data and, by newsType, either adds this object
 * to the gate's newsInstances list or pushes its special deals into the gate's specialDeal list.
 * beginDay destroys the object once its duration in days has passed. buyItem counts matching items
 * sold for a mission, reports progress, and at the target pays every prize, marks the news
 * complete and destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class newsInstance : MonoBehaviour
{

    /// <summary>
    /// The component named "system" on the "system" object, found in Awake. It is used for the
    /// current day, addStorage, getObject, playSE and, in buyItem, for reaching the news component.
    /// </summary>
    public object system;

    /// <summary>
    /// The "news" component on the same "system" object. buyItem does not use this field; it
    /// fetches the news component again through system.GetComponent("news").
    /// </summary>
    public object news;

    /// <summary>
    /// Set only by applyNews, and only for "mission" or "sale" news. buyItem acts only on missions
    /// and uses gate.transform.position, so applyNews must run with a mission before buyItem is
    /// called.
    /// </summary>
    public UnityEngine.GameObject gate;
    
    /// <summary>
    /// startingDate plus duration gives the expiry day used by beginDay. itemsSold counts up toward
    /// howManyItemsToSell in buyItem. howManyTimes, rarity and modifyPrice are only saved and
    /// restored here.
    /// </summary>
    public int startingDate, howManyTimes, howManyItemsToSell, modifyPrice, rarity, duration, itemsSold;
    
    /// <summary>
    /// Only saved and restored here; applyNews reads it back with a direct Vector2 cast.
    /// </summary>
    public UnityEngine.Vector2 progressRange;
    
    /// <summary>
    /// newsType chooses the behaviour: "mission" and "sale" are the only values this class acts on.
    /// gateName must be the name of a scene GameObject that has a "gate" component. itemToSell is
    /// compared with the gameName of each bought item.
    /// </summary>
    public string newsTitle, newsDescription, newsType, prizeType, gateName, itemToSell;
    
    /// <summary>
    /// Each entry is indexed as [kind, id, count] for items, machines, recipes and "other", and as
    /// [kind, amount] for money. buyItem reads these indices when paying out.
    /// </summary>
    public UnityScript.Lang.Array prizeItems;

    public int prizeMoney;
    
    /// <summary>
    /// For "sale" news, every entry is added to the gate's own specialDeal list in applyNews.
    /// </summary>
    public UnityScript.Lang.Array specialDeal;
    
    public UnityScript.Lang.Array newsArray;

    /// <summary>
    /// The "fieldGUI" component on the "GUI" object. It receives messages, progress lines, money
    /// changes and the reward call.
    /// </summary>
    public object fieldGUI;

    /// <summary>
    /// Set to true just before the object is destroyed on mission completion, and saved and
    /// restored with the other fields.
    /// </summary>
    public bool completed;

    /// <summary>
    /// Added as a plain text message after the completion message. The constructor leaves it null
    /// until applyNews sets it.
    /// </summary>
    public string onComplition;

    public UnityScript.Lang.Array listOfComponents;

    /// <summary>
    /// Fills every string except onComplition with an empty string and every list with a new empty
    /// array. A fresh instance saved through getNewsArray therefore holds empty values instead of
    /// nulls, apart from onComplition. modifyPrice starts at 100.
    /// </summary>
    public newsInstance()
    {
        this.newsTitle = System.String.Empty;
        this.newsDescription = System.String.Empty;
        this.newsType = System.String.Empty;
        this.prizeType = System.String.Empty;
        this.prizeItems = new UnityScript.Lang.Array();
        this.gateName = System.String.Empty;
        this.itemToSell = System.String.Empty;
        this.modifyPrice = 100;
        this.specialDeal = new UnityScript.Lang.Array();
        this.newsArray = new UnityScript.Lang.Array();
        this.listOfComponents = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Each lookup uses GameObject.Find, so an active "system" object and an active "GUI" object
    /// must exist when this component wakes.
    /// </summary>
    public virtual void Awake()
    {
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
        this.news = UnityEngine.GameObject.Find("system").GetComponent("news");
        this.fieldGUI = UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI");
        // The day property is read dynamically and unboxed to an int. applyNews overwrites
        // startingDate with the saved value, so this value lasts only until applyNews runs.
        this.startingDate = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "day"));
    }

    /// <summary>
    /// Runs the expiry check. A duration of 0 or less skips it, so such news is never removed here.
    /// </summary>
    public virtual void beginDay()
    {
        if (this.duration > 0)
        {
            // The sum is checked, so an int overflow throws instead of wrapping. Example:
            // startingDate 5 and duration 3 give 8, so the object is destroyed on the first
            // beginDay where the day is 8 or later.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", checked(this.startingDate + this.duration), UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "day"))))
                GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Each field is saved as a [key, value] pair. The keys must match the strings that applyNews
    /// passes to getNewsInfo, though their order does not matter because getNewsInfo searches by key.
    /// </summary>
    public virtual UnityScript.Lang.Array getNewsArray()
    {
        UnityScript.Lang.Array a = new UnityScript.Lang.Array();
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "newsTitle", 
                    this.newsTitle
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "newsDescription", 
                    this.newsDescription
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "newsType", 
                    this.newsType
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "howManyTimes", 
                    this.howManyTimes
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "rarity", 
                    this.rarity
                }
                       )
                     );
        // The Vector2 is boxed into the pair, which is why applyNews can unbox it with a direct
        // cast.
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "progressRange", 
                    this.progressRange
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "duration", 
                    this.duration
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "prizeType", 
                    this.prizeType
                }
                       )
                     );
        // prizeItems goes in as the same array object, not a copy, so later changes to prizeItems
        // show in an earlier saved array. specialDeal below is stored the same way.
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "prizeItems", 
                    this.prizeItems
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "prizeMoney", 
                    this.prizeMoney
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "gateName", 
                    this.gateName
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "itemToSell", 
                    this.itemToSell
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "howManyItemsToSell", 
                    this.howManyItemsToSell
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "modifyPrice", 
                    this.modifyPrice
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "specialDeal", 
                    this.specialDeal
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "completed", 
                    this.completed
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "startingDate", 
                    this.startingDate
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "onComplition", 
                    this.onComplition
                }
                       )
                     );
        a.Add(new UnityScript.Lang.Array(new object[] 
                {
                    "itemsSold", 
                    this.itemsSold
                }
                       )
                     );
        // The array holds 19 pairs, one for each key that applyNews reads back.
        return a;
    }

    /// <summary>
    /// Reads each field back by key through getNewsInfo, then wires this object to its gate. Every
    /// key must be present: a missing key yields null from getNewsInfo.
    /// </summary>
    public virtual void applyNews(UnityScript.Lang.Array ar)
    {
        // Values that are not already strings are coerced to string before the cast, so a stored
        // number would still load as text.
        object value = this.getNewsInfo(ar, "newsTitle");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.newsTitle = (string)value;
        value = this.getNewsInfo(ar, "newsDescription");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.newsDescription = (string)value;
        value = this.getNewsInfo(ar, "newsType");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.newsType = (string)value;
        // Integer fields are unboxed as Int32. The saved values are ints, so the pair from
        // getNewsArray loads unchanged.
        this.howManyTimes = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "howManyTimes"));
        this.rarity = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "rarity"));
        // This is a plain unboxing cast, so a missing "progressRange" pair, which returns null,
        // throws a NullReferenceException here.
        this.progressRange = ((UnityEngine.Vector2)this.getNewsInfo(ar, "progressRange"));
        this.duration = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "duration"));
        value = this.getNewsInfo(ar, "prizeType");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.prizeType = (string)value;
        value = this.getNewsInfo(ar, "prizeItems");
        if (!(value is UnityScript.Lang.Array))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(UnityScript.Lang.Array));
        
        this.prizeItems = (UnityScript.Lang.Array)value;
        this.prizeMoney = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "prizeMoney"));
        value = this.getNewsInfo(ar, "gateName");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.gateName = (string)value;
        value = this.getNewsInfo(ar, "itemToSell");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.itemToSell = (string)value;
        this.howManyItemsToSell = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "howManyItemsToSell"));
        this.modifyPrice = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "modifyPrice"));
        value = this.getNewsInfo(ar, "specialDeal");
        if (!(value is UnityScript.Lang.Array))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(UnityScript.Lang.Array));
        
        this.specialDeal = (UnityScript.Lang.Array)value;
        this.completed = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(this.getNewsInfo(ar, "completed"));
        // This replaces the day recorded in Awake, so restored news keeps its original start and
        // beginDay measures its duration from that day.
        this.startingDate = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "startingDate"));
        value = this.getNewsInfo(ar, "onComplition");
        if (!(value is string))
            value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
        
        this.onComplition = (string)value;
        this.itemsSold = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.getNewsInfo(ar, "itemsSold"));
        // The two blocks test distinct values, so at most one of them runs.
        if (this.newsType == "mission")
        {
            // GameObject.Find returns only active objects, so the gate must be active when
            // applyNews runs.
            this.gate = UnityEngine.GameObject.Find(this.gateName);
            // Nothing checks for an existing entry, so calling applyNews twice on a mission adds
            // this GameObject to the gate's newsInstances twice.
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gate.GetComponent("gate"), "newsInstances"), "Add", new object[] 
                {
                    this.gameObject
                }
                , typeof(UnityEngine.MonoBehaviour));
        }

        if (this.newsType == "sale")
        {
            this.gate = UnityEngine.GameObject.Find(this.gateName);
            UnityEngine.Debug.Log("spd" + this.specialDeal);
            IEnumerator deals = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.specialDeal);
            // Each deal is appended to the gate's specialDeal list in order. An empty specialDeal
            // adds nothing and prints no per-deal log.
            while (deals.MoveNext())
            {
                object deal = deals.Current;
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gate.GetComponent("gate"), "specialDeal"), "Add", new object[] 
                    {
                        deal
                    }
                    , typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Update(deals, deal);
                
                // Logs the gate's niceName and the length of its specialDeal list after each
                // append. For example, two deals on a gate whose list started empty print lengths
                // 1 and then 2.
                UnityEngine.Debug.Log("gate" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gate.GetComponent("gate"), "niceName") + "has spd length of " + UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gate.GetComponent("gate"), "specialDeal"), "length"));
            }
        }
    }

    /// <summary>
    /// Only mission news reacts, and only to an item whose "item" component has a gameName equal to
    /// itemToSell. Other items and other news types do nothing.
    /// </summary>
    public virtual void buyItem(UnityEngine.GameObject item)
    {
        if (this.newsType == "mission")
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(item.GetComponent("item"), "gameName"), this.itemToSell))
            {
                // Builds the title used in the progress lines. shortTitle starts null, and
                // appending a char to a null string yields a one-character string, so the loop can
                // build it up from nothing.
                System.String shortTitle = null;
                if (this.newsTitle.Length > 20)
                {
                    // Titles longer than 20 characters are cut to 17 characters plus "...", so
                    // they stay 20 long. For example, a 25-character title becomes its first 17
                    // characters followed by "...". A title of 20 characters or fewer is used
                    // whole.
                    for (int i = 0; i < 17; i++)
                        shortTitle += this.newsTitle[i];
                    
                    shortTitle += "...";
                }
                else
                    shortTitle = this.newsTitle;
                    
                // The count is raised before updateSold, so the news component receives the new
                // total.
                this.itemsSold++;
                UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "GetComponent", new object[] { "news" }), "updateSold", new object[] 
                    {
                        this.newsTitle, 
                        this.itemsSold
                    }
                    , typeof(UnityEngine.MonoBehaviour));
                // Example: with howManyItemsToSell 5 and itemsSold going from 4 to 5, the mission
                // completes on this call. A target of 0 or less completes on the first matching
                // item.
                if (this.itemsSold >= this.howManyItemsToSell)
                {
                    // The first message is a two-element array holding entry 18 of fieldGUI's
                    // messageTexture and the quoted title followed by " Completed!".
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                        {
                            new UnityScript.Lang.Array(new object[] 
                            {
                                Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] { 18 }), 
                                "\'" + this.newsTitle + "\' Completed!"
                            })
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                        {
                            this.onComplition
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                    // Each prize is switched on its element 0. A kind that matches none of the
                    // branches is skipped without any message.
                    IEnumerator prizes = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.prizeItems);
                    while (prizes.MoveNext())
                    {
                        object prize = prizes.Current;
                        object kind = Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 0 });
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, "item"))
                        {
                            // Items and machines are stored with element 1 as the id and element 2
                            // as the count. The message then looks up the niceName of that id
                            // through system.getObject.
                            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[] 
                                {
                                    "item", 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 })
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                                {
                                    "You\'ve recieved " + Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[] { "item", Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), "niceName" }) + " x " + Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 }) + "!"
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                        }
                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, "machine"))
                        {
                            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[] 
                                {
                                    "machine", 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 })
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                                {
                                    "You\'ve recieved " + Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[] { "machine", Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), "niceName" }) + " x " + Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 }) + "!"
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                        }
                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, "recipe"))
                        {
                            // Recipes are always stored with a count of 1, whatever element 2
                            // holds. The message still prints element 2 as the count.
                            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[] 
                                {
                                    "recipe", 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), 
                                    1
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                                {
                                    "You\'ve recieved " + Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[] { "recipe", Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), "niceName" }) + " x " + Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 }) + "!"
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                        }
                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, "money"))
                        {
                            // The money branch pays index 1 of the prize list, the amount that
                            // the message shows.
                            UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "modifyMoney", new object[] 
                                {
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 })
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] 
                                {
                                    "You\'ve recieved $" + Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }) + "!"
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                        }
                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, "other"))
                        {
                            // "other" prizes are stored like items, but they add no received
                            // message.
                            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[] 
                                {
                                    "other", 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 1 }), 
                                    Boo.Lang.Runtime.RuntimeServices.GetSlice(prize, string.Empty, new object[] { 2 })
                                }
                                , typeof(UnityEngine.MonoBehaviour));
                            UnityScript.Lang.UnityRuntimeServices.Update(prizes, prize);
                        }
                    }
                    
                    // reward and completeNews are called only after every prize has been handled.
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[] 
                        {
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "GetComponent", new object[] { "news" }), "completeNews", new object[] 
                        {
                            this.newsTitle
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                    this.completed = true;
                    // Unity destroys the object after the current frame, so the addStuck call
                    // below still runs with this instance's data.
                    GameObject.Destroy(this.gameObject);
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[] 
                        {
                            "Mission, " + "\'" + shortTitle + "\'" + " completed!"
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                }
                else
                {
                    // Until the target is reached, each matching sale plays the "activate" sound
                    // at the gate's position and posts a progress line. For example, 3 of 5 sold
                    // shows "3 / 5 of mission, 'title' completed".
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "playSE", new object[] 
                        {
                            "activate", 
                            this.gate.transform.position
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "addStuck", new object[] 
                        {
                            this.itemsSold + " / " + this.howManyItemsToSell + " of mission, " + "\'" + shortTitle + "\'" + " completed"
                        }
                        , typeof(UnityEngine.MonoBehaviour));
                }
            }
        }
    }

    [Boo.Lang.DuckTypedAttribute()]
    public virtual System.Object getNewsInfo(UnityScript.Lang.Array ar, string ind)
    {
        IEnumerator entries = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ar);
        while (entries.MoveNext())
        {
            System.Object k = entries.Current;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(k, string.Empty, new object[] { 0 }), ind))
                return Boo.Lang.Runtime.RuntimeServices.GetSlice(k, string.Empty, new object[] { 1 });
        }

        // A missing key logs "error: " with the key and returns null. applyNews then coerces or
        // unboxes that null for the matching field.
        UnityEngine.Debug.Log("error: " + ind);
        return null;
    }

    public virtual void Main()
    {
    }
}
