// A stand-in for the Unity engine, not Unity: keyboard and mouse input, which the host program
// sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		F10,
		LeftShift
	}

	public static class Input
	{
		// The host's side: keys by their lower-case names, what is held, what went down or up this
		// frame, the mouse button pressed this frame (-1 for none), the wheel and the typed text.
		public static HashSet<string> held = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		public static int button = -1;
		public static float wheel;
		public static string inputString = string.Empty;
		// Pixels from the bottom-left corner.
		public static Vector3 mousePosition = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0);

		public static bool GetKey (string name) => held.Contains (name);

		public static bool GetKey (KeyCode key) => GetKey (key.ToString ().ToLower ());

		public static bool GetKeyDown (string name) => down.Contains (name);

		public static bool GetKeyUp (string name) => up.Contains (name);

		public static bool GetKeyUp (KeyCode key) => GetKeyUp (key.ToString ().ToLower ());

		public static bool GetMouseButtonDown (int b) => button == b;

		public static float GetAxis (string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

		internal static void EndFrame ()
		{
			down.Clear ();
			up.Clear ();
			button = -1;
			wheel = 0;
			inputString = string.Empty;
		}
	}
}
