/*
 * Draws a tabbed shop window with Unity's immediate-mode GUI, and runs purchases against a store
 * inventory and a game state that it takes from a fieldGUI component in Start. getArrays copies
 * the four inventory categories into per-tab lists and then schedules itself again every second.
 * storeWindow runs during a GUI pass after Start, expects fixRect to have sized storeRect, and
 * draws the tabs, the grid of goods for the active tab, a buy panel and a close button. Clicking a
 * good stores its entry in selectedItem, and buyWindow caps the quantity by money, stock and
 * storage. A purchase lowers stock in storeData, takes the money off through fieldGUI, adds
 * storage through system and lets flag advance the tutorial. The window's visibility flag and the
 * dialogue queue are read and written as fieldGUI properties.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.SerializableAttribute]
public class storeGUI : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Store model read from fieldGUI in Start. Its inventory property holds four category lists,
    /// and a purchase changes the entries and lists reached through it directly.
    /// </summary>
    public object storeData;

    public UnityEngine.Vector2 storeVector;

    /// <summary>
    /// Number of button slots per row. fixRect replaces the default with how many storeButtonWidth
    /// buttons fit in three quarters of the screen width, and tabBox wraps goods into rows by it.
    /// </summary>
    public int storeButtonColumn;

    /// <summary>
    /// fixRect sets this from the screen height, but tabBox overwrites it on every pass with the
    /// rows needed for totalInventory, and only that value sizes the scroll area.
    /// </summary>
    public int storeButtonRow;

    public float storeRowHeight;

    public int storeButtonWidth;

    public int storeButtonHeight;

    /// <summary>
    /// Outer store area in screen coordinates. Only fixRect sets it, so until fixRect runs it stays
    /// an empty rectangle at the origin.
    /// </summary>
    public UnityEngine.Rect storeRect;

    public bool showStore;

    public int selectedStore;

    public UnityEngine.Texture storeTabBack;

    public UnityEngine.Texture storeTabOn;

    public object fieldGUI;

    public float storeButtonGroupWidth;

    /// <summary>
    /// Game state object from fieldGUI. It is read for money, maxStorage and the flag list, and
    /// called for checkFlag and addStorage.
    /// </summary>
    public object system;

    public UnityEngine.Texture recipeTex;

    public UnityEngine.Texture itemTex;

    public UnityEngine.Texture machineTex;

    public UnityEngine.Texture otherTex;

    /// <summary>
    /// getArrays refills the four tab lists from storeData.inventory slots 0, 2, 1 and 3, for
    /// items, machines, recipes and others. Each entry is an array: slot 0 is the kind compared
    /// with "recipe" and "machine", 1 the key, 2 the stock (-1 is never capped or reduced), 3 the
    /// name, 4 the icon, 5 the paragraph text and 6 the unit price.
    /// </summary>
    public UnityScript.Lang.Array itemArray;

    public UnityScript.Lang.Array machineArray;

    public UnityScript.Lang.Array recipeArray;

    public UnityScript.Lang.Array otherArray;

    public UnityEngine.Texture storeTitle;

    /// <summary>
    /// One flag per tab. Start sets index 0 and tab() clears all before setting one, so exactly one
    /// is true. tabBox draws only when its id's flag is set.
    /// </summary>
    public bool[] tabBools;

    /// <summary>
    /// Scroll position per tab, so switching back to a tab restores where its list was left.
    /// </summary>
    public UnityEngine.Vector2[] tabVectors;

    /// <summary>
    /// Entry array of the good shown in the buy panel; it is only read while itemIsSelected is
    /// true.
    /// </summary>
    public UnityScript.Lang.Array selectedItem;

    public bool itemIsSelected;

    /// <summary>
    /// Quantity on the buy slider; itemButton resets it to 1 whenever a good is picked.
    /// </summary>
    public int howManyToBuy;

    public int currentTabId;

    /// <summary>
    /// Set by tabBox when its loop runs past the end of a list, to the list length plus one. tabBox
    /// reads it before the loop to size the scroll area, so the size follows the previous pass.
    /// </summary>
    public int totalInventory;

    /// <summary>
    /// Tab hint text. Update clears it each frame while the store is shown, tab() sets it while the
    /// pointer is on a tab, and storeWindow draws it last so it sits above the window.
    /// </summary>
    public string hoverMessage;

    public UnityEngine.Rect hoverRect;

    /// <summary>
    /// Lock that lets jumpButton report one press once; unlockButton clears it.
    /// </summary>
    public bool buttonIsPushed;

    public int aboutToBuyNum;

    public bool aboutToBuyBool;

    public bool buyConfirm;

    /// <summary>
    /// Inspector values saved on the component replace these defaults after construction, as Unity
    /// does for serialized public fields.
    /// </summary>
    public storeGUI()
    {
        this.storeButtonColumn = 4;
        this.storeButtonRow = 3;
        this.storeRowHeight = 100;
        this.storeButtonWidth = 120;
        this.storeButtonHeight = 50;
        this.storeButtonGroupWidth = 460;
        this.itemArray = new UnityScript.Lang.Array();
        this.machineArray = new UnityScript.Lang.Array();
        this.recipeArray = new UnityScript.Lang.Array();
        this.otherArray = new UnityScript.Lang.Array();
        this.selectedItem = new UnityScript.Lang.Array();
        this.howManyToBuy = 1;
    }

    public virtual void Start()
    {
        // Needs a component named fieldGUI on the same GameObject; storeData and system are both
        // read from it.
        this.fieldGUI = this.GetComponent("fieldGUI");
        this.storeData = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "storeData");
        this.system = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "system");
        // tabBools and tabVectors are first allocated here, so tab() and tabBox() index null
        // arrays if the window is drawn before Start.
        this.tabBools = new bool[4];
        this.tabVectors = new UnityEngine.Vector2[4];
        this.tabBools[0] = true;
    }

    /// <summary>
    /// Sizes storeRect to the screen. At 1280x720 with 120x50 buttons: columns = floor(960 / 120) =
    /// 8 and rows = floor(504 / 50) = 10. Width is 8 * 125 + 55 = 1055 and height is 720 - 200 =
    /// 520, centred at x 640 - 527.5 = 112.5 and placed 50 px from the top.
    /// </summary>
    public virtual void fixRect()
    {
        this.storeButtonColumn = System.Convert.ToInt32(UnityEngine.Mathf.Floor((UnityEngine.Screen.width * 0.75f) / this.storeButtonWidth));
        this.storeButtonRow = System.Convert.ToInt32(UnityEngine.Mathf.Floor((UnityEngine.Screen.height * 0.7f) / this.storeButtonHeight));
        int width = ((this.storeButtonColumn * (this.storeButtonWidth + 5)) + 55);
        int height = (UnityEngine.Screen.height - 200);
        this.storeRect = new UnityEngine.Rect((UnityEngine.Screen.width * 0.5f - width * 0.5f), 50, width, height);
    }

    public virtual void Update()
    {
        // Only while fieldGUI reports the store as shown is the hint cleared. It is cleared once
        // per frame before the GUI passes, so it disappears the frame after the pointer leaves a
        // tab.
        if (!RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "showStore")))
        {
            return;
        }

        this.hoverMessage = null;
    }

    public virtual void storeWindow()
    {
        // The dark backing box starts 10 px left of storeRect and 8 px above it, and is 12 px
        // wider and 16 px taller, so it spreads 2 px past the right edge and 8 px past the bottom.
        UnityEngine.GUI.Box(new UnityEngine.Rect((this.storeRect.x - 10), (this.storeRect.y - 8), (this.storeRect.width + 12), (this.storeRect.height + 16)), string.Empty, UnityEngine.GUI.skin.FindStyle("darkBox"));
        UnityEngine.GUI.BeginGroup(this.storeRect);
        // Everything below is relative to storeRect until EndGroup; the tab strip starts 5 px
        // down.
        UnityEngine.Rect groupRect = new UnityEngine.Rect(0, 5, this.storeRect.width, (this.storeRect.height - 5));
        // Tabs sit 45 px apart. Tab 1 lists machines and tab 2 recipes, matching the textures
        // passed in.
        this.tab(0, groupRect, 0, this.itemTex);
        this.tab(1, groupRect, 45, this.machineTex);
        this.tab(2, groupRect, 90, this.recipeTex);
        this.tab(3, groupRect, 135, this.otherTex);
        // The list area starts at y 50 and leaves the bottom 150 px of groupRect; the lowest 100
        // of those hold the buy panel while a good is selected.
        this.tabBox(this.currentTabId, new UnityEngine.Rect(0, 50, (groupRect.width - 8), (groupRect.height - 150)));
        if (this.itemIsSelected)
        {
            this.buyWindow(new UnityEngine.Rect(0, (groupRect.height - 100), (groupRect.width - 8), 100));
        }

        bool closeClicked;
        UnityEngine.Rect closeRect = new UnityEngine.Rect((this.storeRect.width - 50), 5, 40, 40);
        // The close texture is held by fieldGUI and coerced to a Texture when it is stored as
        // another type.
        object closeTex = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "closeButtonTex");
        if (!(closeTex is UnityEngine.Texture))
        {
            closeTex = RuntimeServices.Coerce(closeTex, typeof(UnityEngine.Texture));
        }

        // jumpButton reports a press once per click. Closing sets fieldGUI.showStore to false,
        // which also stops Update from clearing the hint.
        closeClicked = this.jumpButton(closeRect, (UnityEngine.Texture) closeTex, string.Empty);
        if (closeClicked)
        {
            RuntimeServices.SetProperty(this.fieldGUI, "showStore", false);
        }

        UnityEngine.GUI.EndGroup();
        // Drawn after EndGroup, in the outer coordinates, so the 200-wide title is centred on
        // storeRect and straddles its top edge, 30 px above and 30 px below.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((this.storeRect.x + ((this.storeRect.width * 0.5f) - 100)), (this.storeRect.y - 30), 200, 60), this.storeTitle);
        if (this.hoverMessage != null)
        {
            UnityEngine.GUI.Box(this.hoverRect, this.hoverMessage, UnityEngine.GUI.skin.FindStyle("tabBox"));
        }
    }

    /// <summary>
    /// Draws one tab inside rec, switches to it on click and sets the hover hint. The active tab is
    /// a plain box, so clicking it again does nothing. Clicking another tab clears every flag,
    /// marks this one, drops the selected good and refreshes the lists at once.
    /// </summary>
    public virtual void tab(int id, object rec, int left, UnityEngine.Texture tex)
    {
        UnityEngine.GUI.BeginGroup(((UnityEngine.Rect) (rec)));
        if (this.tabBools[id])
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(left + 10, 0, 40, 55), tex, UnityEngine.GUI.skin.FindStyle("tabOn"));
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(left + 10, 0, 40, 55), tex, UnityEngine.GUI.skin.FindStyle("tabOff")))
        {
            int i = 0;
            bool[] tabs = this.tabBools;
            int count = tabs.Length;
            for (; i < count; i = i + 1)
            {
                tabs[i] = false;
            }

            this.tabBools[id] = true;
            this.currentTabId = id;
            this.itemIsSelected = false;
            this.getArrays();
        }

        // The test is in rec's coordinates, because the group begun above is still open.
        if (new UnityEngine.Rect(left + 10, 0, 40, 55).Contains(UnityEngine.Event.current.mousePosition))
        {
            switch (id)
            {
                case 0:
                {
                    this.hoverMessage = "Item";
                    break;
                }

                case 1:
                {
                    this.hoverMessage = "Machine";
                    break;
                }

                case 2:
                {
                    this.hoverMessage = "Recipe";
                    break;
                }

                case 3:
                {
                    this.hoverMessage = "Other";
                    break;
                }
            }

            // An inner group at the tab's corner makes GUIToScreenPoint of (0,0) return that
            // corner in screen coordinates.
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(left + 10, 0, 40, 55));
            UnityEngine.Vector2 pos = UnityEngine.Vector2.zero;
            pos = UnityEngine.GUIUtility.GUIToScreenPoint(pos);
            // Centres a 140-wide box over the 40-wide tab and 35 px above it. For a tab corner at
            // screen x 110, 110 + 20 - 70 gives 60.
            this.hoverRect = new UnityEngine.Rect(pos.x + 20 - 70, pos.y - 35, 140, 30);
            UnityEngine.GUI.EndGroup();
        }

        UnityEngine.GUI.EndGroup();
    }

    /// <summary>
    /// Draws the scrollable grid of goods for tab id when that tab is active, with one button for
    /// each entry that passes its tab's filter.
    /// </summary>
    public virtual void tabBox(int id, UnityEngine.Rect rec)
    {
        UnityEngine.GUI.BeginGroup(rec);
        if (this.tabBools[id])
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, rec.width, rec.height), string.Empty, UnityEngine.GUI.skin.FindStyle("tabBox"));
            UnityEngine.Rect storeRect = new UnityEngine.Rect(5, 0, rec.width, rec.height);
            // The division is in floats before CeilToInt, so 10 goods over 4 columns gives 3 rows.
            this.storeButtonRow = UnityEngine.Mathf.CeilToInt((float) totalInventory / this.storeButtonColumn);
            // The scroll content is 50 px narrower than the view and storeButtonRow button heights
            // tall.
            UnityEngine.Rect storeHoldRec = new UnityEngine.Rect(0, 0, (rec.width - 50), this.storeButtonRow * this.storeButtonHeight);
            this.tabVectors[id] = UnityEngine.GUI.BeginScrollView(storeRect, this.tabVectors[id], storeHoldRec);
            int index = 0;
            int k = 0;
            bool breakNow = false;
            // Rows are drawn until the slot past the last good ends them. Each row group sits at
            // k * storeButtonHeight + 5.
            for (; !breakNow; k = k + 1)
            {
                // Rows are 5 px taller than a button. index keeps counting across rows, so slot
                // (k, i) shows entry k * storeButtonColumn + i.
                UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, k * this.storeButtonHeight + 5, (this.storeRect.width - 25), this.storeButtonHeight + 5));
                int i = 0;
                // i < 100 caps a row at 100 slots, whatever the column count.
                for (; i < this.storeButtonColumn && (!breakNow && i < 100); i = i + 1)
                {
                    if (id == 0)
                    {
                        if (index < this.itemArray.length)
                        {
                            // Items show only with stock above 0 or stock -1. A hidden entry still
                            // uses its slot, leaving a blank space in the grid.
                            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(((object) (this.itemArray[index])), string.Empty, new object[] {2}), 0)) || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(((object) (this.itemArray[index])), string.Empty, new object[] {2}), -1))
                            {
                                UnityEngine.Rect buttonRect = new UnityEngine.Rect((i * (this.storeButtonWidth + 5)), 0, this.storeButtonWidth, this.storeButtonHeight);
                                object entry = this.itemArray[index];
                                if (!(entry is UnityScript.Lang.Array))
                                {
                                    entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
                                }

                                this.itemButton(buttonRect, (UnityScript.Lang.Array) entry);
                            }
                        }
                        else
                        {
                            // Past the end of the list, record length + 1 and stop. Seven items
                            // stop at index 7 and store 8, so the next pass makes ceil(8 / 4) = 2
                            // rows at 4 columns. An empty list stops at the first slot and stores
                            // 1.
                            this.totalInventory = index + 1;
                            breakNow = true;
                        }
                    }
                    else if (id == 1)
                    {
                        if (index < this.machineArray.length)
                        {
                            // Machines use the same stock test as items.
                            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(((object) (this.machineArray[index])), string.Empty, new object[] {2}), 0)) || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(((object) (this.machineArray[index])), string.Empty, new object[] {2}), -1))
                            {
                                UnityEngine.Rect buttonRect = new UnityEngine.Rect((i * (this.storeButtonWidth + 5)), 0, this.storeButtonWidth, this.storeButtonHeight);
                                object entry = this.machineArray[index];
                                if (!(entry is UnityScript.Lang.Array))
                                {
                                    entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
                                }

                                this.itemButton(buttonRect, (UnityScript.Lang.Array) entry);
                            }
                        }
                        else
                        {
                            this.totalInventory = index + 1;
                            breakNow = true;
                        }
                    }
                    else if (id == 2)
                    {
                        if (index < this.recipeArray.length)
                        {
                            // Recipes show only when their slot 4 value converts to true; stock is
                            // not checked.
                            if (RuntimeServices.ToBool(RuntimeServices.GetSlice(((object) (this.recipeArray[index])), string.Empty, new object[] {4})))
                            {
                                UnityEngine.Rect buttonRect = new UnityEngine.Rect((i * (this.storeButtonWidth + 5)), 0, this.storeButtonWidth, this.storeButtonHeight);
                                object entry = this.recipeArray[index];
                                if (!(entry is UnityScript.Lang.Array))
                                {
                                    entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
                                }

                                this.itemButton(buttonRect, (UnityScript.Lang.Array) entry);
                            }
                        }
                        else
                        {
                            this.totalInventory = index + 1;
                            breakNow = true;
                        }
                    }
                    else if (id == 3)
                    {
                        if (index < this.otherArray.length)
                        {
                            // Others show when slot 4 converts to true or the stock is -1.
                            if (RuntimeServices.ToBool(RuntimeServices.GetSlice(((object) (this.otherArray[index])), string.Empty, new object[] {4})) || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(((object) (this.otherArray[index])), string.Empty, new object[] {2}), -1))
                            {
                                UnityEngine.Rect buttonRect = new UnityEngine.Rect((i * (this.storeButtonWidth + 5)), 0, this.storeButtonWidth, this.storeButtonHeight);
                                object entry = this.otherArray[index];
                                if (!(entry is UnityScript.Lang.Array))
                                {
                                    entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
                                }

                                this.itemButton(buttonRect, (UnityScript.Lang.Array) entry);
                            }
                        }
                        else
                        {
                            this.totalInventory = index + 1;
                            breakNow = true;
                        }
                    }

                    index = index + 1;
                    // Any tooltip from this GUI pass is copied to fieldGUI, with a count of 0.2 s
                    // expressed in frames at the current rate: at a deltaTime of 0.02 that is 10.
                    if (UnityEngine.GUI.tooltip.Length > 0)
                    {
                        RuntimeServices.SetProperty(this.fieldGUI, "buttonTip", UnityEngine.GUI.tooltip);
                        RuntimeServices.SetProperty(this.fieldGUI, "buttonTipCount", ((0.2f) / UnityEngine.Time.deltaTime));
                    }
                }

                UnityEngine.GUI.EndGroup();
            }

            UnityEngine.GUI.EndScrollView();
        }

        UnityEngine.GUI.EndGroup();
    }

    /// <summary>
    /// Draws one good as a ring, a clickable area, its icon, its name and its price, all in rec's
    /// coordinates.
    /// </summary>
    public virtual void itemButton(UnityEngine.Rect rec, UnityScript.Lang.Array ar)
    {
        UnityEngine.GUI.Box(new UnityEngine.Rect((rec.x + 2), (rec.y + 2), (rec.width - 4), (rec.height - 4)), string.Empty, UnityEngine.GUI.skin.FindStyle("thinRing"));
        // The button covers the whole slot and is drawn before the pictures, so a click anywhere
        // on the slot selects the entry and sets the quantity back to 1.
        if (UnityEngine.GUI.Button(rec, string.Empty, UnityEngine.GUI.skin.FindStyle("buttonCursor")))
        {
            this.selectedItem = ar;
            this.itemIsSelected = true;
            this.howManyToBuy = 1;
        }

        UnityEngine.GUI.BeginGroup(rec);
        // Recipes get the recipe frame first and their own icon inset to 41 px on top of it; other
        // kinds draw their icon at 45 px.
        if (RuntimeServices.EqualityOperator(((object) (ar[0])), "recipe"))
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(4, 4, 45, 45), this.recipeTex);
            UnityEngine.Rect iconRect = new UnityEngine.Rect(8, 8, 41, 41);
            object icon = ar[4];
            if (!(icon is UnityEngine.Texture))
            {
                icon = RuntimeServices.Coerce(icon, typeof(UnityEngine.Texture));
            }

            UnityEngine.GUI.DrawTexture(iconRect, (UnityEngine.Texture) icon);
        }
        else
        {
            UnityEngine.Rect iconRect = new UnityEngine.Rect(4, 4, 45, 45);
            object icon = ar[4];
            if (!(icon is UnityEngine.Texture))
            {
                icon = RuntimeServices.Coerce(icon, typeof(UnityEngine.Texture));
            }

            UnityEngine.GUI.DrawTexture(iconRect, (UnityEngine.Texture) icon);
        }

        // Name and price go through runtime invoke because the entry slots are untyped; the price
        // box shows "$ " followed by slot 6.
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[] {new UnityEngine.Rect(50, 2, 100, 30), ar[3], UnityEngine.GUI.skin.FindStyle("storageLabel")}, typeof(UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Box", new object[] {new UnityEngine.Rect(70, 28, 60, 25), RuntimeServices.InvokeBinaryOperator("op_Addition", "$ ", ar[6]), UnityEngine.GUI.skin.FindStyle("storageBox")}, typeof(UnityEngine.MonoBehaviour));
        UnityEngine.GUI.EndGroup();
    }

    /// <summary>
    /// Shows the selected good with a quantity slider and a buy button. A purchase updates stock,
    /// money, storage and tutorial flags, then clears the selection.
    /// </summary>
    public virtual void buyWindow(UnityEngine.Rect rec)
    {
        UnityEngine.GUI.Box(rec, string.Empty, UnityEngine.GUI.skin.FindStyle("tabBox"));
        UnityEngine.GUI.BeginGroup(rec);
        UnityEngine.Rect picRect = new UnityEngine.Rect(5, 5, 90, 90);
        object picture = this.selectedItem[4];
        if (!(picture is UnityEngine.Texture))
        {
            picture = RuntimeServices.Coerce(picture, typeof(UnityEngine.Texture));
        }

        UnityEngine.GUI.DrawTexture(picRect, (UnityEngine.Texture) picture);
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[] {new UnityEngine.Rect(100, 5, 200, 30), this.selectedItem[3], UnityEngine.GUI.skin.FindStyle("storageLabel")}, typeof(UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[] {new UnityEngine.Rect(100, 30, (rec.width - 300), 80), this.selectedItem[5], UnityEngine.GUI.skin.FindStyle("paragraph")}, typeof(UnityEngine.MonoBehaviour));
        // The upper limit starts as how many units the money covers. For example, money 250 at a
        // price of 30 gives 8.
        int howManyYouCanBuy = RuntimeServices.UnboxInt32((RuntimeServices.InvokeBinaryOperator("op_Division", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "money"), (object) this.selectedItem[6])));
        // Limited stock lowers the cap: with 5 in stock, 8 becomes 5. Stock -1 skips this step.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", howManyYouCanBuy, (object) this.selectedItem[2])) && !RuntimeServices.EqualityOperator((object) this.selectedItem[2], -1))
        {
            howManyYouCanBuy = RuntimeServices.UnboxInt32((object) this.selectedItem[2]);
        }

        // Storage capacity lowers it last: with maxStorage 3, 5 becomes 3.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", howManyYouCanBuy, UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "maxStorage"))))
        {
            howManyYouCanBuy = RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "maxStorage"));
        }

        // The slider runs from 0 to the cap, and its float is truncated, so 2.9 gives 2.
        this.howManyToBuy = (int) UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect((rec.width - 150), 10, 140, 30), this.howManyToBuy, 0, howManyYouCanBuy);
        UnityEngine.GUI.Box(new UnityEngine.Rect((rec.width - 200), 10, 50, 30), "x" + this.howManyToBuy, UnityEngine.GUI.skin.FindStyle("storageBox"));
        int price = RuntimeServices.UnboxInt32((RuntimeServices.InvokeBinaryOperator("op_Multiply", this.howManyToBuy, (object) this.selectedItem[6])));
        // The buy button appears only for a quantity above 0 that the money covers; 3 units at 30
        // cost 90.
        if ((this.howManyToBuy > 0) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "money"), (object) price)))
        {
            object nameValue = this.selectedItem[3];
            if (!(nameValue is string))
            {
                nameValue = RuntimeServices.Coerce(nameValue, typeof(string));
            }

            string itemName;
            itemName = (string) nameValue;
            // Names longer than 8 characters keep their first 8 and gain "...", so "Ice Cube
            // Maker" becomes "Ice Cube...".
            if (itemName.Length > 8)
            {
                string tempItemName = null;
                int i = 0;
                int lastIndex = 7;
                for (; i <= lastIndex; i = i + 1)
                {
                    tempItemName = tempItemName + (itemName[i]);
                }

                itemName = tempItemName + "...";
            }

            if (UnityEngine.GUI.Button(new UnityEngine.Rect((rec.width - 200), 45, 190, 30), "Buy " + this.howManyToBuy + " " + itemName + " ($" + price + ")"))
            {
                // Goods with stock -1 skip the stock update, and with it the call to flag.
                if (!RuntimeServices.EqualityOperator((object) this.selectedItem[2], -1))
                {
                    object category;
                    // Every category list in the inventory is searched, not just the one for the
                    // current tab.
                    System.Collections.IEnumerator categories = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.storeData, "inventory"));
                    while (categories.MoveNext())
                    {
                        category = categories.Current;
                        int k;
                        for (k = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", k, UnityScript.Lang.UnityRuntimeServices.GetProperty(category, "length"))); k = k + 1)
                        {
                            object entry = RuntimeServices.GetSlice(category, string.Empty, new object[] {k});
                            // An entry matches only when both its key and its kind equal the
                            // selected good's.
                            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(entry, string.Empty, new object[] {1}), (object) this.selectedItem[1]) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(entry, string.Empty, new object[] {0}), (object) this.selectedItem[0]))
                            {
                                RuntimeServices.SetSlice(entry, string.Empty, new object[] {2, RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(entry, string.Empty, new object[] {2}), this.howManyToBuy)});
                                UnityScript.Lang.UnityRuntimeServices.Update(categories, category);
                                // A sold-out entry is removed from its category, so the next
                                // getArrays drops it from the grid.
                                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetSlice(entry, string.Empty, new object[] {2}), 0)))
                                {
                                    UnityScript.Lang.UnityRuntimeServices.Invoke(category, "RemoveAt", new object[] {k}, typeof(UnityEngine.MonoBehaviour));
                                    UnityScript.Lang.UnityRuntimeServices.Update(categories, category);
                                }

                                UnityEngine.Debug.Log("Bought " + this.selectedItem[1]);
                                this.flag();
                                // break leaves only this category's loop, so later categories are
                                // still searched.
                                break;
                            }
                        }
                    }
                }

                // The money is taken after the stock change, as price * -1 through fieldGUI, and
                // storage then gets kind, key and quantity.
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "modifyMoney", new object[] {(price * (-1))}, typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[] {this.selectedItem[0], this.selectedItem[1], this.howManyToBuy}, typeof(UnityEngine.MonoBehaviour));
                this.itemIsSelected = false;
                // The selection is cleared before the lists are rebuilt, so the panel never shows
                // an entry that getArrays no longer holds.
                this.getArrays();
                UnityEngine.Debug.Log("Bought x" + this.howManyToBuy);
            }
        }

        UnityEngine.GUI.EndGroup();
    }

    /// <summary>
    /// Draws tex as a button and returns true only on the pass where Fire1 goes down over rec while
    /// unlocked. The lock set here holds through the other GUI passes of that frame, during which
    /// GetButtonDown stays true.
    /// </summary>
    public virtual bool jumpButton(UnityEngine.Rect rec, UnityEngine.Texture tex, string nam)
    {
        if (rec.Contains(UnityEngine.Event.current.mousePosition))
        {
            if (UnityEngine.Input.GetButtonDown("Fire1"))
            {
                if (!this.buttonIsPushed)
                {
                    this.buttonIsPushed = true;
                    // unlockButton runs at least 0.01 s later, which is after the current frame.
                    this.Invoke("unlockButton", 0.01f);
                    return true;
                }

                {
                    // While pressed, the texture is drawn 8 px larger and raised 2 px; while only
                    // hovered it is raised 6 px.
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((rec.x - 4), (rec.y - 2), (rec.width + 8), (rec.height + 8)), tex);
                }
            }
            else
            {
                {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((rec.x - 4), (rec.y - 6), (rec.width + 8), (rec.height + 8)), tex);
                }
            }
        }
        else
        {
            {
                UnityEngine.GUI.DrawTexture(rec, tex);
            }
        }

        return false;
    }

    public virtual void unlockButton()
    {
        this.buttonIsPushed = false;
    }

    public virtual void getArrays()
    {
        // The pending refresh is cancelled first, so calls from tabs, purchases and openStore
        // never stack extra one-second repeats.
        this.CancelInvoke("getArrays");
        this.itemArray.Clear();
        this.machineArray.Clear();
        this.recipeArray.Clear();
        this.otherArray.Clear();
        object each;
        // Category order in inventory is items, recipes, machines, others, while tab order is
        // items, machines, recipes, others.
        System.Collections.IEnumerator items = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(this.storeData, "inventory", new object[] {0}));
        while (items.MoveNext())
        {
            each = items.Current;
            {
                this.itemArray.Add(each);
                UnityScript.Lang.UnityRuntimeServices.Update(items, each);
            }
        }

        System.Collections.IEnumerator recipes = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(this.storeData, "inventory", new object[] {1}));
        while (recipes.MoveNext())
        {
            each = recipes.Current;
            {
                this.recipeArray.Add(each);
                UnityScript.Lang.UnityRuntimeServices.Update(recipes, each);
            }
        }

        System.Collections.IEnumerator machines = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(this.storeData, "inventory", new object[] {2}));
        while (machines.MoveNext())
        {
            each = machines.Current;
            {
                this.machineArray.Add(each);
                UnityScript.Lang.UnityRuntimeServices.Update(machines, each);
            }
        }

        System.Collections.IEnumerator others = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(RuntimeServices.GetSlice(this.storeData, "inventory", new object[] {3}));
        while (others.MoveNext())
        {
            each = others.Current;
            {
                this.otherArray.Add(each);
                UnityScript.Lang.UnityRuntimeServices.Update(others, each);
            }
        }

        // Schedules the next refresh. Once called, the lists are rebuilt every second whether or
        // not the store is shown.
        this.Invoke("getArrays", 1);
    }

    /// <summary>
    /// Resets the buy panel and starts the refresh cycle by calling getArrays.
    /// </summary>
    public virtual void openStore()
    {
        this.itemIsSelected = false;
        this.getArrays();
        // The one-second delay lets the store appear before the news hint. Adding showNews inside
        // pointToNews stops this from firing again.
        if ((!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"showNews"}))) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"iceCubeIsSold"})))
        {
            this.Invoke("pointToNews", 1);
        }
    }

    public virtual void storeWindowFunction(int id)
    {
    }

    /// <summary>
    /// Runs after a purchase of a limited-stock good and records tutorial progress on system's flag
    /// list, queueing dialogue on fieldGUI according to what was bought.
    /// </summary>
    public virtual void flag()
    {
        if (RuntimeServices.EqualityOperator((object) this.selectedItem[0], "recipe"))
        {
            // The flag name is the bought recipe's name (selectedItem slot 1) plus "-recipe".
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.InvokeBinaryOperator("op_Addition", (object) this.selectedItem[1], "-recipe")}, typeof(UnityEngine.MonoBehaviour));
            // The first recipe bought rewards the player once; the iceCubeIsReady flag added below
            // stops this branch from running again.
            if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"iceCubeIsReady"})))
            {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[] {}, typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"iceCubeIsReady"}, typeof(UnityEngine.MonoBehaviour));
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"makerIsPlaced"})))
                {
                    // The message list takes plain strings or two-element arrays of a texture from
                    // fieldGUI.messageTexture and a line of text.
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {"yaay, I bought a Recipe!\nBut it's not a recipe for cooking...then what is it?", new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {16}))), "It seems the Recipe doesn't do anything by itself..."}), new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {16}))), "I need something else to make use of it."})}, typeof(UnityEngine.MonoBehaviour));
                    RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Look for something else that uses the recipe.");
                }
                else
                {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {16}))), "Good, I have a Recipe now."}), new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {16}))), "This must be what the Maker requires"}), new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {16}))), "Let's give the recipe to the maker!"})}, typeof(UnityEngine.MonoBehaviour));
                    RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Right-Click on the maker to open Maker's menu.\nThen click 'Change Recipe' to give the recipe to it.");
                }
            }
        }

        // The first machine bought adds makerIsReady, which stops this branch from running again,
        // and tells the player to take it out of the inventory.
        if ((!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"makerIsReady"}))) && RuntimeServices.EqualityOperator((object) this.selectedItem[0], "machine"))
        {
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"makerIsReady"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {"I bought a Maker!", "Let's see what it does by taking it out of Inventory!"}, typeof(UnityEngine.MonoBehaviour));
            RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Open the Inventory to take the Maker out.");
        }
    }

    /// <summary>
    /// pointToNews runs once the tutorial has sold the ice cube but news is not yet shown. It points the
    /// player to the news and unlocks the storage, store and news flags and buttons.
    /// </summary>
    public virtual void pointToNews()
    {
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {"Well actually... there are't any other recipes or items in the Store...It's rather empty.", "I wonder why...Something may have happened.\n Let's check the news!", new UnityScript.Lang.Array(new object[] {((object) (RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {15}))), "Click on 'News' button to view news!"})}, typeof(UnityEngine.MonoBehaviour));
        RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Click on 'News Button'");
        // Besides the hint, this turns on fieldGUI's store and news buttons and adds the
        // showStorage, showStore and showNews flags.
        RuntimeServices.SetProperty(this.fieldGUI, "showStoreButton", true);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"showStorage"}, typeof(UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"showStore"}, typeof(UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"showNews"}, typeof(UnityEngine.MonoBehaviour));
        RuntimeServices.SetProperty(this.fieldGUI, "showNewsButton", true);
    }
}
