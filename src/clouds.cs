/*
 * Spawns cloud instances as children of this transform. setUpClouds removes existing children,
 * fills the span fieldWidth*10 with jittered, evenly spaced clouds and starts makeCloud, which
 * adds one cloud beyond the right edge every spawnRate seconds and reschedules itself. Each
 * cloud's flatCloud speed is set from cloudSpeed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class clouds : MonoBehaviour
{
    public GameObject cloud;
    public float spawnRate;
    public float cloudSpeed;
    public object system;

    public virtual void Awake()
    {
        this.system = GameObject.Find("system").GetComponent("system");
    }

    public virtual void setUpClouds()
    {
        foreach (object item in this.transform)
        {
            object child = UnityRuntimeServices.GetProperty(item, "gameObject");
            UnityEngine.Object.Destroy((UnityEngine.Object)((child is UnityEngine.Object) ? child : RuntimeServices.Coerce(child, typeof(UnityEngine.Object))));
        }
        // The count matches steady-state density: with fieldWidth 5, cloudSpeed 2 and spawnRate 5,
        // the span is 50, a crossing takes 25 seconds, giving 5 clouds spaced 10 apart.
        float crossTime = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 10), this.cloudSpeed));
        float count = crossTime / this.spawnRate;
        float spacing = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 10), count));
        // With a fractional count the float comparison runs one extra pass, e.g. 4.2 gives 5
        // clouds.
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.cloud, this.transform.position, Quaternion.Euler(0, -180, 0));
            Vector3 position = obj.transform.position;
            // Each cloud is shifted up to 80% of the spacing either way.
            position.x = i * spacing + Random.Range(spacing * -0.8f, spacing * 0.8f);
            obj.transform.position = position;
            position = obj.transform.position;
            // The integer overload excludes 1, so the offset is -1 or 0.
            position.y = obj.transform.position.y + Random.Range(-1, 1);
            obj.transform.position = position;
            obj.transform.localScale = obj.transform.localScale * Random.Range(0.7f, 1.3f);
            RuntimeServices.SetProperty(obj.GetComponent("flatCloud"), "speed", this.cloudSpeed);
            obj.transform.parent = this.transform;
        }
        this.Invoke("makeCloud", this.spawnRate);
    }

    public virtual void makeCloud()
    {
        // Cancelling keeps repeated setUpClouds calls from leaving several spawn chains.
        this.CancelInvoke("makeCloud");
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.cloud, this.transform.position, Quaternion.Euler(0, -180, 0));
        Vector3 position = obj.transform.position;
        // New clouds start 10 to 19 units past the span's right edge.
        position.x = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 10), Random.Range(10, 20)));
        obj.transform.position = position;
        position = obj.transform.position;
        position.y = obj.transform.position.y + Random.Range(-3, 3);
        obj.transform.position = position;
        position = obj.transform.position;
        position.z = obj.transform.position.z + Random.Range(-2, 2);
        obj.transform.position = position;
        obj.transform.localScale = obj.transform.localScale * Random.Range(0.7f, 1.8f);
        RuntimeServices.SetProperty(obj.GetComponent("flatCloud"), "speed", this.cloudSpeed * Random.Range(0.8f, 1.2f));
        obj.transform.parent = transform;
        Invoke("makeCloud", spawnRate);
    }
}
