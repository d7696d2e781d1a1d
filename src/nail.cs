/*
 * A nail that reacts to items landing on it. When it spawns it takes a random yaw. Each item that
 * enters its trigger is flung upward and sideways, while the nail sinks 0.34 units and spawns a
 * particle effect. A lock then blocks further reactions for 1.5 seconds. Once the nail has sunk to
 * a y of -1 or lower, it spawns eight metal items above itself and destroys itself.
 */
using System;

[System.Serializable]
public class nail : UnityEngine.MonoBehaviour
{
    public bool deathLock;
    public UnityEngine.GameObject deathParticle;
    public bool downLock;
    public object system;
    public nail()
    {
    }
    public virtual void Start()
    {
        // The rotation is read, changed and written back whole because Transform.rotation returns
        // a copy of the value.
        UnityEngine.Quaternion rotation = this.transform.rotation;
        UnityEngine.Vector3 angles = rotation.eulerAngles;
        angles.y = UnityEngine.Random.value * 360;
        rotation.eulerAngles = angles;
        this.transform.rotation = rotation;
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // downLock blocks repeat hits for 1.5 seconds after each sink, and deathLock blocks them
        // for as long as it is set.
        if (this.deathLock || this.downLock)
            return;
        // Only colliders whose object carries an item component cause a reaction.
        if ((bool)((UnityEngine.Object)other.gameObject.GetComponent("item")))
        {
            // Random.Range with integer arguments returns a value from -300 to 299.
            other.rigidbody.AddForce(UnityEngine.Vector3.right * (float)UnityEngine.Random.Range(-300, 300));
            other.rigidbody.AddForce(UnityEngine.Vector3.up * 300);
            float newY = this.transform.position.y - 0.34f;
            UnityEngine.Vector3 pos = this.transform.position;
            pos.y = newY;
            this.transform.position = pos;
            this.downLock = true;
            Invoke("unlock", 1.5f);
            UnityEngine.Object.Instantiate(this.deathParticle, this.transform.position, UnityEngine.Quaternion.identity);
            // For example, starting at y 0, hits take the nail to -0.34, -0.68 and then -1.02, so
            // the third hit breaks it; the check runs after the sink, so the breaking hit still
            // flings the item and shows the particle.
            if (!(this.transform.position.y > -1))
            {
                for (int x = 0; x < 8; x++)
                {
                    object prefab = Boo.Lang.Runtime.RuntimeServices.Invoke(this.system, "getItem", new object[]{
                                        "metal"
                                    });
                    if (!(prefab is UnityEngine.Object))
                        prefab = Boo.Lang.Runtime.RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object));
                    // Every piece is placed at the same spot, 2 units above the nail.
                    object instance = UnityEngine.Object.Instantiate((UnityEngine.Object)prefab, this.transform.position + 2 * UnityEngine.Vector3.up, UnityEngine.Quaternion.identity);
                    if (!(instance is UnityEngine.GameObject))
                        instance = Boo.Lang.Runtime.RuntimeServices.Coerce(instance, typeof(UnityEngine.GameObject));
                    UnityEngine.GameObject metal = (UnityEngine.GameObject)instance;
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(metal.GetComponent("item"), "fresh", true);
                }
                // Destroying the object also drops the pending unlock call, since Invoke does not
                // fire on a destroyed behaviour.
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
    public virtual void unlock()
    {
        this.downLock = false;
    }
    public virtual void Main()
    {
    }
}
