// Stand-in of Standard Assets' car, not the car: the host drives the Rigidbody itself.
namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : UnityEngine.MonoBehaviour { }

	public class CarUserControl : UnityEngine.MonoBehaviour { }

	public class CarAudio : UnityEngine.MonoBehaviour
	{
		public bool stopped;

		public void StopSound () => stopped = true;
	}
}
