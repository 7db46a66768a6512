/*
 * Runs the defeat screen. Show stops the music, hides the joystick, shows the coins collected this
 * run and reports a level-fail event. The buttons either load another scene after an interstitial
 * ad or try a revive. The revive in OnClickShop depends on GameManager.checkRelife and
 * AdmobManager.CheckVideo, and on success it rebuilds the player in the current scene instead of
 * loading one.
 */
using UnityEngine;
using Rooster;

/// <summary>
/// Popup defeat.
/// </summary>
public class PopupDefeat : SingletonGame<PopupDefeat> {
	/// <summary>
	/// The txt coin.
	/// </summary>
	public UILabel txtCoin;
	/// <summary>
	/// The panel button.
	/// </summary>
	public Transform panelButton;
	/// <summary>
	/// The grid button.
	/// </summary>
	public UIGrid gridButton;
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show(){
		SoundManager.Instance.StopAllMusic ();
		SoundManager.Instance.PlaySound (EncryptManager.decode("BwoLSwAQ"));

		SingletonGame<ControllerManager>.Instance.HideJoyStick ();
		txtCoin.text = SingletonGame<ControllerManager>.Instance.totalCoinEat.ToString ();
        // The event label joins world and level with a dash. It then appends the coins collected,
        // the remaining time formatted by Utils.ConvertSecondToTimer, and the stored life, kame
        // and power, each after its own decoded separator.
        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelFail, EncryptManager.decode("LwobSw1EMAQHGBAWRRRD") + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() + EncryptManager.decode("QxMRDiILHwtOMRQGRRRD") + SingletonGame<ControllerManager>.Instance.totalCoinEat + EncryptManager.decode("QxMRDjUNGwBOTlU=") + Utils.ConvertSecondToTimer(SingletonGame<LevelManager>.Instance.GetTimeRemaining()) + EncryptManager.decode("QxMRDi0NEABOTlU=") + GameSharedPref.GetLife() + EncryptManager.decode("QxMRDioFGwBOTlU=") + GameSharedPref.GetKame() + EncryptManager.decode("QxMRDjELAQAcVE9S") + GameSharedPref.GetPower());
	}
	/// <summary>
	/// Ons the click home.
	/// </summary>
	public void OnClickHome(){
		// Each scene-changing handler shows an interstitial before Application.LoadLevel. They
		// differ only in the scene name and, for replay, an extra analytics event with the level.
		AdmobManager.Instance.ShowInterstitial ();
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		Application.LoadLevel (EncryptManager.decode("LgoDWzIHEwsL"));
	}
	/// <summary>
	/// Ons the click map.
	/// </summary>
	public void OnClickMap(){
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		AdmobManager.Instance.ShowInterstitial ();
		Application.LoadLevel (EncryptManager.decode("Lg4dfQIBGAA="));
	}
	/// <summary>
	/// Ons the click replay.
	/// </summary>
	public void OnClickReplay(){
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		AdmobManager.Instance.ShowInterstitial ();
		GoogleAnalyticManager.Instance.ReportEvent (EventCategory.ClickReplayGameDefeat, EncryptManager.decode("LwobSw1ETEU=") + SingletonGame<GameManager>.Instance.level);
		Application.LoadLevel (EncryptManager.decode("Lg4EQCYFGwA9FxAcAA=="));
	}
	/// <summary>
	/// Ons the click shop.
	/// </summary>
	public void OnClickShop(){
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		AdmobManager.Instance.ShowInterstitial ();
		GoogleAnalyticManager.Instance.ReportEvent (EventCategory.ClickRelifeInDefeatScreen, EncryptManager.decode("LwobSw1ETEU=") + SingletonGame<GameManager>.Instance.level);
		// Once a revive has started, checkRelife stays true, so a second attempt only shows a
		// message and returns.
		if (SingletonGame<GameManager>.Instance.checkRelife == true) {
            SingletonGame<PopupConfirm>.Instance.Show(EncryptManager.decode("NA4fXAgKEQ=="), EncryptManager.decode("MAAfXBhFVjwBAVURBEBDAw8fCkkRSxwcGAJMCgwMHEMfCFxBEAMXAA=="), null, null);
            return;
		}
		if (AdmobManager.Instance.CheckVideo () == true) {
			// The flag is set before the video plays, so the next tap on this button takes the
			// branch above.
			SingletonGame<GameManager>.Instance.checkRelife = true;
			AdmobManager.Instance.ShowVideo ();
			// Hides this popup and its parent, then spawns a new player at
			// BeginPoint.newPosition(). The camera follows it and ControllerManager takes it over
			// before life is restored. All of this runs in the same call, right after ShowVideo.
			gameObject.SetActive (false);
			transform.parent.gameObject.SetActive (false);
			Songoku player = PoolUtils.Spawn<Songoku> (EncryptManager.decode("MAADSQ4PAzUCFQwXFw=="), BeginPoint.Instance.newPosition (), Quaternion.identity);
			SingletonGame<SmoothFollow>.Instance.SetTarget (player.transform);
			SingletonGame<SmoothFollow>.Instance.ActiveCamera ();
			SingletonGame<ControllerManager>.Instance.SetController (player);
			SingletonGame<ControllerManager>.Instance.Relife ();
			SingletonGame<ControllerManager>.Instance.ResetLife ();
		} else {
			// When no video is available, only a message popup with no callbacks is shown, and
			// checkRelife is left unchanged.
			SingletonGame<PopupConfirm>.Instance.Show (EncryptManager.decode("NA4fXAgKEQ=="), EncryptManager.decode("MAAfXBhFViYPGlIGRVoMTBMWBQAVS0oUGkcYDQscWRcGAEs="), null, null);
		}
	}
}
