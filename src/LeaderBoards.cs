/*
 * Keeps a five-place high-score table in PlayerPrefs and ends the round when the player's battery
 * runs out. Start loads the names and scores and hides both panels. Once the battery reaches zero,
 * Update disables driving, shows the final score and keeps the car still.
 * LeaderboardsButtonPressed then places the typed nick and score into the table and GameEnd writes
 * it back. tryAgainButtonPressed reloads the scene to play again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;

public class LeaderBoards : MonoBehaviour {

	public GameObject player;
	public Text nickText01;
	public Text nickText02;
	public Text nickText03;
	public Text nickText04;
	public Text nickText05;

	[Space(10f)]
	public Text scoreText01;
	public Text scoreText02;
	public Text scoreText03;
	public Text scoreText04;
	public Text scoreText05;

	[Space(10f)]

	public GameObject leaderboards;

	[Space(10f)]

	public GameObject endGameScene;

	public Text scoreText;

	public InputField inputField;

	string playerNick;
	bool doOnce;
	public GameObject button;

	BatteryController batteryController;
	ScoreMenager scoreMenager;
	CarController carController;
	CarUserControl carUserControl;
	CarAudio carAudio;

	Rigidbody rb;

	// Use this for initialization
	void Start () {

		doOnce = true;

		batteryController = player.GetComponent<BatteryController> ();
		scoreMenager = player.GetComponent<ScoreMenager> ();
		carController = player.GetComponent<CarController> ();
		carUserControl = player.GetComponent<CarUserControl> ();
		carAudio = player.GetComponent<CarAudio> ();

		rb = player.GetComponent<Rigidbody> ();

		// The keys here must match those written in GameEnd; a missing entry shows as a blank name
		// and a score of 0.
		nickText01.text = PlayerPrefs.GetString ("nickText01", " ");
		nickText02.text = PlayerPrefs.GetString ("nickText02", " ");
		nickText03.text = PlayerPrefs.GetString ("nickText03", " ");
		nickText04.text = PlayerPrefs.GetString ("nickText04", " ");
		nickText05.text = PlayerPrefs.GetString ("nickText05", " ");

		scoreText01.text = PlayerPrefs.GetInt ("scoreText01", 0).ToString ();
		scoreText02.text = PlayerPrefs.GetInt ("scoreText02", 0).ToString ();
		scoreText03.text = PlayerPrefs.GetInt ("scoreText03", 0).ToString ();
		scoreText04.text = PlayerPrefs.GetInt ("scoreText04", 0).ToString ();
		scoreText05.text = PlayerPrefs.GetInt ("scoreText05", 0).ToString ();

		// These integer copies of the stored scores are used for comparing and saving, because the
		// text fields only hold display strings.
		scores01 = PlayerPrefs.GetInt ("scoreText01", 0);
		scores02 = PlayerPrefs.GetInt ("scoreText02", 0);
		scores03 = PlayerPrefs.GetInt ("scoreText03", 0);
		scores04 = PlayerPrefs.GetInt ("scoreText04", 0);
		scores05 = PlayerPrefs.GetInt ("scoreText05", 0);
	

		leaderboards.SetActive (false);
		endGameScene.SetActive (false);
	}

	private int scores01, scores02, scores03, scores04, scores05;


	void Update () {




		// doOnce limits this block to the first frame with an empty battery, so the end screen and
		// the sound stop are not repeated.
		if (batteryController.battery <= 0f && doOnce) {

			carController.enabled = false;
			carUserControl.enabled = false;
			carAudio.StopSound ();


			doOnce = false;

			endGameScene.SetActive (true);

			scoreText.text = scoreMenager.score.ToString ();
		
		}

		if (batteryController.battery <= 0f) {

			// On each frame with an empty battery, the car is halted and all rotation is frozen;
			// the first assignment replaces any earlier constraints before the other axes are
			// added.
			rb.velocity = new Vector3 (0f, 0f, 0f);

			rb.constraints = RigidbodyConstraints.FreezeRotationX;
			rb.constraints |= RigidbodyConstraints.FreezeRotationY;
			rb.constraints |= RigidbodyConstraints.FreezeRotationZ;



		}
	
	}

	public void LeaderboardsButtonPressed()
	{
		playerNick = inputField.text;

		endGameScene.SetActive (false);
	
		leaderboards.SetActive (true);
		

		// Finds the first place whose score the new score strictly beats, shifts that place and
		// those below it down by one, drops the fifth, and puts the player there. With scores 50,
		// 40, 30, 20, 10 and a new score of 35, the third branch runs: 30 and 20 move to fourth
		// and fifth, 10 is dropped, and 35 takes third. A tie goes below the existing entry, and a
		// score that beats none changes nothing.
		if(scoreMenager.score > scores01)
		{
			scoreText05.text = scoreText04.text;
			nickText05.text = nickText04.text;

			scores05 = scores04;

			scoreText04.text = scoreText03.text;
			nickText04.text = nickText03.text;

			scores04 = scores03;

			scoreText03.text = scoreText02.text;
			nickText03.text = nickText02.text;

			scores03 = scores02;

			scoreText02.text = scoreText01.text;
			nickText02.text = nickText01.text;

			scores02 = scores01;

			nickText01.text = playerNick;
			scoreText01.text = scoreMenager.score.ToString();

			scores01 = scoreMenager.score;
		}

		else if(scoreMenager.score > scores02)
		{
			scoreText05.text = scoreText04.text;
			nickText05.text = nickText04.text;

			scores05 = scores04;

			scoreText04.text = scoreText03.text;
			nickText04.text = nickText03.text;

			scores04 = scores03;

			scoreText03.text = scoreText02.text;
			nickText03.text = nickText02.text;

			scores03 = scores02;

			scoreText02.text = scoreMenager.score.ToString();
			nickText02.text = playerNick;

			scores02 = scoreMenager.score;

		}

		else if(scoreMenager.score > scores03)
		{
			scoreText05.text = scoreText04.text;
			nickText05.text = nickText04.text;

			scores05 = scores04;

			scoreText04.text = scoreText03.text;
			nickText04.text = nickText03.text;

			scores04 = scores03;

			scoreText03.text = scoreMenager.score.ToString();
			scores03 = scoreMenager.score;
			nickText03.text = playerNick;
		}

		else if(scoreMenager.score > scores04)
		{
			scoreText05.text = scoreText04.text;
			nickText05.text = nickText04.text;

			scores05 = scores04;

			scoreText04.text = scoreMenager.score.ToString();
			nickText04.text = playerNick;

			scores04 = scoreMenager.score;

		}

		else if(scoreMenager.score > scores05)
		{
			scoreText05.text = scoreMenager.score.ToString();
			nickText05.text = playerNick;

			scores05 = scoreMenager.score;
		}

		// The table is saved even when it did not change.
		GameEnd ();
	}

	void GameEnd() {

		PlayerPrefs.SetString ("nickText01", nickText01.text);
		PlayerPrefs.SetString ("nickText02", nickText02.text);
		PlayerPrefs.SetString ("nickText03", nickText03.text);
		PlayerPrefs.SetString ("nickText04", nickText04.text);
		PlayerPrefs.SetString ("nickText05", nickText05.text);


		PlayerPrefs.SetInt ("scoreText01", scores01);
		PlayerPrefs.SetInt ("scoreText02", scores02);
		PlayerPrefs.SetInt ("scoreText03", scores03);
		PlayerPrefs.SetInt ("scoreText04", scores04);
		PlayerPrefs.SetInt ("scoreText05", scores05);	
	}

	/// <summary>
	/// Reloading the active scene restarts every object in it, so Start reads the table again from
	/// PlayerPrefs.
	/// </summary>
	public void tryAgainButtonPressed()
	{	
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);



	}



	

}
