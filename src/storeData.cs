/*
 * Builds and stocks an in-game store. setUpStock fills inStock with candidate entries chosen from
 * flags and the progress value on the system component, and posts announcements for new stock to
 * the field GUI's message list. refreshInventory calls setUpStock, then rolls each candidate
 * against its weight to place it on one of four shelves in inventory (items, recipes, machines,
 * other), each capped by totalInventory. It then appends a randomised price to every shelved
 * entry. Awake must have found the system, GUI and recipeData components before either method
 * runs. getSRT and removeInventory work on the resulting lists afterwards.
 */
using System;
using System.Reflection;
using Boo.Lang.Runtime;
using UnityScript.Lang;
/// <summary>
/// Entries are untyped UnityScript Arrays, so position carries the meaning rather than names.
/// Changing the order of elements in an entry means changing every index used in setUpStock,
/// refreshInventory and getSRT together.
/// </summary>
[Serializable]
public class storeData : UnityEngine.MonoBehaviour{
    /// <summary>
    /// Per-shelf capacity, indexed like inventory: 0 items, 1 recipes, 2 machines, 3 other.
    /// setUpStock replaces it with a new zeroed array of four, so refreshInventory writes the real
    /// caps only after calling it.
    /// </summary>
    public int[] totalInventory;

    public int totalStock = 0;

    /// <summary>
    /// Shelves built by refreshInventory: four inner arrays whose entries hold type, name, count,
    /// nice name, icon and description, with the price appended last.
    /// </summary>
    public UnityScript.Lang.Array inventory = new UnityScript.Lang.Array();

    /// <summary>
    /// Progress thresholds for the store tiers. setUpStock reads indices 0 through 10, so at least
    /// eleven values are needed, and a tier opens only when progress is strictly greater than its
    /// value.
    /// </summary>
    public float[] unlockPercentage;

    /// <summary>
    /// Index of the last tier threshold that setUpStock found exceeded. It is -1 when none was, and
    /// always -1 in the starter branch.
    /// </summary>
    public int currentUnlock;

    /// <summary>
    /// Candidate stock rebuilt by setUpStock, each entry being [type, name, count, weight]. Type is
    /// item, recipe, machine or other, and weight is compared with a roll from 0 to 10 in
    /// refreshInventory.
    /// </summary>
    public UnityScript.Lang.Array inStock = new UnityScript.Lang.Array();

    /// <summary>
    /// These three fields hold components fetched by type name in Awake. They are used only through
    /// RuntimeServices calls, so members such as checkFlag, flag, progress or message are resolved
    /// at run time.
    /// </summary>
    public object system;

    public object recipeData;

    public object fieldGUI;

