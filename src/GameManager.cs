/*
 * At scene start, clears the relife flag and restores normal time scale. Unless test is set, it
 * builds a level key from an encoded prefix plus the saved "world-level" pair, loads that prefab
 * and logs the screen with that key. It then hides the banner, preloads an interstitial and a
 * video, and ends leftover tweens. ShowGooglePlus calls GooglePlus2x only when the current
 * "world-level" pair equals one of four encoded values.
 */
using UnityEngine;
using Rooster;

public class GameManager: SingletonGame<GameManager>
{
	public bool test;
	public bool checkRelife;
	public string level { get; set; }

	//	awake
	private void Awake()
	{
		checkRelife = false;
		Time.timeScale = 1f;
		
		if (!test)
		{
			level = EncryptManager.decode("LwobSw0=") + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel();
			Utils.LoadPrefab (level);
			Singleton <GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MainGameScene.ToString() + "_" + level);
		}

		Singleton<AdmobManager>.Instance.HideBanner ();
		Singleton<AdmobManager>.Instance.RequestInterstitial ();
		Singleton<AdmobManager>.Instance.RequestVideo ();

		// Passing true completes running tweens before killing them, so tweens left from an
		// earlier scene finish and are then removed.
		DG.Tweening.DOTween.KillAll (true);
	}
	//	end


	public bool saiya;
	public void ShowGooglePlus()
	{
		if (GameSharedPref.GetCurrentWorld()+"-"+GameSharedPref.GetCurrentLevel() == EncryptManager.decode("UkJe")
		    	|| GameSharedPref.GetCurrentWorld()+"-"+GameSharedPref.GetCurrentLevel() == EncryptManager.decode("UkJY") 
		    	|| GameSharedPref.GetCurrentWorld()+"-"+GameSharedPref.GetCurrentLevel() == EncryptManager.decode("UUJf") 
		    	|| GameSharedPref.GetCurrentWorld()+"-"+GameSharedPref.GetCurrentLevel() == EncryptManager.decode("UUJY")
		    	)
		{
			GooglePlus2x.showGooglePlus(Constants.PACKAGE_NAME);
		}
	}

}
