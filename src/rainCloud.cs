/// <summary>
/// Acts as a temporary rain source with a countdown. activate sets count to 15 and shows it on both
/// text meshes, and after 6 s getRain emits one drop every 2 s until count reaches zero, then calls
/// die. Each drop is either water or gold water, the gold chance rising with every water drop, and
/// each is flagged fresh and parented under items. die and beginDay both destroy the cloud, but
/// only die plays the particle, removes the place from fieldGUI and asks sunLight to delay its next
/// spawn by 10.
/// </summary>
[System.Serializable]
public class rainCloud : UnityEngine.MonoBehaviour {
    public bool working;
    public bool initiate;
    public UnityEngine.GameObject model;
    public UnityEngine.TextMesh textm;
    public UnityEngine.TextMesh textmd;
    /// <summary>
    /// Set to 20 in the constructor but reset to 15 by activate, so a started cloud gives 15 drops.
    /// </summary>
    public int count;
    public UnityEngine.ParticleEmitter deathParticle;
    /// <summary>
    /// Counts the water drops since the last gold one; the gold chance is noGold times 0.15.
    /// </summary>
    public int noGold;
    public object system;
    public object recipeData;
    public rainCloud() {
        count = 20;
    }
    public void Awake() {
        if (UnityEngine.GameObject.Find("system")) {
            this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
            this.recipeData = UnityEngine.GameObject.Find("recipeData").GetComponent("recipeData");
        } else UnityEngine.Object.Destroy(gameObject);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(GetComponent("machine"), "customInfo"), "Add", new object[]{"storage"}, typeof(UnityEngine.MonoBehaviour));
    }
    public void Start() {
        textmd.font.material.color = new UnityEngine.Color(0.2f, 0.05f, 0.05f);
        textm.font.material.color = new UnityEngine.Color(1f, 1f, 1f);
    }
    public void beginDay() {
        UnityEngine.Object.Destroy(gameObject);
    }
    public void getRain() {
        if (count > 0) {
            emitRain();
            Invoke("getRain", 2f);
        } else die();
    }
    public void activate() {
        count = 15;
        textm.text = count + string.Empty;
        textmd.text = textm.text;
        working = true;
        model.animation.Play("idle");
        Invoke("getRain", 6f);
    }
    public void deactivate() {
        working = false;
        model.animation.Play("idle");
        CancelInvoke("getRain");
    }
    public void emitRain() {
        UnityEngine.GameObject drop = null;
        // noGold starts at 0, so the first drop is always water. After 3 water drops the chance is
        // 45%, and after 7 it is 105%, which makes a gold drop certain.
        if (UnityEngine.Random.value < noGold * 0.15f) {
            UnityEngine.Object goldPrefab = (UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[]{"item", "goldWater", "object"});
            drop = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(goldPrefab, transform.position + UnityEngine.Vector3.up * -1f, UnityEngine.Random.rotation);
            noGold = 0;
        } else {
            UnityEngine.Object waterPrefab = (UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getObject", new object[]{"item", "water", "object"});
            drop = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(waterPrefab, transform.position + UnityEngine.Vector3.up * -1f, UnityEngine.Random.rotation);
            noGold = noGold + 1;
        }
        drop.transform.parent = UnityEngine.GameObject.Find("items").transform;
        Boo.Lang.Runtime.RuntimeServices.SetProperty(drop.GetComponent("item"), "fresh", true);
        count = count - 1;
        textm.text = count + string.Empty;
        textmd.text = textm.text;
    }
    public void die() {
        UnityEngine.Object.Instantiate(deathParticle, transform.position, UnityEngine.Quaternion.identity);
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("GUI").GetComponent("fieldGUI"), "removePlace", new object[]{gameObject}, typeof(UnityEngine.MonoBehaviour));
        UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("sunBall").GetComponent("sunLight"), "delaySpawn", new object[]{10}, typeof(UnityEngine.MonoBehaviour));
        UnityEngine.Object.Destroy(gameObject);
    }
}