    /// <summary>
    /// Looks up the system, GUI and recipeData objects by name. When no object named system exists,
    /// the store's own GameObject is destroyed. When system exists, the GUI and recipeData lookups
    /// are dereferenced without a check, so those objects must exist too.
    /// </summary>
    public virtual void Awake() {
        if (UnityEngine.GameObject.Find("system")) {
            this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
            this.fieldGUI = UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI");
            this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        } else {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// Rebuilds inStock from scratch on each call. Without the showStore flag it offers a
    /// three-entry starter set. With the flag it offers a base list, adds every tier whose
    /// threshold progress exceeds, adds the conditional other entries and posts announcements. Both
    /// paths end by removing recipe entries for which getRecipe reports a truthy element 4.
    /// </summary>
    public virtual void setUpStock() {
        // Reset first, so that only tiers passed in this call can set it.
        this.currentUnlock = -1;
        if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"showStore"}))) {
            this.inStock.Clear();
            // Reallocated here, so any caps written before this call are lost. refreshInventory
            // relies on calling this method before it sets them.
            this.totalInventory = new int[4];
            // Starter set: one maker machine, five water items and the iceCube recipe. Each has
            // weight 10, so refreshInventory always places them while their shelf has room.
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "maker", 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "water", 5, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "iceCube", 1, 10}));
            {
                int i = 0;
                // After RemoveAt, the index is stepped back so the following increment revisits
                // the same slot, which now holds the next entry; without that, the entry after
                // each removed one would be skipped. Example: starter list [machine, item, recipe]
                // with the recipe removed at i = 2. i drops to 1, rises to 2, which equals the new
                // length 2, and the loop ends.
                while (i < (this.inStock).length) {
                    if ((RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "recipe"))) {
                        if (RuntimeServices.ToBool(RuntimeServices.GetSlice(RuntimeServices.Invoke(this.system, "getRecipe", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1})}), string.Empty, new object[] {4}))) {
                            this.inStock.RemoveAt(i);
                            i = i - 1;
                        }
                    }
                    i = i + 1;
                }
            }
        } else {
            // Sets unlockStore the first time this branch runs. Tiers 0 to 6 below also test that
            // flag alongside progress.
            if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"unlockStore"}, typeof(UnityEngine.MonoBehaviour));
            }
            this.inStock.Clear();
            this.totalInventory = new int[4];
            bool newProduct = false;
            // getProgress is invoked before progress is read, both for the log line and for every
            // tier comparison below.
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "getProgress", new object[] {}, typeof(UnityEngine.MonoBehaviour));
            UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "today\'s progress is:", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress")));
            // Base entries present whenever the store is shown. All weights here are 10, which a
            // roll of Random.value times 10 never exceeds, so each is placed whenever its shelf
            // has room.
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "water",  - 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "earth",  - 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "metal",  - 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "life",  - 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "lightning",  - 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "fire",  - 1, 10}));
            // Integer Random.Range excludes its maximum, so pushPad and maker get 3 to 5. Range(1,
            // 1) has equal bounds and returns 1.
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "pushPad", UnityEngine.Random.Range(3, 6), 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "maker", UnityEngine.Random.Range(3, 6), 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "returner", UnityEngine.Random.Range(1, 1), 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "casetteTape", 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "bluntPencil", 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "battery", 1, 10}));
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "harbalTea", 1, 10}));
            // The Returner announcement is two-stage. The first shown setup only records
            // checkReturner1. A later setup queues the two messages with texture 23 and records
            // checkReturner2, so they are not shown again.
            if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"checkReturner1"}))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"checkReturner1"}, typeof(UnityEngine.MonoBehaviour));
            } else {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"checkReturner2"}))) {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "wasteTime", new object[] {1}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {23}), "There is a new machine in the store called Returner!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {23}), "With a Returner, you can put items in the field back to the Inventory!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"checkReturner2"}, typeof(UnityEngine.MonoBehaviour));
                }
            }
            // Tier 0. Each tier opens when progress is strictly above its threshold, sets
            // newProduct if its own one-time flag is not yet set, adds its entries and records its
            // index in currentUnlock. Tiers are tested independently in ascending order. With
            // progress 0.5 and thresholds 0.1, 0.3, 0.6, tiers 0 and 1 both add stock and
            // currentUnlock ends at 1.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[0])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                // The flag name is newProduct followed by the tier number, here newProduct1.
                // Because the flag is then set, the shared announcement fires only the first time
                // each tier is reached.
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 1)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 1)}, typeof(UnityEngine.MonoBehaviour));
                }
                // A second returner entry beside the one in the base list. refreshInventory merges
                // entries with the same type and name, so once the first returner is shelved its
                // count becomes 2.
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "returner", UnityEngine.Random.Range(1, 1), 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "offPad", UnityEngine.Random.Range(1, 3), 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "onPad", UnityEngine.Random.Range(1, 3), 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "heliumGas", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "crocsShoes", 1, 10}));
                // One-time tutorial for the ON and OFF pads, gated by checkOnPad and shown with
                // message texture 24.
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"checkOnPad"}))) {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "wasteTime", new object[] {1}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {24}), "There is a new machine in the store called ON Pad & OFF Pad!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {24}), "With an ON Pad, you can activate multiple machines at once!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"checkOnPad"}, typeof(UnityEngine.MonoBehaviour));
                }
                // Overwritten by each later tier that also passes, so it ends at the highest index
                // whose check succeeded.
                this.currentUnlock = 0;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[1])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 2)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 2)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "countPad", UnityEngine.Random.Range(1, 3), 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "TP", 1, 10}));
                // One-time tutorial for the Count Pad, gated by checkCountPad and shown with
                // message texture 25.
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"checkCountPad"}))) {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "wasteTime", new object[] {1}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {25}), "There is a new machine in the store called Count Pad!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {25}), "With a Count Pad, you can limit how many items to be pushed!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"checkCountPad"}, typeof(UnityEngine.MonoBehaviour));
                }
                this.currentUnlock = 1;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[2])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 3)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 3)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"machine", "namePad", UnityEngine.Random.Range(1, 3), 10}));
                this.currentUnlock = 2;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[3])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 4)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 4)}, typeof(UnityEngine.MonoBehaviour));
                }
                // Item iceCube with count 20 and weight 7, so refreshInventory shelves it on about
                // 70 percent of rolls.
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "iceCube", 20, 7f}));
                this.currentUnlock = 3;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[4])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 5)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 5)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "gameBoy", 1, 10}));
                this.currentUnlock = 4;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[5])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 6)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 6)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "airGuiter", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "tassledCushion", 1, 10}));
                this.currentUnlock = 5;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[6])) && RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"unlockStore"}))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 7)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 7)}, typeof(UnityEngine.MonoBehaviour));
                }
                // Weight 8 gives these items roughly an 80 percent chance of being shelved on each
                // refresh.
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "logOfWood", 1, 8}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "toastedBread", 1, 8}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "siameseBanana", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "paintingOfDoraLina", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "3DTV", 1, 10}));
                this.currentUnlock = 6;
            }
            // Tiers 7 to 10 compare progress only and do not test the unlockStore flag.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[7]))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 8)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 8)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "lightBulb", 1, 8}));
                // crocsShoes is also a recipe in tier 0. refreshInventory merges only when both
                // type and name match, so the item and the recipe remain separate entries.
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "crocsShoes", 1, 8}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "giantAmoeba", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "wishingChair", 1, 10}));
                this.currentUnlock = 7;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[8]))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 9)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 9)}, typeof(UnityEngine.MonoBehaviour));
                }
                // Count drawn from 5 to 29 on each setup, since the integer maximum is excluded.
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "tomeOfGoodCheer", UnityEngine.Random.Range(5, 30), 8}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "fishCake", 1, 10}));
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"recipe", "spaceHeater", 1, 10}));
                this.currentUnlock = 8;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[9]))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 10)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 10)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "oil", UnityEngine.Random.Range(5, 30), 8}));
                this.currentUnlock = 9;
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "progress"), (this.unlockPercentage)[10]))) {
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {RuntimeServices.op_Addition("newProduct", 11)}))) {
                    newProduct = true;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {RuntimeServices.op_Addition("newProduct", 11)}, typeof(UnityEngine.MonoBehaviour));
                }
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"item", "radio", UnityEngine.Random.Range(5, 30), 8}));
                this.currentUnlock = 10;
            }
            // expandField is offered while the system's expandable value exceeds fieldWidth,
            // moreElectricity while electricityMax is below 400, and removeMeteorite always.
            // refreshInventory later sets the base prices of the first two.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "expandable"), UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "fieldWidth")))) {
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"other", "expandField", 1, 10}));
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "electricityMax"), 400))) {
                this.inStock.Add(new UnityScript.Lang.Array(new object[] {"other", "moreElectricity", 1, 10}));
            }
            this.inStock.Add(new UnityScript.Lang.Array(new object[] {"other", "removeMeteorite", 1, 10}));
            // One shared announcement covers all tiers newly reached in this call. The first time
            // only, it is followed by a four-message tip about checking wealth, guarded by
            // checkWealth.
            if (newProduct) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "wasteTime", new object[] {1}, typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {13}), "Check it out! There are new items in the store!"})}, typeof(UnityEngine.MonoBehaviour));
                if (!RuntimeServices.ToBool(RuntimeServices.Invoke(this.system, "checkFlag", new object[] {"checkWealth"}))) {
                    // A single Add call receives four message arrays, in display order.
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[] {new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {12}), "By the way, have you ever checked your wealth?"}), new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {12}), "You can check your wealth from menu"}), new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {11}), "The wealthier you are, the better products the Store will have"}), new UnityScript.Lang.Array(new object[] {RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[] {11}), "So don\'t forget to check!"})}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[] {"checkWealth"}, typeof(UnityEngine.MonoBehaviour));
                }
            }
            {
                int i = 0;
                // Unlike the starter branch, each recipe's count is first forced to 1. Recipes
                // whose getRecipe result has a truthy element 4 are then removed, using the same
                // step-back on the index.
                while (i < (this.inStock).length) {
                    if ((RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "recipe"))) {
                        // SetSlice with {2, 1} writes 1 into element 2, the count.
                        RuntimeServices.SetSlice(((this.inStock)[i]), string.Empty, new object[] {2, 1});
                        if (RuntimeServices.ToBool(RuntimeServices.GetSlice(RuntimeServices.Invoke(this.system, "getRecipe", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1})}), string.Empty, new object[] {4}))) {
                            this.inStock.RemoveAt(i);
                            i = i - 1;
                        }
                    }
                    i = i + 1;
                }
            }
        }
    }
    
    /// <summary>
    /// Regenerates the shelves. It rebuilds inStock, resets the four shelves and their caps, places
    /// each candidate by weighted roll, then prices every shelved entry. Nothing from a previous
    /// refresh is kept, because the shelves are cleared first.
    /// </summary>
    public virtual void refreshInventory() {
        UnityEngine.Debug.Log("ref");
        // Must run before the caps are written, since setUpStock replaces totalInventory with a
        // fresh array.
        this.setUpStock();
        this.inventory.Clear();
        // Creates exactly four empty shelves for indices 0 to 3. The caps written next use integer
        // Random.Range: 15 to 19 items, 10 to 14 recipes, and 15 each for machines and other.
        this.inventory.Add(new UnityScript.Lang.Array(), new object[] {new UnityScript.Lang.Array(), new UnityScript.Lang.Array(), new UnityScript.Lang.Array()});
        (this.totalInventory)[0] = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.Range(15, 20));
        (this.totalInventory)[1] = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.Range(10, 15));
        (this.totalInventory)[2] = 15;
        (this.totalInventory)[3] = 15;
        {
            for (int i = 0; i < (this.inStock).length; i++) {
                // Roll from 0 to 10 inclusive. The entry is placed only if the roll is at most its
                // weight, so weight 10 always passes, weight 8 about 80 percent and weight 7 about
                // 70 percent.
                float dice = UnityEngine.Random.value * 10;
                {
                    // The duplicate search covers all four shelves and ignores caps, so a matching
                    // entry is merged even when its shelf is already full.
                    System.Collections.IEnumerator groupEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.inventory);
                    while (groupEnumerator.MoveNext()) {
                        object group = groupEnumerator.Current;
                        {
                            System.Collections.IEnumerator entryEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(group);
                            UnityScript.Lang.UnityRuntimeServices.Update(groupEnumerator, group);
                            while (entryEnumerator.MoveNext()) {
                                object entry = entryEnumerator.Current;
                                // If an entry of the same type and name is already shelved, its
                                // count is added to the existing entry. The roll is then forced to
                                // 15, which is above every weight used, so no second shelf slot is
                                // created.
                                if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(entry, string.Empty, new object[] {1}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1})) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(entry, string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}))) {
                                    // Example: a returner with count 1 is already shelved and
                                    // another returner with count 1 arrives. The shelved count
                                    // becomes 2 and the roll becomes 15, so the check below fails
                                    // and no new entry is built.
                                    dice = 15;
                                    RuntimeServices.SetSlice(entry, string.Empty, new object[] {2, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(entry, string.Empty, new object[] {2}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {2}))});
                                    UnityScript.Lang.UnityRuntimeServices.Update(entryEnumerator, entry);
                                }
                            }
                        }
                    }
                }
                // Built as [type, name, count, niceName, icon, description], with the last three
                // fetched from system.getObject. The price is appended in the final pass.
                UnityScript.Lang.Array itemToAdd = new UnityScript.Lang.Array();
                // An entry goes to the shelf for its type only while that shelf holds fewer
                // entries than its cap. A full shelf skips the entry without notice, and because
                // inStock is walked in order, later entries are the ones dropped.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", dice, RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {3})))) {
                    // Shelf 0 takes items, 1 recipes, 2 machines and 3 other entries, matching the
                    // totalInventory indices.
                    if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "item")) {
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty((this.inventory)[0], "length"), (this.totalInventory)[0]))) {
                            itemToAdd.Add(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {2}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "niceName"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "icon"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "description"})});
                            UnityScript.Lang.UnityRuntimeServices.Invoke((this.inventory)[0], "Add", new object[] {itemToAdd}, typeof(UnityEngine.MonoBehaviour));
                        }
                    } else {
                        if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "recipe")) {
                            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty((this.inventory)[1], "length"), (this.totalInventory)[1]))) {
                                itemToAdd.Add(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {2}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "niceName"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "icon"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "description"})});
                                UnityScript.Lang.UnityRuntimeServices.Invoke((this.inventory)[1], "Add", new object[] {itemToAdd}, typeof(UnityEngine.MonoBehaviour));
                            }
                        } else {
                            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "machine")) {
                                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty((this.inventory)[2], "length"), (this.totalInventory)[2]))) {
                                    itemToAdd.Add(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {2}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "niceName"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "icon"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "description"})});
                                    UnityScript.Lang.UnityRuntimeServices.Invoke((this.inventory)[2], "Add", new object[] {itemToAdd}, typeof(UnityEngine.MonoBehaviour));
                                }
                            } else {
                                if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), "other")) {
                                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityScript.Lang.UnityRuntimeServices.GetProperty((this.inventory)[3], "length"), (this.totalInventory)[3]))) {
                                        itemToAdd.Add(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {2}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "niceName"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "icon"}), RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "description"})});
                                        UnityScript.Lang.UnityRuntimeServices.Invoke((this.inventory)[3], "Add", new object[] {itemToAdd}, typeof(UnityEngine.MonoBehaviour));
                                        if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "expandField")) {
                                            // Base price grows with fieldWidth as fieldWidth times
                                            // 700 times fieldWidth to the power 1.2. For width 10
                                            // that is 7000 times about 15.85, roughly 110,900,
                                            // before the final multiplier.
                                            RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.Invoke(this.system, "getOther", new object[] {"expandField"}), "GetComponent", new object[] {"other"}), "price", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 700), UnityEngine.Mathf.Pow(RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "fieldWidth")), 1.2f)));
                                        }
                                        if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {1}), "moreElectricity")) {
                                            // Base price is electricityMax times 15, so an
                                            // electricityMax of 300 gives 4500 before the final
                                            // multiplier.
                                            RuntimeServices.SetProperty(RuntimeServices.Invoke(RuntimeServices.Invoke(this.system, "getOther", new object[] {"moreElectricity"}), "GetComponent", new object[] {"other"}), "price", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "electricityMax"), 15));
                                        }
                                    }
                                } else {
                                    // Entries with any other type are logged as errors and not
                                    // shelved.
                                    UnityEngine.Debug.LogError(RuntimeServices.InvokeBinaryOperator("op_Addition", "unknown stock type: ", RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0})));
                                }
                            }
                        }
                    }
                }
            }
        }
        {
            // Runs after all shelves are filled. The price set for expandField or moreElectricity
            // above is therefore the base value multiplied here.
            for (int i = 0; i < (this.inventory).length; i++) {
                // Each shelved entry's price is its base price from getObject times a random
                // factor from 1.5 to 2, rounded to the nearest integer. A base price of 100 with
                // factor 1.73 becomes 173.
                for (int j = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", j, UnityScript.Lang.UnityRuntimeServices.GetProperty((this.inventory)[i], "length"))); j++) {
                    int price = UnityEngine.Mathf.RoundToInt(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.Invoke(this.system, "getObject", new object[] {RuntimeServices.GetSlice(RuntimeServices.GetSlice((this.inventory)[i], string.Empty, new object[] {j}), string.Empty, new object[] {0}), RuntimeServices.GetSlice(RuntimeServices.GetSlice((this.inventory)[i], string.Empty, new object[] {j}), string.Empty, new object[] {1}), "price"}), UnityEngine.Random.Range(1.5f, 2))));
                    // Appended as the entry's seventh element. Every refresh builds new entries,
                    // so prices never stack on an entry.
                    UnityScript.Lang.UnityRuntimeServices.Invoke(RuntimeServices.GetSlice((this.inventory)[i], string.Empty, new object[] {j}), "Add", new object[] {price}, typeof(UnityEngine.MonoBehaviour));
                }
            }
        }
    }
    
    /// <summary>
    /// Sums the weight, element 3, of every inStock entry whose type equals st, and returns 0 when
    /// none match. After a shown-store setup with no tier open, "item" matches the six base entries
    /// of weight 10 for a total of 60. The result reflects inStock as last built by setUpStock.
    /// </summary>
    public virtual float getSRT(string st) {
        float totalSRT = 0;
        {
            for (int i = 0; i < (this.inStock).length; i++) {
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {0}), st)) {
                    totalSRT = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", totalSRT, RuntimeServices.GetSlice((this.inStock)[i], string.Empty, new object[] {3})));
                }
            }
        }
        return totalSRT;
    }
    
    /// <summary>
    /// Removes entry b from shelf s (0 items, 1 recipes, 2 machines, 3 other). Later entries on
    /// that shelf shift down by one, so any index held for them must be adjusted after the call.
    /// </summary>
    public virtual void removeInventory(int s, int b) {
        UnityScript.Lang.UnityRuntimeServices.Invoke((this.inventory)[s], "RemoveAt", new object[] {b}, typeof(UnityEngine.MonoBehaviour));
    }
    
    public virtual void Main() {
    }
    
    /// <summary>
    /// Gives each instance its own empty inStock and inventory lists before Unity calls Awake.
    /// </summary>
    public storeData() {
        this.inventory = new UnityScript.Lang.Array();
        this.inStock = new UnityScript.Lang.Array();
    }
}
