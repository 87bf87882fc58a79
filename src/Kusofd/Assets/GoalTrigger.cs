/*
 * Destroys any non-Player object that enters this trigger, spawns an effect 3 units above the
 * trigger, plays clip 1, adds one to Score and Combo, and asks Controller to refresh.
 */
using UnityEngine;

public class GoalTrigger : MonoBehaviour {
	public GameObject Prefab;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.CompareTag ("Player")) {


		} else {
			Destroy(other.gameObject);
            GameObject effect = Instantiate(Prefab, transform.position , Quaternion.identity);


			Vector3 pos = effect.transform.position;
			pos.y += 3;
			effect.transform.position = pos;
				
 
		SoundPlayer.Requests [1] = 1;
			Controller.Score += 1;
			Controller.Combo += 1;
			Controller.RefreshPending = 1;


		}
	}
}
