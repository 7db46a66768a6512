// Stand-in for the in-app billing bridge: every purchase answers unpaid unless a test asked for one paid answer.
using UnityEngine;
using System;

namespace Rooster
{
	/// <summary>
	/// The answer handed to a purchase callback.
	/// </summary>
	public class PurchaseCallBack
	{
		public bool success;
	}

	public class InAppManager : Singleton<InAppManager>
	{
		bool payNext;

		/// <summary>
		/// Answers at once; the callback gets success only when PayNext was called before, and that
		/// paid answer is used up by this purchase.
		/// </summary>
		public void PurchaseProduct (string sku, Action<PurchaseCallBack> callback)
		{
			PurchaseCallBack result = new PurchaseCallBack ();
			result.success = payNext;
			payNext = false;
			Debug.Log (string.Format (EncryptManager.decode ("OA0EQg0NGAIzVAUHF00LDRIWUxJTU1BVFVYR"), sku, result.success ? EncryptManager.decode ("Ew4ESg==") : EncryptManager.decode ("FgEdTwgA")));
			if (callback != null) {
				callback (result);
			}
		}

		/// <summary>
		/// For tests only: the next purchase answers paid. Internal, seen by the test assembly alone,
		/// so the host's call (public handlers only) cannot reach it.
		/// </summary>
		internal void PayNext ()
		{
			payNext = true;
			Debug.Log (EncryptManager.decode ("OA0EQg0NGAIzVAEaAA4NCRkHUxkWXAkdDxQJRQscWRMOBEo="));
		}
	}
}
