/*
 * Adds scoreForCheckpoint to score each time its object enters a trigger tagged CheckPoint, and
 * deactivates that checkpoint so it counts once. The current score is shown on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;
using System.Timers;


public class ScoreMenager : MonoBehaviour {

	public Text scoreText;

	public int score;
	int timer;

	public int scoreForCheckpoint = 1;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		



		scoreText.text = "Score : " + score;



	}

	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.CompareTag ("CheckPoint")) {
			score = score + scoreForCheckpoint;
			other.gameObject.SetActive (false);
		}

	}



}
