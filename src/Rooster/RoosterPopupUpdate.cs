/*
 * Update popup that RoosterAdManager shows when the server reports a newer version. Show moves it
 * to the world origin and displays the server message, and Hide moves it 1500 units off. GameAd
 * must be set through Show before the download or cancel buttons are used.
 */
using UnityEngine;
using System;

namespace Rooster{
	public class RoosterPopupUpdate : SingletonGame<RoosterPopupUpdate> {
		public static bool IsShow;
		private GameAd _gameAd;
		public UILabel txtMessage;
		public GameAd GameAd {
			get {
				return _gameAd;
			}
			set {
				_gameAd = value;
			}
		}

		public void Show (GameAd gameAd) {
			if (RoosterPopupExit.IsShow) {
				return;
			}
			transform.position = Vector3.zero;
			GameAd = gameAd;
			IsShow = true;
			txtMessage.text = gameAd.gameConfig.message;
		}

		public void OnClickDownload () {
			Application.OpenURL (GameAd.gameConfig.url);
			Hide ();
		}

		public void OnCancel (Action callback) {
			// Application.Quit does not end this method, so Hide and the callback still run after
			// it.
			if (GameAd.gameConfig.forceUpdate) {
				Application.Quit ();
			}
			Hide ();
			if (callback != null) {
				callback ();
			}
		}

		void Hide () {
			transform.position = Vector3.one * 1500;
			IsShow = false;
		}

		public void Custom (Action callback) {
			if (callback != null) {
				callback ();
			}
		}
	}
}
