[System.Serializable]
public partial class namePad : UnityEngine.MonoBehaviour {
    public float pushForce;
    public bool working;
    public bool initiate;
    /// <summary>
    /// Lowercase letters matched against item names, padded with blanks to three characters by
    /// applyInitial, shown on both text meshes and saved per slot.
    /// </summary>
    public string initial;
    public string init;
    public UnityEngine.TextMesh textm;
    public UnityEngine.TextMesh textmd;
    public UnityEngine.GameObject model;
    /// <summary>
    /// Held as object and reached only through property and method lookups by name at runtime;
    /// Awake sets these from the scene objects named system, GUI and recipeData.
    /// </summary>
    public object system;
    public object fieldGUI;
    public object recipeData;
    public UnityEngine.GameObject arrow;
    public UnityEngine.Vector2 windowVector;
    public UnityEngine.Rect windowRect;
    /// <summary>
    /// Text typed in the window, capped at three characters by the text field, and applied only
    /// when the window is closed.
    /// </summary>
    public string namePadInit;
    public namePad() {
        initial = string.Empty;
        windowVector = UnityEngine.Vector2.zero;
        namePadInit = string.Empty;
    }
    public void Awake() {
        // Without a system object the pad removes itself; Destroy takes effect after the current
        // update, so the machine registration below still runs.
        if (UnityEngine.GameObject.Find("system")) {
            this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
            this.fieldGUI = UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI");
            this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        } else UnityEngine.Object.Destroy(gameObject);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(GetComponent("machine"), "customInfo"), "Add", new object[]{"storage"}, typeof(UnityEngine.MonoBehaviour));
    }
    public void Start() {
        textm.text = initial;
        textmd.text = initial;
        textmd.font.material.color = new UnityEngine.Color(0.2f, 0.05f, 0.05f);
        textm.font.material.color = new UnityEngine.Color(1f, 1f, 1f);
        windowRect = new UnityEngine.Rect(0f, 0f, 160f, 200f);
        // Registers a "Set Name" button with the machine, whose entry carries window as the draw
        // callback and a 200 by 120 rect.
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(GetComponent("machine"), "buttons"), "Add", new object[]{new UnityScript.Lang.Array(new object[]{"window", "Set Name", new System.Action<UnityEngine.Rect>(window), new UnityEngine.Rect(0f, 0f, 200f, 120f)})}, typeof(UnityEngine.MonoBehaviour));
        // The arrow is created once, set to blocking with its length equal to pushForce, and
        // parented so it turns with the pad.
        UnityEngine.GameObject arrowInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.arrow, transform.position, transform.rotation);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "blocking", true);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "maxLength", pushForce);
        arrowInstance.transform.parent = transform;
    }
    public void openWindow() {
        windowVector = UnityEngine.Vector2.zero;
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Type up to three first letters of the name of the item to be pushed." + "\ne.g. water=wat");
        // Id 3 is the same window id that window passes to GUI.Window, so the name window is the
        // one that gets focus.
        UnityEngine.GUI.FocusWindow(3);
    }
    public void closeWindow() {
        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", null);
        // Closing commits whatever was typed, and an empty field becomes three blanks, which match
        // every item.
        applyInitial(namePadInit);
    }
    public void window(UnityEngine.Rect rec) {
        windowRect = rec;
        UnityEngine.GUI.Window(3, windowRect, new UnityEngine.GUI.WindowFunction(doWindow), "The first 3 letters?");
    }
    public void doWindow(int id) {
        // The 60-wide field is centred horizontally: with a 200-wide rect its left edge is at 100
        // - 30 = 70.
        namePadInit = UnityEngine.GUI.TextField(new UnityEngine.Rect(windowRect.width * 0.5f - 30, windowRect.height * 0.5f - 65, 60f, 25f), namePadInit, 3);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f, windowRect.height - 40, 60f, 30f), "Apply")) {
            closeWindow();
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "showWindow", false);
        }
    }
    public void checkAnimation() {
        // Runs 1.3 s after a push, so the model goes to active or idle according to working at
        // that moment.
        if (working) model.animation.Play("active"); else model.animation.Play("idle");
    }
    public void OnTriggerEnter(UnityEngine.Collider other) {
        if (working && other.gameObject.layer == UnityEngine.LayerMask.NameToLayer("items")) {
            // Only items whose name starts with the letters set (the padding blanks aside) are pushed.
            if (other.gameObject.rigidbody.isKinematic || !allLower(other.gameObject.name).StartsWith(initial.TrimEnd())) return;
            gameObject.SendMessage("charge");
            UnityEngine.GameObject item = other.gameObject;
            // The item is lifted 0.3 above the pad and its velocity cleared, so every push starts
            // from rest at the same spot.
            item.transform.position = transform.position + UnityEngine.Vector3.up * 0.3f;
            item.rigidbody.velocity = UnityEngine.Vector3.zero;
            UnityEngine.Vector3 direction = transform.TransformDirection(UnityEngine.Vector3.forward);
            item.SendMessage("applyMomentum", direction * pushForce);
            item.SendMessage("resetLife");
            model.animation.Play("push");
            // Cancelling first means a burst of pushes leaves one pending switch back, 1.3 s after
            // the last push.
            CancelInvoke("checkAnimation");
            Invoke("checkAnimation", 1.3f);
        }
    }
    public void activate() {
        working = true;
        // Items already resting on the pad when it is switched on raise no trigger event, so a 0.3
        // radius sweep sends them through the same check.
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(transform.position, 0.3f);
        foreach (UnityEngine.Collider collider in colliders) OnTriggerEnter(collider);
    }
    public void deactivate() {
        working = false;
    }
    public void applyInitial(string st) {
        // Example: "W" becomes "w", padded to "w  ", while "Wat" stays "wat". allLower returns
        // null for both null and empty input, so those two become three blanks.
        initial = allLower(st);
        if (initial == null) initial = "   ";
        while (initial.Length < 3) initial = initial + " ";
        textm.text = initial;
        textmd.text = initial;
        textm.font.material.color = new UnityEngine.Color(1f, 0.8f, 0.8f);
        textmd.font.material.color = new UnityEngine.Color(0.2f, 0.05f, 0.05f);
    }
    public string allLower(string st) {
        string result = null;
        if (st == null) return result;
        // Starting from null, the first concatenation yields a one-character string; for an empty
        // string the loop never runs and null is returned.
        foreach (char letter in st) result = result + toLow(letter);
        return result;
    }
    public char toLow(char st) {
        string upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        string lower = "abcdefghijklmnopqrstuvwxyz";
        char result = st;
        // Only the 26 ASCII capitals are mapped, and any other character, accented capitals
        // included, comes back unchanged.
        for (int i = 0; i < upper.Length; i++) if (upper[i] == st) {
            result = lower[i];
            break;
        }
        return result;
    }
    public void save() {
        // The save key is the three coordinates joined with "_" and the save slot, so pads at
        // (1,0,2) and (2,0,1) keep their own keys, in each slot.
        string key = (transform.position.x + "_" + transform.position.y + "_" + transform.position.z) + "namePad" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "currentSave");
        UnityEngine.PlayerPrefs.SetString(key + "initial", initial);
        // working is stored through the system's SetBoolean rather than PlayerPrefs, and load
        // reads it back through GetBoolean under the same key.
        UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "SetBoolean", new object[]{key + "working", working}, typeof(UnityEngine.MonoBehaviour));
    }
    public void load() {
        // The key must be built exactly as in save; otherwise the lookup misses and PlayerPrefs
        // returns its empty default, which matches every item.
        string key = (transform.position.x + "_" + transform.position.y + "_" + transform.position.z) + "namePad" + UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "currentSave");
        initial = UnityEngine.PlayerPrefs.GetString(key + "initial");
        working = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "GetBoolean", new object[]{key + "working"}, typeof(UnityEngine.MonoBehaviour)));
    }
}
