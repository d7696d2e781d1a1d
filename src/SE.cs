/*
 * Plays one named sound effect with a slightly random pitch and volume, then destroys its own
 * object, so each instance serves a single playSE call.
 */
using System;
using UnityEngine;

public class SE : MonoBehaviour {
	
	public AudioClip[] sound;
	public String[] soundName;
	public dynamic system;
	
	public void Awake() {
		system = GameObject.Find("system").GetComponent("system");
	}
	
	public void playSE(String str) {
		// When muted nothing plays and the object goes at once.
		if(system.mute) { Destroy(this.gameObject); return; }
		for(var i=0; i<sound.Length; i++)
			if(str==soundName[i]) audio.clip = sound[i];
		// Pitch ends between 0.9 and 1.1, and volume between 0.9 and 1.
		audio.pitch = 1 + UnityEngine.Random.Range(-0.1f,0.1f);
		audio.volume = 1 - UnityEngine.Random.Range(0f,0.1f);
		audio.Play();
		Destroy(this.gameObject, audio.clip.length + 0.1f);
	}
}
