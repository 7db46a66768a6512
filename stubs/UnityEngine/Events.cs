// Stand-in for the engine's UnityEvent/UnityAction, plus the UnityEngine.UI namespace the scripts import but do not use.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) { listeners.Add (call); }

		public void Invoke ()
		{
			foreach (UnityAction a in listeners.ToArray ()) a ();
		}
	}
}

namespace UnityEngine.UI
{
}
