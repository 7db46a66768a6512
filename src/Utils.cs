// The game's helpers: instantiate a prefab from the resources, and show seconds as a minutes:seconds timer.
using UnityEngine;

public static class Utils
{
	public static GameObject LoadPrefab (string name)
	{
		return LoadPrefab (name, true, true, null);
	}

	/// <summary>
	/// Instantiates the resource of that name, sets it active or not, and puts it under parent
	/// (worldPositionStays false keeps its prefab local position under the parent).
	/// </summary>
	public static GameObject LoadPrefab (string name, bool active, bool worldPositionStays, Transform parent)
	{
		GameObject go = (GameObject)Object.Instantiate (Resources.Load (name));
		if (parent != null)
			go.transform.SetParent (parent, worldPositionStays);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// 75 gives "01:15"; zero or less gives "00:00".
	/// </summary>
	public static string ConvertSecondToTimer (int seconds)
	{
		if (seconds < 0)
			seconds = 0;
		return (seconds / 60).ToString ("00") + ":" + (seconds % 60).ToString ("00");
	}
}
