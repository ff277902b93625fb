/*
 * Runs the start and timing of a single ride. The player's rigidbody stays frozen until
 * ButtonPressed is called, and then a countdown runs from timeToStart at one step per second.
 * After the countdown, timeForRide drains each frame, and once it reaches zero the player's
 * battery is set to zero. Pressing R at any time puts the player back at its starting position
 * with no velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStart : MonoBehaviour {

	public GameObject player;
	public GameObject counter;
	public GameObject button;
	public GameObject firstScene;
	BatteryController batteryController;

	[Space(10f)]

	public Text counterText;
	public Text timeLeftText;


	[Space(10f)]
	public int timeToStart;
	float gameTimer;

	float timer;
	bool buttonPressed;

	public float timeForRide = 200f;

	Rigidbody rb;

	Vector3 respawnPosition;


	// Use this for initialization
	void Start () {
		
		respawnPosition = player.transform.position;

		batteryController = player.GetComponent<BatteryController> ();

		rb = player.GetComponent<Rigidbody> ();


		buttonPressed = false;

		counterText.text = timeToStart.ToString ();

		timeLeftText.text = timeForRide.ToString ();

	}


	


	void Update ()
	{

		if (Input.GetKeyDown (KeyCode.R))
		{
			player.transform.position = respawnPosition;

			rb.velocity = new Vector3 (0f, 0f, 0f);
		}

		if (buttonPressed) {
			rb.constraints = RigidbodyConstraints.None;

			button.SetActive (false);

			firstScene.SetActive (false);

			timer = timer + Time.deltaTime;
			counterText.text = timeToStart.ToString ();

			// Counts down once per elapsed second and stops at -1; from 3 it goes 3, 2, 1, 0, -1,
			// so the ride timer starts about four seconds after the press.
			if (timer > 1f && timeToStart > -1) {
				timer = 0;
				timeToStart--;
			
			}

			if (timeToStart > 0) {
				rb.velocity = new Vector3 (0f, 0f, 0f);
			}
			

			if(timeToStart < 0) {
				counter.SetActive (false);
			}

		} else {

			rb.velocity = new Vector3 (0f, 0f, 0f);
			rb.constraints = RigidbodyConstraints.FreezeAll;
		}

		if (timeToStart < 0) {

			if (timeForRide >= 0f) {
				timeForRide -= Time.deltaTime;
			}

			timeLeftText.text = Mathf.RoundToInt(timeForRide).ToString();

			if (timeForRide <= 0f) {
				batteryController.battery = 0f;
			}
		}
	}

	public void ButtonPressed()
	{
		buttonPressed = true;
	
	}


}
