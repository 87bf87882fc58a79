using UnityEngine;

public class ParticleCleanup : MonoBehaviour {

	ParticleSystem particle; 

	// Use this for initialization
	void Start () {
		particle = GetComponent<ParticleSystem>();  
		
	}
	
	// Update is called once per frame
	void Update () {
		// Needs a ParticleSystem on the same object. A looping system keeps playing and is never
		// removed.
		if(particle.isPlaying == false){
			Destroy (this.gameObject);
		}
		
	}
}
