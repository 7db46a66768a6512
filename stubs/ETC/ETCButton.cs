// Stand-in for the touch-controls button: onDown/onUp events raised by the host's Press and Release.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent ();
	public UnityEvent onUp = new UnityEvent ();

	// Host call: a finger goes down on the button (nothing while the button is inactive).
	public void Press ()
	{
		if (gameObject.activeInHierarchy)
			onDown.Invoke ();
	}

	// Host call: the finger lifts.
	public void Release ()
	{
		if (gameObject.activeInHierarchy)
			onUp.Invoke ();
	}
}
