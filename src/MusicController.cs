using UnityEngine;

/// <summary>
/// Only holds a clip reference; there is no playback logic here.
/// </summary>
public class MusicController : MonoBehaviour {

	public AudioClip backgroundMusic;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
