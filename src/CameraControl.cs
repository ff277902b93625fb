using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the camera at a fixed offset from the average position of its targets.
/// </summary>
public class CameraControl : MonoBehaviour
{
	public static CameraControl inst;
	public Vector3 offset = new Vector3 (0f, 20f, -20f);
	List<Transform> targets = new List<Transform> ();

	protected void Awake()
	{
		inst = this;
	}

	public void AddTarget(Transform target)
	{
		targets.Add (target);
	}

	protected void LateUpdate()
	{
		if (targets.Count == 0)
			return;

		Vector3 average = new Vector3 (0f, 0f, 0f);
		foreach (Transform target in targets)
			average = average + target.position;

		transform.position = average / targets.Count + offset;
	}
}
