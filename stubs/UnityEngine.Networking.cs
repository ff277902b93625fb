// Stand-in of UNET, not UNET: there is no network, so nothing is synced and no hook is called.
using System;

namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour { }

	public class SyncVarAttribute : Attribute
	{
		public string hook;
	}
}
