using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {
	public List<AudioClip> audioClip = new List<AudioClip>();  
	public static int[]toto = new int[10];
    AudioSource audioSource;    


	// Use this for initialization
	void Start () {
		audioSource = this.gameObject.AddComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {

		for (int z = 0; z <= 9; z++) {
			if (toto [z] == 1) {
				audioSource.PlayOneShot (audioClip [z]);
				toto [z] = 0;
			}

		}
	
	}
}
