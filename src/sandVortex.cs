/*
 * Runs a short-lived vortex that pulls nearby items to its centre and turns each one into an earth
 * item. It lasts 60 seconds while spinning its top and scrolling its bottom texture, shrinks to
 * nothing during its last two seconds, and is destroyed when time runs out or when beginDay is
 * received.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class sandVortex : MonoBehaviour
{
    public float life;

    public GameObject model;

    public GameObject bottom;

    public Transform top;

    public Vector2 offset;

    public object system;

    public virtual void Start()
    {
        this.system = GameObject.Find("system").GetComponent("system");
        this.life = 60;
    }

    public virtual void beginDay()
    {
        Object.Destroy(this.gameObject);
    }

    public virtual void Update()
    {
        this.top.Rotate(Vector3.up * 10 * Time.deltaTime, Space.World);
        if (!(this.life <= 0))
        {
            this.offset.y = Time.time * 0.2f;
            this.bottom.renderer.material.SetTextureOffset("_MainTex", this.offset);
            if (!(this.life >= 2))
            {
                // Scale equals life / 2 once life drops below 2, so life 1 gives half size and the
                // model reaches zero as life runs out.
                this.model.transform.localScale = Vector3.one * this.life / 2;
            }

            this.life -= Time.deltaTime;
        }
        else
        {
            Object.Destroy(this.gameObject);
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Earth items are skipped, so the earth spawned here is not pulled in and converted again.
        if ((bool)other.GetComponent("item") && !RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "earth"))
        {
            Vector3 dir;
            dir = this.transform.position - other.transform.position;
            Vector3 dirnorm;
            dirnorm = dir.normalized;
            other.rigidbody.AddForce(dirnorm * 2);
            // Within 0.3 units of the centre the item is replaced: an earth item appears 0.3 above
            // its position and the original is told to die.
            if (!(dir.magnitude >= 0.3f))
            {
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"earth"}), typeof(Object)), other.transform.position + Vector3.up * 0.3f, Quaternion.identity);
                other.gameObject.SendMessage("die");
            }
        }
    }

    public virtual void Main()
    {
    }
}
