/*
 * Plays queued sounds: any script sets Requests[i] to 1, and the next Update plays audioClip[i]
 * once and clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {
	public List<AudioClip> audioClip = new List<AudioClip>();  
	public static int[]Requests = new int[10];
    AudioSource audioSource;    


	// Use this for initialization
	void Start () {
		audioSource = this.gameObject.AddComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {

		for (int i = 0; i < Requests.Length; i++) {
			if (Requests [i] == 1) {
				// audioClip needs an entry for each requested index.
				audioSource.PlayOneShot (audioClip [i]);
				Requests [i] = 0;
			}

		}
	
	}
}
