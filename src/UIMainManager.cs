/*
 * Coordinates in-game popups. ShowRoot hides the joystick and enables the popup root and input
 * blocker, and HideRoot reverses this. Each popup path calls ShowRoot first. The pause button is
 * hooked in Start. A press is ignored while the root is open, and otherwise the settings popup
 * opens 0.1 seconds later unless the root opened meanwhile or the game is over.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class UIMainManager : SingletonGame <UIMainManager>
{
	public GameObject uiRoot;
	public GameObject blockUI;

	[Header("victory và defeat và boss")]
	public GameObject popupVictory; 
	public GameObject popupDefeat;
	public GameObject popupFinishBoss;
	//------------------------------------------------//

	[Space(10)]
	public tk2dButton buttonPause;
	
	//	start
	void Start()
	{
		buttonPause.ButtonDownEvent += OnClickPause;
	}
	//	end

	public void ShowRoot ()
	{
		ControllerManager.Instance.HideJoyStick ();
		uiRoot.SetActive (true);
		blockUI.SetActive (true);
	}
	
	public void HideRoot ()
	{
		ControllerManager.Instance.ShowJoyStick ();
		uiRoot.SetActive (false);
		blockUI.SetActive (false);
	}

	public void ShowBlock ()
	{
		blockUI.SetActive (true);
	}

	private void OnClickPause (tk2dButton source)
	{
		print (EncryptManager.decode("Mw4YXQQ="));
		if (uiRoot.activeSelf)
			return;
		
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		
		Sequence s = DOTween.Sequence ();
		// The delay and the second activeSelf check let a popup opened during those 0.1 seconds,
		// such as victory or defeat, take the place of settings.
		s.AppendInterval (0.1f);
		s.AppendCallback (() => {
			if (!uiRoot.activeSelf)
				ShowPopupSetting ();
		});
	}

	public void ShowPopupSetting()
	{
		if (ControllerManager.Instance.gameOver)
			return;

		ShowRoot ();
		SingletonGame <PopupSettings>.Instance.Show ();
	}

	public void ShowPopupVictory ()
	{
		ShowRoot ();
		popupVictory.SetActive (true);
		SingletonGame<PopupVictory>.Instance.Show ();
	}

	public void ShowPopupDefeat ()
	{
		ShowRoot ();
		popupDefeat.SetActive (true);
		SingletonGame<PopupDefeat>.Instance.Show ();
	}
	
	public void ShowPopupFinishBoss (int numberStar)
	{
		// A saved key built from an encoded prefix plus numberStar is deleted before the popup is
		// chosen.
		PlayerPrefs.DeleteKey (EncryptManager.decode("EQoyRQgIGjoMGwYB") + numberStar);

		// When IsRecieveKillBoss returns true for this star count, the normal victory popup is
		// shown instead of the boss-finish popup.
		if (GameSharedPref.IsRecieveKillBoss (numberStar))
		{
			ShowPopupVictory ();
		}
		else
		{
			ShowRoot ();
			popupFinishBoss.SetActive (true);
			SingletonGame<PopupFinishBoss>.Instance.Show (numberStar);
		}
	}
}
