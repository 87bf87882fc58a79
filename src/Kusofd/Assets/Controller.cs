/*
 * Drives the falling-object game: while not stopped it counts time and, each interval, moves
 * itself to a random x and spawns a prefab there. Other scripts signal it by setting static ints
 * such as RefreshPending, LifeChanged or miss to 1, and Update reacts by redrawing score, combo or
 * life icons and clearing the flag. When lives run out, LifeSet starts the timed chain GameEnd
 * then ShowResult, which ends with GameOver = 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Controller : MonoBehaviour {
	public GameObject kusoPrefab;
	public GameObject LifeP;
	public GameObject LifeITI;
	public float timeOut;
	private float timeElapsed;
	public Text[] MenuTxt;
	public GameObject[] Obj;
	public static int RefreshPending;
    public static int miss;
    public static int Score;
	public static int HiScore;
	public static int Combo;
	public static int Life;
	public static int LifeChanged;
	public static int GameOver;
	public static int Stopped;
	public static int HardStarted;

	// Use this for initialization
	void Start () {
		GameOver = 0;
		Score = 0;
		HiScore = PlayerPrefs.GetInt("HiScorePP", 0);
		Combo = 0;
        Refresh();
		Life = 3;
		LifeSet ();
		MenuTxt [1].text = "HiScore:" + HiScore.ToString ();

		// With the score-0 interval of 3 s, the first drop comes 0.5 s after Player clears
		// Stopped.
		timeElapsed = 2.5f;
		Stopped = 1;



	
	}
	
	// Update is called once per frame
	void Update () {
		if (Player.HardMode == 1 && HardStarted == 1) {
			HardStarted = 0;
			HiScore = PlayerPrefs.GetInt("HiScorePPH", 0);
			MenuTxt [1].text = "HiScore:" + HiScore.ToString ();
		}
		if (Stopped == 0) {
			timeElapsed += Time.deltaTime;

			if (timeElapsed >= timeOut) {
				timeElapsed = 0;
				if (Life > 0) {
					DropKuso ();
				}


			}

		}
		if (RefreshPending == 1) {
			Refresh ();
		}
		if (LifeChanged == 1) {
			// Life icons destroy themselves while LifeChanged is 1, so the flag is cleared first
			// and the icons are rebuilt 0.02 s later.
			Invoke ("ClearLifeChanged",0f);
			Invoke ("LifeSet", 0.02f);
		}
		if (miss == 1) {
			ResetCombo ();



		}

	
	}

	private void DropKuso(){
		int random = UnityEngine.Random.Range (1, 91);

		// Range(1, 91) gives 1 to 90, and integer division makes x run from 0 to -18; for example,
		// 47 gives x = -9.
		float x = -1*(random/5);

		transform.position = new Vector3 (x, 17, 0);



		Invoke ("SpawnKuso", 0.2f);


	}

	private void SpawnKuso(){
		Instantiate(kusoPrefab, transform.position , Quaternion.identity);


	}


	private void Refresh(){
		RefreshPending = 0;


		// Score 20 takes the >10 branch: 50 + 40 = 90, so gravity is (0, -90, 0).
		if (Score > 80) {
			Physics.gravity = new Vector3 (0, -1*(146+(Score-80)*0.1f), 0);

		} else if (Score > 60 || Player.HardMode == 1) {
			Physics.gravity = new Vector3 (0, -1*(140+(Score-60)*0.3f), 0);

		} else if (Score > 30) {
			Physics.gravity = new Vector3 (0, -1*(110+(Score-30)*1.0f), 0);

		} else if (Score > 10) {
			Physics.gravity = new Vector3 (0, -1*(50+(Score*2)), 0);

		} else {
			Physics.gravity = new Vector3 (0, -1*(30+(Score*4)), 0);
		}

		if (Score > 10) {
			// Score 5 gives 3 - 0.35 = 2.65 s, and Score 20 gives 2.5 - 0.4 = 2.1 s; from Score 95
			// on, the 0.6 s floor holds.
			timeOut = 2.5f - (Score * 0.02f);
		} else {
			timeOut = 3 - (Score * 0.07f);
		
		}
		if (timeOut < 0.6f) {

			timeOut = 0.6f;
		}

		// Hard mode overwrites both values after the floor is applied, so Score 50 gives a 0.55 s
		// interval.
		if (Player.HardMode == 1) {
			Physics.gravity = new Vector3 (0, -1*(70+(Score*0.1f)), 0);
			timeOut = 0.7f - (Score * 0.003f);
		}

		MenuTxt [0].text = "Score:" + Score.ToString ();
		if (Score > 0) {
			iTween.ShakePosition (Obj [0], iTween.Hash ("x", 0, "y", 0.5, "time", 0.5f));

		}
		// Only the shown record changes here; GameEnd saves it.
		if (Score > HiScore) {
			HiScore = Score;
			MenuTxt [1].text = "HiScore:" + HiScore.ToString ();

			iTween.ShakePosition (Obj [1], iTween.Hash ("x", 0, "y", 0.5, "time", 0.5f));
		}
		MenuTxt [2].text = "Combo:" + Combo.ToString ();
		iTween.ShakePosition (Obj [2], iTween.Hash ("x", 0, "y", 0.5, "time", 0.5f));

	}

    private void ResetCombo()
    {

		miss = 0;
		Combo = 0;
		MenuTxt [2].text = "Combo:" + Combo.ToString ();
		iTween.ShakePosition (Obj [2], iTween.Hash ("x", 0.5, "y", 0, "time", 0.5f));


    }

	private void ClearLifeChanged(){
		
		LifeChanged = 0;

	}

	private void LifeSet(){

		// Icons step 1.9 right and 0.21 up per life, so icon 1 sits at -18.1, -1.49 from LifeITI.
		if (Life > 20) {
			Life = 20;
		
		}

		for (int i = 1; i <= Life; i++) {
			GameObject life = Instantiate (LifeP, transform.position, Quaternion.identity);
			life.transform.SetParent (LifeITI.transform, false);
			life.transform.position = LifeITI.transform.position;

			Vector3 pos = life.transform.position;
			pos.x += ((float)(i*1.9)-20f);
			pos.y += ((float)(i*0.21)-1.7f);
			life.transform.position = pos;
		} 

		if (Life <= 0) {
			Obj [3].SetActive (false);
			Obj [10].SetActive (false);
			Invoke ("GameEnd", 0.8f);
		
		}
		





	}

	private void GameEnd(){
		if (Player.HardMode == 1) {
			// Each mode has its own record key, and Obj[5] shows only on a new record.
			if(Score > PlayerPrefs.GetInt("HiScorePPH", 0)){
				Debug.Log (Score);
				PlayerPrefs.SetInt("HiScorePPH", Score);

				Obj [5].SetActive (true);
			} else {
				Obj [5].SetActive (false);
			}

		} else {
			if(Score > PlayerPrefs.GetInt("HiScorePP", 0)){
				Debug.Log (Score);
				PlayerPrefs.SetInt("HiScorePP", Score);

				Obj [5].SetActive (true);
			} else {
				Obj [5].SetActive (false);
			}
		}

		Obj [6].SetActive (true);
		Obj [7].SetActive (true);

		iTween.ScaleTo (Obj [7], iTween.Hash ("x", 1f, "y", 2f, "delay", 0.01f, "time", 0.3f));
		iTween.RotateTo (Obj [7], iTween.Hash ("z", 34, "delay", 0.1f, "time", 0.3f));

		iTween.ShakePosition (Obj [6], iTween.Hash ("x", 0.5, "y", 0.4, "time", 0.5f));

		// The GameOver = 1 set by ShowResult unlocks Player's restart, share and reset keys.
		Invoke ("ShowResult", 0.3f);
		Invoke ("GameEndSound", 0.2f);
	}

	private void GameEndSound(){
		SoundPlayer.Requests [4] = 1;

	}
	private void ShowResult(){
		Obj [6].SetActive (false);
		Obj [4].SetActive (true);

		if (Player.HardMode == 1) {
			Obj [11].SetActive (true);
		}

		MenuTxt [3].text = "Score:" + Score.ToString();

		iTween.ShakePosition (Obj [8], iTween.Hash ("x", 15, "y", 15, "delay", 0.01f, "time", 0.4f));

		GameOver = 1;




	}
}
