/*
 * Spins its object on each physics step at 15 degrees per second around X and 30 degrees per
 * second around Y.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public float rotateAmount = 5f;

	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate()
	{
		transform.Rotate (new Vector3 (15, 30, 0) * Time.deltaTime);
	}
}
