/*
 * Simulates a leaf that flutters down and breaks into fruit items when it lands. Each frame it
 * applies lift along its own up axis, scaled by how level it lies. It eases its spin toward a
 * torque target that updateTorque picks anew every second, keeps a flat shadow under it, and
 * clamps its position inside the field. Landing, through a real collision or by dropping to y 0.1,
 * spawns fruit and a particle effect once. A leaf that never lands is destroyed after 15 seconds.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class sunLeaf : MonoBehaviour
{
    public float angleDif;

    /// <summary>
    /// Sign applied to lift and torque: 1 while the leaf faces up, -1 while it is flipped.
    /// </summary>
    public int up;

    public float force;

    public float torque;

    public Vector3 torqueVec;

    public object system;

    public Transform shadow;

    public GameObject deathParticle;

    public bool deathLock;

    public sunLeaf()
    {
        this.up = 1;
    }

    public virtual void Start()
    {
        this.system = GameObject.Find("system").GetComponent("system");
        this.transform.rotation = Random.rotation;
        this.Invoke("updateTorque", 1);
        Object.Destroy(this.gameObject, 15);
    }

    public virtual void Update()
    {
        this.angleDif = Vector3.Angle(Vector3.up, this.transform.up);
        if (!(this.angleDif <= 90))
        {
            this.up = -1;
            // Mirrors the tilt of a flipped leaf, so 120 degrees becomes 60 and angleDif stays
            // within 0 to 90.
            this.angleDif = 90 - (this.angleDif - 90);
        }
        else
        {
            this.up = 1;
        }
        float angEffect;
        // Near 1 when level (angleDif 0 gives 1 to 1.11) and near 0 on edge (angleDif 90 gives 0
        // to 0.11), so a tilted leaf gets less lift.
        angEffect = (90 - this.angleDif + Random.value * 10) / 90;
        // Multiplying by up makes a flipped leaf push along -transform.up, which points upward, so
        // lift works in either orientation.
        this.rigidbody.AddForce(this.transform.up.normalized * angEffect * this.force * (float)this.up);
        // Torque changes by at most Time.deltaTime per frame, so each new target blends in instead
        // of snapping.
        this.rigidbody.constantForce.torque = Vector3.MoveTowards(this.rigidbody.constantForce.torque, this.torqueVec, Time.deltaTime);
        if (!(this.transform.position.y > 0.1f))
        {
            // Covers landings that produce no collision; deathLock keeps this from spawning fruit
            // a second time.
            this.OnCollisionEnter();
        }
        this.shadow.position = this.transform.position;
        Vector3 shadowPos = this.shadow.position;
        shadowPos.y = 0.36f;
        this.shadow.position = shadowPos;
        Quaternion shadowRot = this.shadow.rotation;
        shadowRot.eulerAngles = new Vector3(-90, 0, 0);
        this.shadow.rotation = shadowRot;
        Vector3 pos = this.transform.position;
        pos.z = Mathf.Clamp(this.transform.position.z, -5, 5);
        this.transform.position = pos;
        pos = this.transform.position;
        // The upper x bound is fieldWidth * 12 - 6, computed dynamically; for example, a
        // fieldWidth of 2 allows x up to 18.
        pos.x = Mathf.Clamp(this.transform.position.x, -6, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 12), 6)));
        this.transform.position = pos;
    }

    public virtual void updateTorque()
    {
        // Clears any pending call before the next one is scheduled below, so only one chain of
        // timed calls stays active.
        this.CancelInvoke("updateTorque");
        Vector3 torqueDirection;
        torqueDirection = this.transform.up.normalized;
        torqueDirection = new Vector3(torqueDirection.z + Random.value * 10, Random.value * 20, torqueDirection.x * -1 + Random.value * 10);
        this.torqueVec = torqueDirection * this.torque * (float)this.up;
        this.Invoke("updateTorque", 1);
    }

    public virtual void OnCollisionEnter()
    {
        if (this.deathLock)
        {
            return;
        }
        this.deathLock = true;
        int fruitnum;
        // Integer Range excludes its upper bound, giving 1 to 3 fruit.
        fruitnum = Random.Range(1, 4);
        for (var i = 0; i < fruitnum; i = checked(i + 1))
        {
            object fruit;
            fruit = Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getObject", new object[]{"item", "life", "object"}), typeof(Object)), this.transform.position + Vector3.up * Random.value, Quaternion.identity);
            // Each spawned fruit's item component is flagged fresh.
            RuntimeServices.SetProperty(RuntimeServices.Invoke(fruit, "GetComponent", new object[]{"item"}), "fresh", true);
        }
        // Adds an extra shyLife fruit with a 10 percent chance.
        if (!(Random.value >= 0.1f))
        {
            object fruit;
            fruit = Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getObject", new object[]{"item", "shyLife", "object"}), typeof(Object)), this.transform.position + Vector3.up * Random.value, Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(fruit, "GetComponent", new object[]{"item"}), "fresh", true);
        }
        Object.Instantiate(this.deathParticle, this.transform.position, Quaternion.identity);
        Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
