/*
 * Reads keys each frame: while Controller is stopped, z starts normal mode and k starts hard mode
 * with six lives. During play, the arrow keys move the object and x or z tilts it, and after the
 * result screen, keys restart, share or clear records. Mode and life changes go through
 * Controller's static flags rather than through calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class Player : MonoBehaviour
{
	public GameObject[] Obj;
	public static int HardMode;
	private const float Gravity = 0;
	public float gravityScale;
	private int sharing;

    public float speed = 10f;

    void Start()
    {

		transform.Rotate(new Vector3(0,0,-10));
		sharing = 0;
    }

    // Update is called once per frame
    void Update()
    {


		// The start keys are checked only while Stopped is 1, so z later serves to rotate instead.
		if(Input.GetKey("z") & (Controller.Stopped == 1)){
			HardMode = 0;
			SoundPlayer.Requests [0] = 1;
			Controller.RefreshPending = 1;
			Controller.Stopped = 0;
			Obj [0].SetActive (false);



			
		}
		else if(Input.GetKey("k")& (Controller.Stopped == 1)){

			HardMode = 1;
			// LifeChanged makes Controller rebuild the icons for the six lives.
			Controller.Life = 6;
			Controller.LifeChanged = 1;
			Controller.RefreshPending = 1;
			SoundPlayer.Requests [4] = 1;
			Controller.Stopped = 0;
			Controller.HardStarted = 1;

			Obj [0].SetActive (false);
			Obj [2].SetActive (false);
			Obj [1].SetActive (true);
			Obj [3].SetActive (true);
			Obj [4].SetActive (true);

		} else {
			
			iTween.ShakePosition (Obj [0], iTween.Hash ("x", 0.05, "y", 0.05, "delay", 0.01f, "time", 100.1f));
		}
		if (Controller.Life > 0 && Controller.GameOver < 1 && Controller.Stopped == 0) {
			if (Input.GetKey ("left")) {
				// Moves 40 units per second, and only while x is inside ±22.
				if (transform.position.x > -22) {
					transform.position += new Vector3 (-40 * Time.deltaTime, 0, 0);
				}

			}
			if (Input.GetKey ("right")) {

				if (transform.position.x < 22) {
					transform.position += new Vector3 (40 * Time.deltaTime, 0, 0);
				}
			}
			if (Input.GetKey ("x")) {

				transform.Rotate (new Vector3 (0, 0, -60 * Time.deltaTime));

			}
			if (Input.GetKey ("z")) {

				transform.Rotate (new Vector3 (0, 0, 60 * Time.deltaTime));

			}
			if (Input.GetKey ("escape")) {
				SoundPlayer.Requests [0] = 1;
			
				// GameOver = 10 blocks both input blocks until the scene reloads 0.2 s later.
				Controller.GameOver = 10;
				Invoke ("Restart", 0.2f);

				
		
			}

		}


		if (Controller.GameOver == 1) {

			if (Input.GetKey ("escape")||Input.GetKey("z") || Input.GetKey ("k")) {
				SoundPlayer.Requests [0] = 1;

				Controller.GameOver = 10;
				Invoke ("Restart", 0.2f);



			}
			if (Input.GetKey ("enter") || Input.GetKey ("return")) {
				
				// GetKey fires on every frame the key is held, so the sharing flag allows one
				// share page per second.
				if(sharing == 0){
					sharing = 1;
				SoundPlayer.Requests [0] = 1;
				Invoke ("Tweet", 0.2f);
					Invoke ("EndSharing", 1f);

				}
			}
			if (Input.GetKey ("delete")) {
				
				// Clears both stored records, but the shown HiScore stays the same until the scene
				// reloads.
				PlayerPrefs.SetInt("HiScorePP", 0);
				PlayerPrefs.SetInt("HiScorePPH", 0);

			}
		
		}


			









    }
	private void Restart(){
		// Reloads scene index 0, where Controller.Start resets the game state.
		SceneManager.LoadScene(0);
	}
	private void Tweet(){
		if (HardMode==1) {
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("激ムズ！スタイリッシュクソゲー『KUSO BOUNDS』(GekiKusoMado) Score[ " + Controller.Score + " ] http://game-site.example/ #KUSO_BOUNDS"));

		}
		else{
			
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("激ムズ！スタイリッシュクソゲー『KUSO BOUNDS』 Score[ " + Controller.Score + " ] http://game-site.example/ #KUSO_BOUNDS"));
		}
	}

	private void EndSharing(){
		sharing = 0;
	}


}
