/*
 * Plays the example's command language against freshly built Ride and Arena scenes and asserts on
 * what the objects then show. The constructor registers the builders and loads Ride, so each test
 * begins from a new object list, and state carries over only through the PlayerPrefs file. Helpers
 * look objects up by name in Engine.objects and read their text, position or rotation. All timings
 * rest on "wait" splitting seconds into 0.02 s frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// Drives the example's scenes as its commands do; each test starts from an empty PlayerPrefs file.
public class RideAndArenaTests
{
	public RideAndArenaTests ()
	{
		File.Delete ("PlayerPrefs.txt");
		Example.Register ();
		SceneManager.LoadScene ("Ride");
	}

	static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Example.Run (command);
	}

	/// <summary>
	/// First throws InvalidOperationException when no object has that name; it searches inactive
	/// objects too.
	/// </summary>
	static GameObject Find (string name) => Engine.objects.First (o => o.name == name);
	static string TextOf (string name) => Find (name).GetComponent<Text> ().text;
	static Vector3 PositionOf (string name) => Find (name).transform.position;

	static void AssertRotation (Quaternion expected, string name)
	{
		Quaternion actual = Find (name).transform.rotation;
		// The components are compared within 0.01 rather than exactly, because the trigonometry
		// leaves float rounding.
		Assert.Equal (new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w },
			(a, b) => System.Math.Abs (a - b) < 0.01f);
	}

	// Ends the ride as an empty battery does, with the given score.
	static void GameOver (int score)
	{
		Find ("Car").GetComponent<ScoreMenager> ().score = score;
		Find ("Car").GetComponent<BatteryController> ().battery = 0f;
		// One 0.02 s frame lets the scripts notice the empty battery.
		Run ("wait 0.02");
	}

	/// <summary>
	/// Joins the five texts in slot order, for example "9 7 5 3 1" for the Score labels.
	/// </summary>
	static string Table (string prefix) => string.Join (" ", Enumerable.Range (1, 5).Select (i => TextOf (prefix + i)));

	[Fact]
	public void StartFreesTheCarAfterTheCountdownAndRunsTheRideClock ()
	{
		Run ("drive 0 0 5", "wait 1");
		// Before Start, one second at 5 units/s leaves the car at z = 0.
		Assert.Equal (0f, PositionOf ("Car").z);

		Run ("click start", "wait 1", "drive 0 0 5", "wait 1");
		Assert.False (Find ("StartButton").activeInHierarchy);
		Assert.False (Find ("FirstScene").activeInHierarchy);
		// Two seconds after the click the countdown still holds the car, so it moves less than
		// 0.2.
		Assert.True (PositionOf ("Car").z < 0.2f);

		Run ("wait 2.5", "drive 0 0 5", "wait 1");
		Assert.False (Find ("Counter").activeInHierarchy);
		// A whole second at 5 units/s, 4.5 s after the click, takes the car to z ≈ 5.
		Assert.True (PositionOf ("Car").z > 4.9f);
		Assert.Equal ("199", TextOf ("TimeLeftText"));
	}

	[Fact]
	public void CounterStepsDownOnceASecondAndHidesBelowZero ()
	{
		Run ("click start");
		// Each number is read at the middle of its second: 0.5 s shows "3", 1.5 s shows "2" and
		// 2.5 s shows "1".
		foreach (string shown in new[] { "3", "2", "1" }) {
			Run ("wait 0.5");
			Assert.Equal (shown, TextOf ("CounterText"));
			Run ("wait 0.5");
		}
		// At 0 the car is already free while the counter still shows.
		Run ("wait 0.5", "drive 0 0 5", "wait 0.2");
		Assert.Equal ("0", TextOf ("CounterText"));
		Assert.True (Find ("Counter").activeInHierarchy);
		Assert.Equal ("200", TextOf ("TimeLeftText"));
		// At 3.7 s the car has had 0.2 s at 5 units/s, so z ≈ 1.
		Assert.True (PositionOf ("Car").z > 0.9f);

		Run ("wait 0.5");
		Assert.False (Find ("Counter").activeInHierarchy);
	}

	[Fact]
	public void RPutsTheCarBackWhereItStarted ()
	{
		Run ("click start", "wait 4.5", "drive 3 0 5", "wait 1", "key R", "wait 1");
		Assert.Equal ("(0.00, 0.00, 0.00)", PositionOf ("Car").ToString ());
	}

	[Fact]
	public void CheckpointScoresOnceAndOtherTriggersNot ()
	{
		// Touching the Sign scores nothing. "touch" skips inactive objects, so the repeated touch
		// on CheckPoint1 may reach nothing; either way that checkpoint adds one point and
		// CheckPoint2 adds the second.
		Run ("touch Sign", "touch CheckPoint1", "touch CheckPoint1", "touch CheckPoint2", "wait 0.02");
		Assert.False (Find ("CheckPoint1").activeInHierarchy);
		Assert.Equal ("Score : 2", TextOf ("ScoreText"));
	}

	[Fact]
	public void EmptyBatteryWhenTheClockRunsOutEndsTheGame ()
	{
		// "wait 200" is 10000 frames, and only the single touched checkpoint scores, giving "1".
		Run ("click start", "wait 4.5", "touch CheckPoint1", "drive 0 0 5", "wait 200");
		Assert.Equal ("0", TextOf ("TimeLeftText"));
		Assert.True (Find ("EndGameScene").activeInHierarchy);
		Assert.Equal ("1", TextOf ("EndScoreText"));
		Assert.True (Find ("Car").GetComponent<CarAudio> ().stopped);
		Assert.False (Find ("Car").GetComponent<CarController> ().enabled);

		Vector3 stopped = PositionOf ("Car");
		Run ("drive 0 0 5", "wait 1");
		// After game over, a new drive command leaves the car where it stopped.
		Assert.Equal (stopped, PositionOf ("Car"));
	}

	[Fact]
	public void NickAndScoreGoIntoTheSavedTableAndStayAfterTryAgain ()
	{
		GameOver (2);
		Run ("type Ann", "click leaderboards");
		Assert.False (Find ("EndGameScene").activeInHierarchy);
		Assert.True (Find ("Leaderboards").activeInHierarchy);
		Assert.Equal ("Ann", TextOf ("Nick1"));
		Assert.Equal ("2", TextOf ("Score1"));

		// Try Again resets the score and the countdown, while the saved table survives.
		Run ("click again");
		Assert.Equal ("Score : 0", TextOf ("ScoreText"));
		Assert.Equal ("3", TextOf ("CounterText"));
		Assert.Equal ("Ann", TextOf ("Nick1"));
		Assert.Equal ("2", TextOf ("Score1"));
	}

	// Strict comparison: a tie goes below the slot it ties, and lower slots shift down.
	[Theory]
	[InlineData (10, "10 9 7 5 3", "X A B C D")]
	[InlineData (9, "9 9 7 5 3", "A X B C D")]
	[InlineData (6, "9 7 6 5 3", "A B X C D")]
	[InlineData (5, "9 7 5 5 3", "A B C X D")]
	[InlineData (2, "9 7 5 3 2", "A B C D X")]
	[InlineData (1, "9 7 5 3 1", "A B C D E")]
	public void TableKeepsTheFiveBestScores (int score, string scores, string nicks)
	{
		// Seeds a saved table of A–E with scores 9 7 5 3 1. The reload then lets LeaderBoards
		// start from it. For example, score 5 ties slot 3, so X takes slot 4, D moves to slot 5
		// and E drops out.
		for (int i = 1; i <= 5; i++) {
			PlayerPrefs.SetString ("nickText0" + i, "ABCDE".Substring (i - 1, 1));
			PlayerPrefs.SetInt ("scoreText0" + i, new[] { 9, 7, 5, 3, 1 } [i - 1]);
		}
		SceneManager.LoadScene ("Ride");
		GameOver (score);
		Run ("type X", "click leaderboards");
		Assert.Equal (scores, Table ("Score"));
		Assert.Equal (nicks, Table ("Nick"));

		// A second reload shows that the new table was written to PlayerPrefs and not only
		// displayed.
		SceneManager.LoadScene ("Ride");
		Assert.Equal (scores, Table ("Score"));
		Assert.Equal (nicks, Table ("Nick"));
	}

	[Fact]
	public void ChildIsEnabledEveryTimeBeforeEnabling ()
	{
		Run ("wait 9.9");
		// At 9.9 s the child is still hidden, and at 10.1 s it is shown.
		Assert.False (Find ("Hidden").activeInHierarchy);
		Run ("wait 0.2");
		Assert.True (Find ("Hidden").activeInHierarchy);

		Find ("Hidden").SetActive (false);
		Run ("wait 9.5");
		Assert.False (Find ("Hidden").activeInHierarchy);
		Run ("wait 0.6");
		Assert.True (Find ("Hidden").activeInHierarchy);
	}

	[Fact]
	public void SignFacesAwayFromTheMainCamera ()
	{
		// The sign stands 10 to the right of the camera: a quarter turn about Y.
		AssertRotation (new Quaternion (0f, 0.7071f, 0f, 0.7071f), "Sign");
	}

	[Fact]
	public void RotatorSpinsAboutXAndY ()
	{
		// 15°/s about X and 30°/s about Y: after 1 s, 33.5° about the axis (15, 30, 0).
		Run ("wait 1");
		AssertRotation (new Quaternion (0.129f, 0.258f, 0f, 0.957f), "CheckPoint1");
	}

	[Fact]
	public void PlayersJoinOntoSpawnsWithPanelsAndTheCameraBetweenThem ()
	{
		SceneManager.LoadScene ("Arena");
		// The spawn positions are read before anyone joins, because a claimed spawn no longer
		// counts as an active Spawn-tagged object: four become two.
		Vector3[] spawns = GameObject.FindGameObjectsWithTag ("Spawn").Select (o => o.transform.position).ToArray ();
		Run ("join Ann 1 0 0", "wait 0.02", "join Bob 0 0 1", "wait 0.02");

		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Spawn").Length);
		Assert.Contains (PositionOf ("Ann"), spawns);
		Assert.Contains (PositionOf ("Bob"), spawns);
		Assert.NotEqual (PositionOf ("Ann"), PositionOf ("Bob"));
		// The camera sits at the players' average plus CameraControl's default offset; for
		// example, players at (0,0,0) and (20,0,0) put it at (10,20,-20).
		Assert.Equal ((PositionOf ("Ann") + PositionOf ("Bob")) / 2f + new Vector3 (0f, 20f, -20f), PositionOf ("Main Camera"));

		Assert.Equal ("Ann", TextOf ("Ann"));
		Assert.Equal (new Color (1f, 0f, 0f), Find ("Ann").GetComponent<Renderer> ().material.color);
		Assert.Equal ("Ann Bob", TextOf ("Panel1") + " " + TextOf ("Panel2"));
		Assert.Equal (new Color (0f, 0f, 1f), Find ("Panel2").GetComponent<Image> ().color);
		Assert.Equal (1f, Find ("Panel1").GetComponent<Slider> ().value);
		// With two players, the third panel stays hidden.
		Assert.False (Find ("Panel3").activeInHierarchy);
	}
}
