/*
 * Exit popup opened with the Escape key. Show moves it to the local origin, activates its ItemAd,
 * which loads an ad if the list exists, and logs a view. Hide moves it 2000 units off on every
 * axis. RoosterPopupUpdate reads the static IsShow so the two popups do not overlap.
 */
using UnityEngine;
using System;

namespace Rooster{
	public class RoosterPopupExit : SingletonGame<RoosterPopupExit> {
		public ItemAd itemAd;
		public static bool IsShow;
		public void Show (Action callback) {
			IsShow = true;
			SingletonGame<RoosterAdManager>.Instance.PutViewExitGame ();
			itemAd.gameObject.SetActive (true);
			transform.localPosition = Vector3.zero;
			if (callback != null) {
				callback ();
			}
		}

		public void Hide (Action callback) {
			itemAd.gameObject.SetActive (false);
			transform.localPosition = Vector3.one * 2000;
			IsShow = false;
			if (callback != null) {
				callback ();
			}
		}

		public void OnClickTry () {
			if (itemAd.gameAd == null) {
				return;
			}
			SingletonGame<RoosterAdManager>.Instance.PutClickInExitGame ();
			SingletonGame<RoosterAdManager>.Instance.PutClickAd (itemAd.gameAd._id);
			Application.OpenURL (itemAd.gameAd.url);
		}

		public void OnClickExit () {
			Application.Quit ();
		}

		public void OnClickCancel () {
			Hide (null);
		}

		void Update () {
			// Pressing Escape while the popup is already open calls Show again and sends another
			// view log.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (RoosterPopupUpdate.IsShow) {
					return;
				}
				Show (null);
			}
		}
	}
}
