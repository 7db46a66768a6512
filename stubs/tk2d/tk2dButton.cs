// Stand-in for the 2D toolkit's button: down/up events raised by the host's Press and Release.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate (tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	// Host call: a finger goes down on the button (nothing while the button is inactive).
	public void Press ()
	{
		if (gameObject.activeInHierarchy && ButtonDownEvent != null)
			ButtonDownEvent (this);
	}

	// Host call: the finger lifts.
	public void Release ()
	{
		if (gameObject.activeInHierarchy && ButtonUpEvent != null)
			ButtonUpEvent (this);
	}
}
