using UnityEngine;

/// <summary>
/// The car's battery. It starts full; GameStart empties it when the ride clock runs out, and
/// LeaderBoards treats an empty battery as game over.
/// </summary>
public class BatteryController : MonoBehaviour {

	public float battery = 100f;
}
