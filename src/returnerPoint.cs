/// <summary>
/// Carries one picked item along the point transform's animation and then files it away. Start
/// turns off the item's physics, snaps it to point and parents it there, then schedules putBack for
/// just after the clip ends. putBack adds one to storage under the item's gameName if the stored
/// count is below maxStorage. Otherwise it frees the item and throws it with a random force of 500.
/// The marker destroys itself in either case.
/// </summary>
[System.Serializable]
public class returnerPoint : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject pickedObj;
    public UnityEngine.Transform point;
    public object system;
    public void Start() {
        pickedObj.rigidbody.active = false;
        pickedObj.transform.position = point.position;
        pickedObj.transform.parent = point;
        Invoke("putBack", point.animation.clip.length + 0.01f);
    }
    public void putBack() {
        object stored = Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "searchStorage", new object[]{UnityScript.Lang.UnityRuntimeServices.GetProperty(pickedObj.GetComponent("item"), "gameName"), "count"});
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", stored, UnityScript.Lang.UnityRuntimeServices.GetProperty(this.system, "maxStorage")))) {
            if (pickedObj.GetComponent("item")) UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "addStorage", new object[]{"item", UnityScript.Lang.UnityRuntimeServices.GetProperty(pickedObj.GetComponent("item"), "gameName"), 1}, typeof(UnityEngine.MonoBehaviour));
        } else {
            pickedObj.rigidbody.active = true;
            pickedObj.transform.parent = null;
            pickedObj.transform.localScale = UnityEngine.Vector3.one;
            pickedObj.rigidbody.AddForce(UnityEngine.Random.rotation * UnityEngine.Vector3.forward * 500f);
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
