// Stand-in for the UI kit's clipped panel and scroll view: drag notifications and the host's Drag call.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification ();

	public OnDragNotification onDragStarted;
	public OnDragNotification onStoppedMoving;

	UIPanel mPanel;

	// The panel on the same object, added when there is none.
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel> ();
				if (mPanel == null)
					mPanel = gameObject.AddComponent<UIPanel> ();
			}
			return mPanel;
		}
		set { mPanel = value; }
	}

	// Host call: a whole drag by dx on x; the content moves with the finger, the clip the other way. As the kit's
	// scroll view keeps within its content and snaps, it settles with the child nearest the centre centred.
	public void Drag (float dx)
	{
		if (onDragStarted != null)
			onDragStarted ();
		Vector3 pos = transform.localPosition;
		float x = pos.x + dx, settle = x;
		for (int i = 0; i < transform.childCount; i++) {
			float centred = -transform.GetChild (i).localPosition.x;
			if (i == 0 || Mathf.Abs (centred - x) < Mathf.Abs (settle - x))
				settle = centred;
		}
		Vector2 offset = panel.clipOffset;
		offset.x -= settle - pos.x;
		panel.clipOffset = offset;
		pos.x = settle;
		transform.localPosition = pos;
		if (onStoppedMoving != null)
			onStoppedMoving ();
	}
}
