// Stand-in for the UI kit's helper: AddChild makes an active copy of a prefab under a parent.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		go.SetActive (true);
		return go;
	}
}
