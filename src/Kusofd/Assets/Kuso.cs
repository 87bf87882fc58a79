using UnityEngine;

public class Kuso : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Leaving view counts as a miss and costs one life.
		if(GetComponent<Renderer>().isVisible == false){
			SoundPlayer.Requests [3] = 1;
            Controller.miss = 1;
            Controller.Life -= 1;
			Controller.LifeChanged = 1;
			Destroy (this.gameObject);
            }
		// Once lives run out, every remaining piece clears itself.
		if (Controller.Life <= 0) {
			Destroy (this.gameObject);
		}
	}
	void OnCollisionEnter (Collision col)
	{
		SoundPlayer.Requests [0] = 1;

	}
}
