/*
 * Menu scene controller. Awake starts analytics and logs the screen. Start writes starting values
 * on first run, syncs the sound and music button sprites with SoundManager, destroys one extra
 * purchase event manager, hides the banner and starts menu music. Button handlers toggle sound or
 * music with matching sprites, load other scenes, and open the leaderboard, the invite or the
 * ad-removal purchase. Escape asks for confirmation before quitting.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class MenuManager : SingletonGame <MenuManager>
{
	public bool clearData;

	public UISprite buttonSound;
	public UISprite buttonMusic;

	//	awake
	private void Awake()
	{
		Singleton <GoogleAnalyticManager>.Instance.Init ();
		Singleton <GoogleAnalyticManager>.Instance.LogScreen (ScreenTrack.MenuScene.ToString ());
	}
	//	end

	//	start
	void Start()
	{
		// The PlayerPrefs wipe runs before the first-run check below.
		if (clearData)
			PlayerPrefs.DeleteAll ();

		// When IsFirst reports false, it writes 2 lives, 2 kame, 40 power, 100 coins and max world
		// 1, turns sound and music on, and calls SetFirst last.
		if (!GameSharedPref.IsFirst ())
		{
			GameSharedPref.SetLife(2);
			GameSharedPref.SetKame(2);
			GameSharedPref.SetPower(40);
			GameSharedPref.SetCoin(100);
			GameSharedPref.SetMaxWorld(1);
			SoundManager.Instance.SoundOn ();
			SoundManager.Instance.MusicOn ();
			GameSharedPref.SetFirst ();
		}

		DOTween.Init ();

	    if (SoundManager.Instance.IsMusicOn)
	    {
	    	buttonMusic.spriteName = EncryptManager.decode("Ljo+ZyI7OSs=");
	    }
	    else
	    {
	        buttonMusic.spriteName = EncryptManager.decode("Ljo+ZyI7OSMo");
	    }

	    if (SoundManager.Instance.IsSoundOn)
	    {
	        buttonSound.spriteName = EncryptManager.decode("MCA4YCU7OSs=");
	    }
	    else
	    {
	        buttonSound.spriteName = EncryptManager.decode("MCA4YCU7OSMo");
	    }

		OpenIABEventManager[] others = FindObjectsOfType<OpenIABEventManager> ();
		// When a second instance exists, only the entry at index 1 of the found array is
		// destroyed.
		if (others.Length > 1)
		{
			Destroy (others[1].gameObject);
		}

		Singleton <AdmobManager>.Instance.HideBanner ();
		SoundManager.Instance.PlayMusic (Constants.MENU_MUSIC);
		GameSharedPref.SetNewWorld ();
	}
	//	end
	
	/// sound
	public void OnClickSound()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
	    // The sprite is set for the state being switched to, then SoundManager is toggled; Start
	    // uses the same name pairs.
	    if (SoundManager.Instance.IsSoundOn)
	    {
	        buttonSound.spriteName = EncryptManager.decode("MCA4YCU7OSMo");
	        SoundManager.Instance.SoundOff();
	    }
	    else
	    {
	        buttonSound.spriteName = EncryptManager.decode("MCA4YCU7OSs=");
	        SoundManager.Instance.SoundOn();
	    }
	}
	///end

	public void OnClickMusic()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
	    if (SoundManager.Instance.IsMusicOn)
	    {
	        buttonMusic.spriteName = EncryptManager.decode("Ljo+ZyI7OSMo");
	        SoundManager.Instance.MusicOff();
	    }
	    else
	    {
	        buttonMusic.spriteName = EncryptManager.decode("Ljo+ZyI7OSs=");
	        SoundManager.Instance.MusicOn();
	    }
		// PlayMusic is called whichever way the toggle went.
		SoundManager.Instance.PlayMusic (Constants.MENU_MUSIC);
	}

	public void OnClickPlay ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		Application.LoadLevel (EncryptManager.decode("Lg4dfQIBGAA="));
	}
	
	public void OnClickShop ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		Application.LoadLevel (EncryptManager.decode("MAcCXjIHEwsL"));
	}

	public void OnClickLeaderBoard ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		GPSManager.Instance.AuthenticateAndShowLeaderBoard ();
	}

	public void OnClickFreeCoin()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));

		RenbeDor.BF.InviteFB ();
	}

	public void OnClickRemoveAds ()
	{
		// Only a successful purchase records ad removal and hides the banner; any other result
		// changes nothing.
		Singleton <InAppManager>.Instance.PurchaseProduct (EncryptManager.decode("EQoAQRcBKQQK"), (iap) => {
			if (iap.success)
			{
				GameSharedPref.RemoveAds ();
				Singleton <AdmobManager>.Instance.HideBanner ();
			}
		});
	}

	private void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
			// Each Escape press plays a click and shows the confirmation; Application.Quit runs
			// only from the confirm callback.
			SingletonGame <PopupConfirm>.Instance.Show(EncryptManager.decode("JjckekEjNygr"), Constants.MENU_EXIT_GAME, () => {
				Application.Quit ();
			});
		}
	}
}
