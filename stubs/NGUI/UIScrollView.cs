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

	// Host call: a whole drag by dx on x; the content moves with the finger, the clip the other way.
	public void Drag (float dx)
	{
		if (onDragStarted != null)
			onDragStarted ();
		Vector3 pos = transform.localPosition;
		pos.x += dx;
		transform.localPosition = pos;
		Vector2 offset = panel.clipOffset;
		offset.x -= dx;
		panel.clipOffset = offset;
		if (onStoppedMoving != null)
			onStoppedMoving ();
	}
}
