// Stand-in for the UI kit's grid: Reposition lays the active children in one row, cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition ()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++) {
			Transform child = transform.GetChild (c);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3 (i * cellWidth, 0f, 0f);
			i++;
		}
	}
}
