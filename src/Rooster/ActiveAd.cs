/*
 * Holds a status flag and an ActiveAd payload that carries one integer, statusAction.
 */
using UnityEngine;

namespace Rooster{
	public class ActiveAdData {
		public bool status;
		public ActiveAd data;
	}

	public class ActiveAd {
		public int statusAction;
	}
}
