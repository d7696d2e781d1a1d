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
        // Existing clouds are cleared so the field can be repopulated, for example after
        // fieldWidth changes.
        foreach (object item in this.transform)
        {
            object child = UnityRuntimeServices.GetProperty(item, "gameObject");
            UnityEngine.Object.Destroy((UnityEngine.Object)((child is UnityEngine.Object) ? child : RuntimeServices.Coerce(child, typeof(UnityEngine.Object))));
        }
        // Spawned clouds are spaced at cloudSpeed*spawnRate. With fieldWidth 9, cloudSpeed 3 and
        // spawnRate 5, crossing takes 30 s, giving 6 clouds 15 units apart. This spacing matches
        // the stream that makeCloud then continues.
        float crossTime = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), (object)10), (object)this.cloudSpeed));
        float count = crossTime / this.spawnRate;
        float spacing = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), (object)10), (object)count));
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.cloud, this.transform.position, Quaternion.Euler(0, -180, 0));
            // Jitter of up to 80% of the spacing keeps clouds from lining up evenly.
            float num = i * spacing + Random.Range(spacing * -0.8f, spacing * 0.8f);
            Vector3 vector = obj.transform.position;
            vector.x = num;
            obj.transform.position = vector;
            float num3 = obj.transform.position.y + Random.Range(-1, 1);
            vector = obj.transform.position;
            vector.y = num3;
            obj.transform.position = vector;
            obj.transform.localScale = obj.transform.localScale * Random.Range(0.7f, 1.3f);
            RuntimeServices.SetProperty(obj.GetComponent("flatCloud"), "speed", (object)this.cloudSpeed);
            obj.transform.parent = this.transform;
        }
        // Starts the steady stream once the sky is pre-filled.
        this.Invoke("makeCloud", this.spawnRate);
    }

    public virtual void makeCloud()
    {
        // Cancelling keeps a single spawn loop even if setUpClouds runs again.
        this.CancelInvoke("makeCloud");
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.cloud, this.transform.position, Quaternion.Euler(0, -180, 0));
        // New clouds appear 10 to 19 units past the right end of the field, out of view, with
        // varied height, depth, size and speed.
        object obj2 = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), (object)10), (object)Random.Range(10, 20));
        Vector3 vector3 = obj.transform.position;
        vector3.x = RuntimeServices.UnboxSingle(obj2);
        obj.transform.position = vector3;
        float d = obj.transform.position.y + Random.Range(-3, 3);
        Vector3 vector = obj.transform.position;
        vector.y = d;
        obj.transform.position = vector;
        float num = obj.transform.position.z + Random.Range(-2, 2);
        Vector3 vector2 = obj.transform.position;
        vector2.z = num;
        obj.transform.position = vector2;
        obj.transform.localScale = obj.transform.localScale * Random.Range(0.7f, 1.8f);
        RuntimeServices.SetProperty(obj.GetComponent("flatCloud"), "speed", (object)(this.cloudSpeed * Random.Range(0.8f, 1.2f)));
        obj.transform.parent = transform;
        Invoke("makeCloud", spawnRate);
    }
}
