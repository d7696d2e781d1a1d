/*
 * Lets a coconut absorb water items that hit it. It destroys each water item and shows a particle
 * burst, and on the third water it spawns one to four fresh shyLife items from system and destroys
 * itself. The start rotation gets a random yaw.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class coconut : MonoBehaviour
{
    public GameObject deathParticle;
    public object system;
    public bool deathLock;
    public int waterInside;

    public virtual void Start()
    {
        float a = Random.value * 360;
        Quaternion b = transform.rotation;
        Vector3 c = b.eulerAngles;
        c.y = a;
        b.eulerAngles = c;
        transform.rotation = b;
        system = GameObject.Find("system").GetComponent("system");
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        // deathLock ignores further hits once the threshold is reached while destruction is
        // pending.
        if (deathLock)
        {
            return;
        }
        Collider a = col.collider;
        // Only objects on the items layer whose item gameName equals water count.
        if (a.gameObject.layer == LayerMask.NameToLayer("items") && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(a.GetComponent("item"), "gameName"), "water"))
        {
            waterInside++;
            a.SendMessage("die");
            UnityEngine.Object.Instantiate(deathParticle, transform.position, Quaternion.identity);
            if (waterInside >= 3)
            {
                deathLock = true;
                // The integer overload excludes 5, giving 1 to 4 spawns.
                int count = Random.Range(1, 5);
                for (int i = 0; i < count; i++)
                {
                    object prefab = RuntimeServices.Invoke(system, "getObject", new object[] { "item", "shyLife", "object" });
                    if (!(prefab is UnityEngine.Object))
                    {
                        prefab = RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object));
                    }
                    // Each spawn is raised by a random 0..1 units.
                    object spawned = UnityEngine.Object.Instantiate((UnityEngine.Object)prefab, transform.position + Vector3.up * Random.value, Quaternion.identity);
                    if (!(spawned is GameObject))
                    {
                        spawned = RuntimeServices.Coerce(spawned, typeof(GameObject));
                    }
                    GameObject life = (GameObject)spawned;
                    RuntimeServices.SetProperty(life.GetComponent("item"), "fresh", true);
                }
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
