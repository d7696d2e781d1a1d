/// <summary>
/// Pushes items that land on the pad along its forward axis at a speed of pushForce, and keeps a
/// short memory of recent items so that a polling sweep skips what it already handled. activate
/// clears that memory, sets working and starts checkAround. checkAround reruns every 3 s and sends
/// only unseen colliders into OnTriggerEnter, the same path the physics trigger uses. Each push
/// charges the machine and plays a sound at most once per 0.4 s. While the storage button is
/// hidden, each push also schedules flag, which advances a tutorial by one step per call.
/// </summary>
[System.Serializable]
public class pushPad : UnityEngine.MonoBehaviour {
    public float pushForce;
    public bool working;
    public bool initiate;
    public UnityEngine.GameObject model;
    /// <summary>
    /// Holds at most four items, and adding a fifth drops the oldest, so an item pushed five items
    /// ago counts as new to checkAround again.
    /// </summary>
    public UnityScript.Lang.Array recognized;
    /// <summary>
    /// Stays true for 0.4 s after the sound plays, so pushes that arrive together produce one
    /// sound.
    /// </summary>
    public bool lockNnyu;
    public object system;
    public object fieldGUI;
    public UnityEngine.GameObject arrow;
    public pushPad() {
        recognized = new UnityScript.Lang.Array();
    }
    public void Awake() {
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
        this.fieldGUI = UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI");
    }
    public void Start() {
        UnityEngine.GameObject arrowInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.arrow, transform.position, transform.rotation);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "blocking", true);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(arrowInstance.GetComponent("arrow"), "maxLength", pushForce);
        arrowInstance.transform.parent = transform;
    }
    public void OnTriggerEnter(UnityEngine.Collider other) {
        if (working) {
            UnityEngine.GameObject item = null;
            if (other.gameObject.layer == UnityEngine.LayerMask.NameToLayer("items")) {
                if (other.gameObject.rigidbody.isKinematic) return;
                gameObject.SendMessage("charge");
                item = other.gameObject;
                recognized.Add(item);
                if (recognized.length > 4) recognized.RemoveAt(0);
                item.transform.position = transform.position + UnityEngine.Vector3.up * 0.3f;
                item.rigidbody.velocity = UnityEngine.Vector3.zero;
                UnityEngine.Vector3 direction = transform.TransformDirection(UnityEngine.Vector3.forward);
                item.SendMessage("applyMomentum", direction * pushForce);
                item.SendMessage("resetLife");
                model.animation.Play("push");
                CancelInvoke("checkAnimation");
                Invoke("checkAnimation", 1.3f);
                sayNnyu();
                // flag is cancelled and rescheduled on each push, so only the push that ends a 0.5
                // s quiet spell actually runs it.
                if (!Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "showStorageButton"))) {
                    CancelInvoke("flag");
                    Invoke("flag", 0.5f);
                }
            }
        }
    }
    public void sayNnyu() {
        if (!lockNnyu) {
            UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "playSE", new object[]{"nnyu", transform.position}, typeof(UnityEngine.MonoBehaviour));
            lockNnyu = true;
            Invoke("unlockNnyu", 0.4f);
        }
    }
    public void unlockNnyu() {
        lockNnyu = false;
    }
    public void flag() {
        // Each call advances one step: first showStorageC01, then C02, then C04 together with the
        // reward, the messages and showStorageButton. Once showStorage is set in that last step,
        // later calls do nothing, and no step runs while timeScale is not 1.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "checkFlag", new object[]{"showStorage"})) && UnityEngine.Time.timeScale == 1) {
            if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "checkFlag", new object[]{"showStorageC01"}))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[]{"showStorageC01"}, typeof(UnityEngine.MonoBehaviour));
            } else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "checkFlag", new object[]{"showStorageC02"}))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[]{"showStorageC02"}, typeof(UnityEngine.MonoBehaviour));
            } else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "checkFlag", new object[]{"showStorageC04"}))) {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.fieldGUI, "reward", new object[0], typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[]{"showStorageC04"}, typeof(UnityEngine.MonoBehaviour));
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "showStorageButton", true);
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.fieldGUI, "message"), "Add", new object[]{
                    new UnityScript.Lang.Array(new object[]{Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{7}), "Hmm...Rain water might be useful if I carry them to somewhere."}),
                    new UnityScript.Lang.Array(new object[]{Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{7}), "But I probably need more Push Pads."}),
                    new UnityScript.Lang.Array(new object[]{Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{3}), "Click 'Inventory' button to open my Inventory."}),
                    new UnityScript.Lang.Array(new object[]{Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{5}), "Click the middle tab in the Storage Window."}),
                    new UnityScript.Lang.Array(new object[]{Boo.Lang.Runtime.RuntimeServices.GetSlice(this.fieldGUI, "messageTexture", new object[]{4}), "Click 'Push Pad' to take more Push Pads out."})
                }, typeof(UnityEngine.MonoBehaviour));
                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.fieldGUI, "realtimeMessage", "Click 'Inventory' button at the right bottom corner" + "\nClick on the middle tab\nthen click 'Push Pad' button at the top");
                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "flag"), "Add", new object[]{"showStorage"}, typeof(UnityEngine.MonoBehaviour));
            }
        }
    }
    public void checkAnimation() {
        if (working) model.animation.Play("active"); else model.animation.Play("idle");
    }
    public void activate() {
        // Clearing the memory lets items already sitting on the pad be pushed again at once.
        recognized = new UnityScript.Lang.Array();
        working = true;
        checkAround();
    }
    public void deactivate() {
        working = false;
        // The checkAround loop keeps rescheduling after this, but OnTriggerEnter ignores every
        // collider while working is false.
        model.animation.Play("idle");
    }
    public void checkAround() {
        // Cancelling any pending call keeps a single loop running even when activate is called
        // again.
        CancelInvoke("checkAround");
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(transform.position, 0.7f);
        foreach (UnityEngine.Collider collider in colliders) {
            bool isNew = true;
            foreach (object known in recognized) {
                // A collider is skipped if its object matches any of the up to four remembered
                // items.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(known, collider.gameObject)) isNew = false;
            }
            if (isNew) OnTriggerEnter(collider);
        }
        Invoke("checkAround", 3f);
    }
}
