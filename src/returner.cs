/// <summary>
/// Sends items that reach it back to storage. Each new item in the items layer charges the machine
/// and spawns a returnerPoint, which is handed the item and the system, set to face away from the
/// item, and left to finish the job. A list of the last 20 items handled stops trigger events and
/// the checkAround sweep from handling one item twice. The sweep starts 0.5 s after activate and
/// repeats every 3 s within a 0.4 radius.
/// </summary>
[System.Serializable]
public class returner : UnityEngine.MonoBehaviour {
    public object machine;
    public bool working;
    public UnityEngine.GameObject pickedObj;
    public UnityEngine.GameObject model;
    public UnityScript.Lang.Array recognized;
    public UnityEngine.GameObject returnerPoint;
    public object system;
    public object recipeData;
    public returner() {
        recognized = new UnityScript.Lang.Array();
    }
    public void Awake() {
        if (UnityEngine.GameObject.Find("system")) {
            this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
            this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        } else UnityEngine.Object.Destroy(gameObject);
        this.machine = gameObject.GetComponent("machine");
    }
    public void OnTriggerEnter(UnityEngine.Collider other) {
        // The system reference is null when Awake found no system object, and then no item is
        // handled.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(this.system) || !working) return;
        pickedObj = other.gameObject;
        if (UnityEngine.LayerMask.LayerToName(pickedObj.layer) == "items") {
            bool isNew = true;
            foreach (object known in recognized) {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(known, pickedObj)) isNew = false;
            }
            if (isNew) {
                recognized.Add(pickedObj);
                // With 20 entries already held, a 21st item removes the oldest.
                if (recognized.length > 20) recognized.RemoveAt(0);
                gameObject.SendMessage("charge");
                UnityEngine.GameObject point = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.returnerPoint, transform.position, UnityEngine.Quaternion.identity);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(point.GetComponent("returnerPoint"), "pickedObj", pickedObj);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(point.GetComponent("returnerPoint"), "system", this.system);
                point.transform.LookAt(pickedObj.transform.position);
                // LookAt points the marker at the item, and adding 180 turns it to face the
                // opposite way; an item due north gives yaw 0, which becomes 180.
                float yaw = point.transform.rotation.eulerAngles.y + 180;

                UnityEngine.Quaternion rotation = point.transform.rotation;
                UnityEngine.Vector3 euler = rotation.eulerAngles;
                euler.y = yaw;
                rotation.eulerAngles = euler;
                point.transform.rotation = rotation;

                // Pitch and roll are zeroed after the yaw, so the marker stays level even when the
                // item sits higher or lower than the returner.
                rotation = point.transform.rotation;
                euler = rotation.eulerAngles;
                euler.x = 0;
                rotation.eulerAngles = euler;
                point.transform.rotation = rotation;

                rotation = point.transform.rotation;
                euler = rotation.eulerAngles;
                euler.z = 0;
                rotation.eulerAngles = euler;
                point.transform.rotation = rotation;
            }
        }
    }
    public void activate() {
        Invoke("checkAround", 0.5f);
        working = true;
    }
    public void deactivate() {
        model.animation.Play("idle");
        // The checkAround loop goes on rescheduling, but OnTriggerEnter returns at once while
        // working is false.
        working = false;
    }
    public void checkAround() {
        CancelInvoke("checkAround");
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(transform.position, 0.4f);
        foreach (UnityEngine.Collider collider in colliders) {
            bool isNew = true;
            foreach (object known in recognized) {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(known, collider.gameObject)) isNew = false;
            }
            if (isNew) OnTriggerEnter(collider);
        }
        Invoke("checkAround", 3f);
    }
}
