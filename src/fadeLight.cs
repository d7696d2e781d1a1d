/*
 * Fades a light linearly from its starting intensity to zero over fadeSeconds, then destroys its
 * GameObject.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[Serializable]
public class fadeLight : MonoBehaviour
{
    public float fadeSeconds;
    public float initial;
    public float initialIntensity;

    public virtual void Start()
    {
        this.initial = this.fadeSeconds;
        this.initialIntensity = this.light.intensity;
    }

    public virtual void Update()
    {
        // Intensity is set before the countdown, so the last frame reaches zero or below.
        this.light.intensity = (this.initialIntensity * (this.fadeSeconds / this.initial));
        this.fadeSeconds -= Time.deltaTime;
        if (this.light.intensity <= 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        return;
    }
}
