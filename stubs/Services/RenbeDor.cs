// Stand-in for the Facebook invite bridge: logs the invite.
using UnityEngine;

namespace RenbeDor
{
	public static class BF
	{
		public static void InviteFB ()
		{
			Debug.Log ("[facebook] invite friends");
		}
	}
}
