// The start: does the engine host's part. It builds the Ride and Arena scenes, loads the one named
// on the command line (Ride when none) and takes the player's commands from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

public static class Example
{
	/// <summary>
	/// Register has to run before LoadScene, because LoadScene looks the name up in
	/// SceneManager.scenes; a name with no builder throws KeyNotFoundException. The loop then runs
	/// one command per input line until ReadLine returns null at end of input.
	/// </summary>
	public static void Main (string[] args)
	{
		Register ();
		SceneManager.LoadScene (args.Length > 0 ? args [0] : "Ride");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Register ()
	{
		SceneManager.scenes ["Ride"] = BuildRide;
		SceneManager.scenes ["Arena"] = BuildArena;
	}

	/// <summary>
	/// Builds an object that is already in the scene list, with its world position set directly. A
	/// null parent gives a root object, because SetParent(null) only detaches.
	/// </summary>
	static GameObject New (string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.SetParent (parent?.transform);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static Text NewText (string name, GameObject parent = null) => New (name, parent).AddComponent<Text> ();

	static void BuildRide ()
	{
		New ("Main Camera", null, "MainCamera", 0f, 5f, -10f).AddComponent<Camera> ();

		GameObject car = New ("Car");
		car.AddComponent<Rigidbody> ();
		car.AddComponent<BatteryController> ();
		// The score label is a separate root object named ScoreText, so its visibility does not
		// depend on the car's.
		car.AddComponent<ScoreMenager> ().scoreText = NewText ("ScoreText");
		car.AddComponent<CarController> ();
		car.AddComponent<CarUserControl> ();
		car.AddComponent<CarAudio> ();

		GameStart game = New ("GameStart").AddComponent<GameStart> ();
		game.player = car;
		game.timeToStart = 3;
		game.counter = New ("Counter");
		game.counterText = NewText ("CounterText", game.counter);
		game.button = New ("StartButton");
		game.firstScene = New ("FirstScene");
		game.timeLeftText = NewText ("TimeLeftText");

		LeaderBoards boards = New ("LeaderBoards").AddComponent<LeaderBoards> ();
		boards.player = car;
		boards.endGameScene = New ("EndGameScene");
		boards.scoreText = NewText ("EndScoreText", boards.endGameScene);
		boards.inputField = New ("NickInput", boards.endGameScene).AddComponent<InputField> ();
		boards.leaderboards = New ("Leaderboards");
		// LeaderBoards exposes ten public fields, nickText01 to nickText05 and scoreText01 to
		// scoreText05, and they are filled by name through reflection. For example, i = 3 sets
		// nickText03 to the Text on Nick3. GetField finds only public fields and returns null for
		// an unknown name, so a renamed field makes SetValue throw NullReferenceException here.
		for (int i = 1; i <= 5; i++) {
			typeof (LeaderBoards).GetField ("nickText0" + i).SetValue (boards, NewText ("Nick" + i, boards.leaderboards));
			typeof (LeaderBoards).GetField ("scoreText0" + i).SetValue (boards, NewText ("Score" + i, boards.leaderboards));
		}
		boards.button = New ("TryAgainButton", boards.leaderboards);

		for (int i = 1; i <= 3; i++) {
			// Three checkpoints stand 20 apart along z (20, 40, 60), all with the tag CheckPoint.
			GameObject checkPoint = New ("CheckPoint" + i, null, "CheckPoint", 0f, 0f, 20f * i);
			checkPoint.AddComponent<Collider> ();
			checkPoint.AddComponent<Rotator> ();
		}
		New ("Sign", null, "Untagged", 10f, 5f, -10f).AddComponent<FaceMainCamera> ();
		// Hidden starts inactive under the EnableAfterTime object; the inner New returns the
		// component's gameObject, which then serves as the parent.
		New ("Hidden", New ("EnableAfterTime").AddComponent<EnableAfterTime> ().gameObject).SetActive (false);
	}

	static void BuildArena ()
	{
		New ("Main Camera", null, "MainCamera").AddComponent<Camera> ().gameObject.AddComponent<CameraControl> ();
		for (int i = 0; i < 4; i++)
			New ("Spawn" + (i + 1), null, "Spawn", i % 2 * 20f, 0f, i / 2 * 20f);

		GameObject ui = New ("PlayerDisplay");
		ui.AddComponent<HorizontalLayoutGroup> ();
		UIPlayerDisplay display = ui.AddComponent<UIPlayerDisplay> ();
		for (int i = 0; i < 4; i++) {
			GameObject o = New ("Panel" + (i + 1), ui);
			// Panel i goes into slot i of display.panels, so that array must already have at least
			// four slots.
			UIPlayerPanel panel = display.panels [i] = o.AddComponent<UIPlayerPanel> ();
			panel.healthSlider = o.AddComponent<Slider> ();
			panel.fillColor = o.AddComponent<Image> ();
			panel.playerName = o.AddComponent<Text> ();
		}
	}

	/// <summary>
	/// Returns the first component of type T in creation order, on active and inactive objects
	/// alike. When there is none it gives null, and the callers in Run then throw.
	/// </summary>
	static T Find<T> () => Engine.objects.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);

	/// <summary>
	/// Reads three consecutive words with float.Parse under the current culture. An empty word,
	/// such as one left by a double space, throws FormatException.
	/// </summary>
	static Vector3 ParseVector (string[] w, int from) => new Vector3 (float.Parse (w [from]), float.Parse (w [from + 1]), float.Parse (w [from + 2]));

	public static void Run (string line)
	{
		string[] w = line.Split (' ');
		string rest = line.Substring (w [0].Length).Trim ();
		// Only click commands keep their rest in the switch key, so "click start" matches whole
		// while "drive 0 0 5" matches "drive" with rest "0 0 5".
		switch (w [0] + (w [0] == "click" ? " " + rest : "")) {
		case "wait":
			// Seconds become 0.02 s frames, rounded to the nearest whole frame. For example, "wait
			// 2.5" gives 125 frames and "wait 1" gives 50.
			for (int frames = (int)Math.Round (float.Parse (rest) / 0.02f); frames > 0; frames--)
				Engine.Frame (0.02f);
			break;
		case "click start":
			Find<GameStart> ().ButtonPressed ();
			break;
		case "click leaderboards":
			Find<LeaderBoards> ().LeaderboardsButtonPressed ();
			break;
		case "click again":
			Find<LeaderBoards> ().tryAgainButtonPressed ();
			break;
		case "type":
			Find<InputField> ().text = rest;
			break;
		case "key":
			Engine.Press (Enum.Parse<KeyCode> (rest));
			break;
		case "drive":
			// The velocity is only set while CarUserControl is enabled; it then stays in place,
			// and every frame moves the car by velocity × 0.02.
			if (Find<CarUserControl> ().enabled)
				Find<Rigidbody> ().velocity = ParseVector (w, 1);
			break;
		case "touch":
			// Only an active object with that exact name is touched, so an unknown or inactive
			// name does nothing. The car's scripts receive OnTriggerEnter with the target's
			// Collider, which is null if it has none.
			GameObject target = Engine.objects.FirstOrDefault (o => o.name == rest && o.activeInHierarchy);
			if (target != null)
				Engine.Trigger (Find<ScoreMenager> ().gameObject, target.GetComponent<Collider> ());
			break;
		case "join":
			GameObject joined = New (w [1]);
			Player player = joined.AddComponent<Player> ();
			player.materialToColor = joined.AddComponent<Renderer> ();
			player.playerNameText = joined.AddComponent<Text> ();
			// The three numbers are the RGB values of the player's colour, so "join Ann 1 0 0"
			// gives red.
			player.SetupPlayerColorAndName (new Color (float.Parse (w [2]), float.Parse (w [3]), float.Parse (w [4])), w [1]);
			break;
		case "show":
			foreach (GameObject o in Engine.objects)
				Console.WriteLine (Describe (o));
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static string Describe (GameObject o)
	{
		string s = o.name + (o.activeInHierarchy ? " active " : " inactive ") + o.transform.position;
		// Equals compares the four floats exactly, so even a tiny rounding leftover shows as a
		// rotation.
		if (!o.transform.rotation.Equals (Quaternion.identity))
			s += " rotation " + o.transform.rotation;
		if (o.GetComponent<Text> () != null)
			s += " text \"" + o.GetComponent<Text> ().text + "\"";
		if (o.GetComponent<InputField> () != null)
			s += " input \"" + o.GetComponent<InputField> ().text + "\"";
		if (o.GetComponent<Slider> () != null)
			s += " value " + o.GetComponent<Slider> ().value;
		if (o.GetComponent<Image> () != null)
			s += " color " + o.GetComponent<Image> ().color;
		if (o.GetComponent<Renderer> () != null)
			s += " material " + o.GetComponent<Renderer> ().material.color;
		if (o.GetComponent<CarAudio> () != null)
			s += o.GetComponent<CarAudio> ().stopped ? " sound stopped" : " sound playing";
		return s;
	}
}
