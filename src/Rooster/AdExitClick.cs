/*
 * Click handler that reports an exit-game click through the RoosterAdManager singleton.
 */
using UnityEngine;

namespace Rooster
{
	public class AdExitClick : MonoBehaviour {

		void OnClick () {
			SingletonGame<RoosterAdManager>.Instance.PutClickInExitGame ();
		}
	}
}
