/// <summary>
/// While switched on, checks every 4 s whether the sunLight component reports rain. If it does, it
/// spawns one water item a unit below the catcher, parented under items, and shows the water model;
/// otherwise it hides that model. activate finds sunLight and runs the first check after 2 s, and
/// deactivate cancels the pending check and hides the water.
/// </summary>
[System.Serializable]
public class rainCatcher : UnityEngine.MonoBehaviour {
    public bool working;
    public bool initiate;
    public UnityEngine.GameObject model;
    public object sunlight;
    public UnityEngine.GameObject water;
    public object system;
    public object recipeData;
    public void Awake() {
        if (UnityEngine.GameObject.Find("system")) {
            this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
            this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        } else UnityEngine.Object.Destroy(gameObject);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(GetComponent("machine"), "customInfo"), "Add", new object[]{"storage"}, typeof(UnityEngine.MonoBehaviour));
    }
    public void catchRain() {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(sunlight, "rainy"))) {
            UnityEngine.Debug.Log("rain");
            emitRain();
            this.water.renderer.enabled = true;
        } else this.water.renderer.enabled = false;
        Invoke("catchRain", 4f);
    }
    public void activate() {
        working = true;
        // sunlight is looked up here rather than in Awake, so catchRain relies on activate having
        // run first.
        sunlight = UnityEngine.GameObject.Find("sunBall").GetComponent("sunLight");
        model.animation.Play("active");
        Invoke("catchRain", 2f);
    }
    public void deactivate() {
        working = false;
        model.animation.Play("idle");
        CancelInvoke("catchRain");
        this.water.renderer.enabled = false;
    }
    public void emitRain() {
        UnityEngine.Debug.Log("emitRain");
        UnityEngine.Object prefab = (UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[]{"item", "water", "object"});
        // The prefab comes from the system's getObject lookup by category, name and kind, and each
        // drop gets a random rotation.
        UnityEngine.GameObject drop = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab, transform.position + UnityEngine.Vector3.up * -1f, UnityEngine.Random.rotation);
        drop.transform.parent = UnityEngine.GameObject.Find("items").transform;
    }
}
