// Stand-in for the engine's Input: key states fed by the host (Engine.KeyDown/KeyUp), the arrow keys' axis.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		RightArrow = 275,
		LeftArrow = 276
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		static HashSet<KeyCode> fedDown = new HashSet<KeyCode> (), fedUp = new HashSet<KeyCode> ();
		static HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();

		internal static void Press (KeyCode k)
		{
			if (held.Add (k)) fedDown.Add (k);
		}

		internal static void Release (KeyCode k)
		{
			if (held.Remove (k)) fedUp.Add (k);
		}

		// Presses and releases fed since the last frame show in this frame only.
		internal static void BeginFrame ()
		{
			HashSet<KeyCode> t = down; down = fedDown; fedDown = t; fedDown.Clear ();
			t = up; up = fedUp; fedUp = t; fedUp.Clear ();
		}

		internal static void Clear ()
		{
			held.Clear (); fedDown.Clear (); fedUp.Clear (); down.Clear (); up.Clear ();
		}

		public static bool GetKey (KeyCode k) { return held.Contains (k) || down.Contains (k); }

		public static bool GetKeyDown (KeyCode k) { return down.Contains (k); }

		public static bool GetKeyUp (KeyCode k) { return up.Contains (k); }

		// As the engine's default input settings: "Horizontal" follows the held Left/Right arrows, other axes rest at 0.
		public static float GetAxis (string axisName)
		{
			if (axisName != "Horizontal")
				return 0f;
			return (GetKey (KeyCode.RightArrow) ? 1f : 0f) - (GetKey (KeyCode.LeftArrow) ? 1f : 0f);
		}
	}
}
