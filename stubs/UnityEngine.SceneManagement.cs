// Stand-in of Unity's scene manager, not the real one: a scene is a builder that the host
// registers under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Scene active;

		public static Scene GetActiveScene () => active;

		// Drops every object, builds the named scene again and runs its first frame at once, as the
		// engine does before the player can act.
		public static void LoadScene (string name)
		{
			Engine.objects.Clear ();
			active.name = name;
			scenes [name] ();
			Engine.Frame (0f);
		}
	}
}
