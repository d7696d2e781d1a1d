/*
 * Lines up one copy of every entry in the system's items list along the x axis, and moves this
 * object steadily along x. Copies start at x = 9 and step by 1, so the item at index 3 sits at x =
 * 12. They are made kinematic so that physics leaves them where they were placed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class showcase : MonoBehaviour
{
    public object system;

    public virtual void Start()
    {
        this.system = GameObject.Find("system").GetComponent("system");
        for (var i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.system, "items"), "length"))); i = checked(i + 1))
        {
            GameObject tempobj;
            tempobj = (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(Object.Instantiate((Object)Boo.Lang.Runtime.RuntimeServices.Coerce(RuntimeServices.GetSlice(this.system, "items", new object[]{i}), typeof(Object)), new Vector3(checked(i + 9), 0, 0), Quaternion.identity), typeof(GameObject));
            tempobj.rigidbody.isKinematic = true;
        }
    }

    public virtual void Update()
    {
        Vector3 pos = this.transform.position;
        // Moves 4 units per second, independent of frame rate.
        pos.x = this.transform.position.x + Time.deltaTime * 4;
        this.transform.position = pos;
    }

    public virtual void Main()
    {
    }
}
