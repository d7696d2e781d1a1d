/*
 * Animates water in steps: the normal map and main texture offsets advance at different rates, and
 * each tile starts with a random time and facing.
 */
using UnityEngine;
[System.Serializable]
public class water : MonoBehaviour
{
    public Vector2 offset;
    public Vector2 currentOffset;
    public Vector2 currentOffsetDif;
    public float time;
    
    public virtual void Start (){
    
    time = Random.value;
        
        // The integer Random.Range returns 0, 1 or 2, so the tile faces 0, 180 or 360 degrees.
        float axis = 180 * Mathf.Round(Random.Range(0, 3));
        Quaternion q = transform.rotation;

        Vector3 euler = q.eulerAngles;
        euler.y = axis;
        q.eulerAngles = euler;

        transform.rotation = q;
    }

    public virtual void Update (){
    time += Time.deltaTime;
        // Offsets step by 0.0625; for example time 0.3 gives Round(2) times 0.0625, an offset of
        // 0.125.
        currentOffset.y = Mathf.Round(time/0.15f) *0.0625f;
        currentOffsetDif.y = Mathf.Round(time/0.17f) *0.0625f;
        
        if(time > 1000) time = Random.value;
        
        renderer.material.SetTextureOffset("_BumpMap", currentOffset);
        renderer.material.SetTextureOffset("_MainTex", currentOffsetDif);
    }
}
