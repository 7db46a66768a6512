// Stand-in for the Google+ bridge: logs the page it was asked to show.
using UnityEngine;

public static class GooglePlus2x
{
	public static void showGooglePlus ()
	{
		Debug.Log ("[google+] page shown");
	}

	public static void showGooglePlus (string id)
	{
		Debug.Log ("[google+] page shown: " + id);
	}
}
