/*
 * Keeps a physics body apart from nearby items and turns certain pairs of touching items into new
 * items. While a collider on the "items" layer overlaps this trigger, the attached body is pushed
 * away from it with a small random jolt. checkReaction then compares the body's own item name with
 * the other item's name. A matching pair removes one or both items through their "die" message and
 * spawns products, fetched by name from the scene's system object, at this trigger's position.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class rejector : MonoBehaviour
{
    /// <summary>
    /// Rigidbody that is pushed away from neighbours and whose item component takes part in
    /// reactions.
    /// </summary>
    public Rigidbody body;

    /// <summary>
    /// Item component of body, held untyped so its gameName and die members are reached through
    /// dynamic runtime calls.
    /// </summary>
    public object item;

    /// <summary>
    /// Component named "system" on the scene object named "system"; its getItem(name) supplies the
    /// prefabs spawned by reactions.
    /// </summary>
    public object system;

    public GameObject reaction;

    public virtual void Awake()
    {
        // Stops the body's own collider from registering in this trigger, so the rejector does not
        // repel or react with its own item.
        Physics.IgnoreCollision(this.body.collider, this.collider);
        this.item = this.body.gameObject.GetComponent("item");
        // Looked up once by name, so the system object must exist when this component awakens.
        this.system = GameObject.Find("system").GetComponent("system");
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Only objects on the "items" layer are repelled or checked; checkReaction reads their
        // item component without testing it for null.
        if (other.gameObject.layer == LayerMask.NameToLayer("items"))
        {
            Vector3 dir;
            dir = default(Vector3);
            // Unit vector from this trigger toward the other item; it is negated below, so the
            // body gets a push of magnitude 1 away from the item each step.
            dir = (other.transform.position - this.transform.position).normalized;
            this.body.AddForce(dir * (float)(-1));
            // Euler angles of a random rotation lie between 0 and 360 on each axis, so this adds a
            // jolt of up to 0.36 per axis, always in the non-negative direction.
            this.body.AddForce(Random.rotation.eulerAngles * 0.001f);
            // Runs on every physics step the overlap lasts, so a matching pair is checked again on
            // each step while both stay inside the trigger.
            this.checkReaction(other.gameObject);
        }
    }

    /// <summary>
    /// Picks a recipe by the body's own gameName, then tests the other item's gameName against the
    /// single partner that recipe accepts (two partners for heat). Names are compared with dynamic
    /// equality on the untyped components. The outer cases exclude each other, so one call applies
    /// at most one recipe.
    /// </summary>
    public virtual void checkReaction(GameObject other)
    {
        // Decides whether the reaction effect appears; only the two heat cases set it.
        bool react;
        react = false;
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "heat"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "water"))
            {
                // Heat meeting water: only the heat item dies, and the water item is left in
                // place.
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                react = true;
            }
            else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "iceCube"))
            {
                // Heat meeting an ice cube: both items die and three water items spawn, all at
                // this trigger's position.
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"water"}), typeof(Object)), this.transform.position, Quaternion.identity);
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"water"}), typeof(Object)), this.transform.position, Quaternion.identity);
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"water"}), typeof(Object)), this.transform.position, Quaternion.identity);
                react = true;
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "flatulentRose"))
        {
            // Each remaining recipe follows one pattern: the partner dies, the body's own item
            // dies, and one named product from system.getItem appears here, with no reaction
            // effect.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "tassledCushion"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"doubleRainbow"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "fishCake"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "computer"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"carnivourousBroccoli"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "dangerousChemical"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "airGuiter"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"magicalGenie\'sLamp"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "wishingChair"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "giantAmoeba"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"goldenUnicorn"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "complexCircuitry"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "paintingOfDoraLina"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"mightyRedPanda"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "tassledCushion"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "airGuiter"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"lumpOfCoal"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.item, "gameName"), "terrifiedOnigiri"))
        {
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(other.GetComponent("item"), "gameName"), "3DTV"))
            {
                other.gameObject.SendMessage("die");
                UnityRuntimeServices.Invoke(this.item, "die", new object[]{}, typeof(MonoBehaviour));
                Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.Invoke(this.system, "getItem", new object[]{"bacon"}), typeof(Object)), this.transform.position, Quaternion.identity);
            }
        }
        if (react)
        {
            // Spawned after the items have been told to die, at the rejector's position rather
            // than the partner's.
            Object.Instantiate(this.reaction, this.transform.position, Quaternion.identity);
        }
    }

    public virtual void Main()
    {
    }
}
