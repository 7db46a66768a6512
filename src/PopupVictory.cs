// The victory popup: shows the level's coins, records the win and opens the next level.
using UnityEngine;
using Rooster;

public class PopupVictory : SingletonGame<PopupVictory>
{
	public UILabel txtCoin;

	public void Show ()
	{
		SoundManager.Instance.StopAllMusic ();
		SoundManager.Instance.PlaySound (EncryptManager.decode ("FQYOWg4WDw=="));
		SingletonGame<ControllerManager>.Instance.HideJoyStick ();
		int coin = SingletonGame<LevelManager>.Instance.MaxCoinLevel ();
		txtCoin.text = coin.ToString ();

		int world = GameSharedPref.GetCurrentWorld ();
		int level = GameSharedPref.GetCurrentLevel ();
		// Only a better coin count is stored.
		GameSharedPref.SetMaxCoinLevel (world, level, coin);
		// Only a win on the furthest open level opens the next one; replaying an earlier level
		// changes nothing, and winning level 7 asks for 8, which is capped back to 7.
		if (level == GameSharedPref.GetLevelInWorld (world))
			GameSharedPref.SetLevelInWorld (world, level + 1);
		// Each world whose boss reward is recorded opens the world after it.
		GameSharedPref.SetNewWorld ();

		GPSManager.Instance.PutLevel (world, level);
		GPSManager.Instance.PutHighestScore ();
		if (GameContext.Instance.IsGooglePlus ())
			GameManager.Instance.ShowGooglePlus ();
	}

	public void OnClickHome ()
	{
		Leave (EncryptManager.decode ("LgoDWzIHEwsL"));
	}

	public void OnClickMap ()
	{
		Leave (EncryptManager.decode ("Lg4dfQIBGAA="));
	}

	public void OnClickReplay ()
	{
		Leave (EncryptManager.decode ("Lg4EQCYFGwA9FxAcAA=="));
	}

	/// <summary>
	/// Shared by the three buttons: click sound, an interstitial ad, then the scene load.
	/// </summary>
	void Leave (string scene)
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode ("ARoZWg4KKQYCHRYZ"));
		AdmobManager.Instance.ShowInterstitial ();
		Application.LoadLevel (scene);
	}
}
