/// <summary>
/// Pushes every collider that enters its trigger, with no working, layer or kinematic check. The
/// object is lifted 0.3 above the pad, stopped, and given momentum along the pad's forward axis
/// scaled by pushForce. The push animation and sound play, and the model returns to active or idle
/// 1.3 s later.
/// </summary>
[System.Serializable]
public class pushPadOP : UnityEngine.MonoBehaviour {
    public float pushForce;
    public bool working;
    public bool initiate;
    public UnityEngine.GameObject model;
    public object system;
    public void Start() {
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
    }
    public void OnTriggerEnter(UnityEngine.Collider other) {
        UnityEngine.GameObject item = other.gameObject;
        item.transform.position = transform.position + UnityEngine.Vector3.up * 0.3f;
        item.rigidbody.velocity = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 direction = transform.TransformDirection(UnityEngine.Vector3.forward);
        item.SendMessage("applyMomentum", direction * pushForce);
        model.animation.Play("push");
        CancelInvoke("checkAnimation");
        Invoke("checkAnimation", 1.3f);
        UnityScript.Lang.UnityRuntimeServices.Invoke(this.system, "playSE", new object[]{"nnyu", transform.position}, typeof(UnityEngine.MonoBehaviour));
    }
    public void checkAnimation() {
        if (working) model.animation.Play("active"); else model.animation.Play("idle");
    }
}
