using UnityEngine;

public class EnableAfterTime : MonoBehaviour {

	public float timeBeforeEnabling = 10f;
	float timer = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;

		if (timer > timeBeforeEnabling) {
			
			// Needs at least one child. The timer resets, so this fires again every
			// timeBeforeEnabling seconds.
			transform.GetChild (0).gameObject.SetActive (true);

			timer = 0f;
		}
	}
}
