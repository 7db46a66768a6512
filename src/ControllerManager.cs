/*
 * Runs the in-level HUD and touch controls for the player character. Start hooks tk2d buttons and
 * ETC joystick buttons to handlers that forward to the Songoku component and its
 * SongokuController2D, shows the background set for the current world, and shows the tutorial only
 * for one world-level pair. SetController must run before any input arrives, since the handlers
 * use songoku and songokuController. Life and beam counts live in totalLife and totalKame and are
 * redrawn by ShowLife and ShowBeam. A one-second coroutine counts down the level time, and
 * EndLevel and Relife stop and restart it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using DG.Tweening;

#pragma warning disable 618

public class ControllerManager : Rooster.SingletonGame<ControllerManager> {
	[HideInInspector]
	public SongokuController2D songokuController;
	[HideInInspector]
	public Songoku songoku;

	public tk2dButton buttonLeft;
	public tk2dButton buttonRight;
	public tk2dButton buttonRight1;
	public tk2dButton buttonJump;
	public tk2dButton buttonFire;
	public tk2dButton buttonFighting;
	public List<LifeAndPowerIcon> lifeList;
	public tk2dTextMesh bean;
	public tk2dTextMesh txtCoin;
	public tk2dTextMesh txtTimer;
	public Transform panelCoin;

	[Header("Hướng dẫn nút bấm")]
	public GameObject tutorial;
	public tk2dButton buttonSkip;
	/// <summary>
	/// Position that GoToCheckPoint restores; it stays Vector3.zero until SetCurrentCheckPoint is
	/// called.
	/// </summary>
	private Vector3 currentCheckPoint;
	/// <summary>
	/// Layout position of the fire button, read in Start. Placing the button at ten times this
	/// vector moves it away from its place, which is how it is hidden when no beam is left.
	/// </summary>
	private Vector3 posFire;

	public ETCButton etcLeft;
	public ETCButton etcRight;

	[HideInInspector]
	public int totalCoinEat;

	/// <summary>
	/// Per-world background objects. Start turns on one set and leaves the other sets as they are.
	/// </summary>
	public GameObject[] bg1s;
	public GameObject[] bg2s;
	public GameObject[] bg3s;
	public GameObject[] bg4s;
	public GameObject[] bg5s;
	private tk2dSprite btnLeftSprite;
	private tk2dSprite btnRightSprite;

	[HideInInspector]
	public int numberLife;
	[HideInInspector]
	public int numberKame;
	[HideInInspector]
	public int totalLife;
	[HideInInspector]
	public int totalKame;

	#region properties
	public bool gameOver {get;set;}
	#endregion

	#region Unity methods
	// Use this for initialization
	void Start () 
	{
		// Must be read before LoadLifeAndBeam moves the button, or the moved position would be
		// stored as the layout position.
		posFire = buttonFire.transform.localPosition;
		buttonFire.ButtonDownEvent += OnClickShootDown;
		buttonFire.ButtonUpEvent += OnClickShootUp;

		buttonJump.ButtonDownEvent += OnClickJumpDown;
		buttonJump.ButtonUpEvent += OnClickJumpUp;

		buttonFighting.ButtonDownEvent += OnClickFightingDown;
		buttonFighting.ButtonUpEvent += OnClickFightingUp;


		btnLeftSprite = buttonLeft.GetComponent<tk2dSprite>();
		btnRightSprite = buttonRight.GetComponent<tk2dSprite>();
		ShowCoin();
		ShowPower();
		UpdateTimer();
		LoadLifeAndBeam();

		// Joystick presses go to the Songoku* methods, which change the left and right button
		// sprites as well as the movement flags.
		etcLeft.onDown.AddListener(SongokuMoveLeft);
		etcRight.onDown.AddListener(SongokuMoveRight);
		etcLeft.onUp.AddListener(SongokuMoveLeftUp);
		etcRight.onUp.AddListener(SongokuMoveRightUp);

		// Test mode always shows bg3s, whatever the current world is.
		if(GameManager.Instance.test)
		{
			foreach(GameObject temp in bg3s)
			{
				temp.SetActive(true);
			}
		}
		else
		{
			if(GameSharedPref.GetCurrentWorld() == 1)
			{
				foreach(GameObject temp in bg1s)
				{
					temp.SetActive(true);
				}
			}
			else if(GameSharedPref.GetCurrentWorld() == 2)
			{
				foreach(GameObject temp in bg2s)
				{
					temp.SetActive(true);
				}
			}
			else if(GameSharedPref.GetCurrentWorld() == 3)
			{
				foreach(GameObject temp in bg3s)
				{
					temp.SetActive(true);
				}
			}
			else if(GameSharedPref.GetCurrentWorld() == 4)
			{
				foreach(GameObject temp in bg4s)
				{
					temp.SetActive(true);
				}
			}
			else if(GameSharedPref.GetCurrentWorld() == 5)
			{
				foreach(GameObject temp in bg5s)
				{
					temp.SetActive(true);
				}
			}
		}

		//Kiểm tra level để hiển thị tutorial
		if(GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() == EncryptManager.decode("UkJc"))
		{
			tutorial.SetActive(true);
			buttonSkip.ButtonDownEvent += OnClickSkipTutorial;
			// During the tutorial the fire button stays at its layout position even though
			// totalKame is still 0.
			buttonFire.transform.localPosition = posFire;
		}
		else
		{
			tutorial.SetActive(false);
		}
	}

	private void OnClickSkipTutorial(tk2dButton source)
	{
		Rooster.SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		// Placing the button by UpdateBeam's rule and destroying the tutorial wait about one frame
		// after the click sound.
		DOTween.Sequence()
		.AppendInterval(0.016f)
		.AppendCallback(() => 
		{
			buttonFire.transform.localPosition = totalKame > 0 ? posFire : posFire * 10f;
			Destroy(tutorial);
		});
	}

	/// <summary>
	/// Releases both directions and resets both sprites; it does nothing while songoku.isSaiyan is
	/// true.
	/// </summary>
	private void SongokuRelease()
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveLeftUp();
		songokuController.MoveRightUp();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxs="));
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABoc"));
	}

	/// <summary>
	/// Unlike OnClickMoveRightUp, there is no isSaiyan check, so a release still clears movement in
	/// that state.
	/// </summary>
	private void SongokuMoveRightUp()
	{
		songokuController.MoveRightUp();
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABoc"));
	}

	private void SongokuMoveLeftUp()
	{
		songokuController.MoveLeftUp();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxs="));
	}

	/// <summary>
	/// Pressing one direction also puts the other button back to its released sprite, so only one
	/// button looks pressed.
	/// </summary>
	private void SongokuMoveRight()
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveRight();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxs="));
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABocOk8AGAgFFg=="));
	}

	private void SongokuMoveLeft()
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveLeft();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxstBE0XBRcW"));
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABoc"));
	}

	public void ShowJoyStick()
	{
		etcLeft.gameObject.SetActive(true);
		etcRight.gameObject.SetActive(true);
	}

	public void HideJoyStick()
	{
		etcLeft.gameObject.SetActive(false);
		etcRight.gameObject.SetActive(false);
	}

	/// <summary>
	/// The tk2d direction handlers mirror the joystick ones. Start does not subscribe them.
	/// </summary>
	public void OnClickMoveLeftDown(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveLeft();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxstBE0XBRcW"));
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABoc"));
	}

	public void OnClickMoveLeftUp(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveLeftUp();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxs="));
	}

	public void OnClickMoveRightDown(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveRight();
		btnLeftSprite.SetSprite(EncryptManager.decode("DwoLWj4GAxEaGxs="));
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABocOk8AGAgFFg=="));
	}

	public void OnClickMoveRightUp(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.MoveRightUp();
		btnRightSprite.SetSprite(EncryptManager.decode("EQYKRhU7FBAaABoc"));
	}

	public void OnClickShootDown(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songoku.Fire();
	}

	public void OnClickShootUp(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songoku.StopFire();
	}

	private void OnClickJumpDown(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.Jump();
	}
	
	private void OnClickJumpUp(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songokuController.JumpUp();
	}

	private void OnClickFightingDown(tk2dButton source)
	{
		if(songoku.isSaiyan) return;
		songoku.Fighting();
	}

	private void OnClickFightingUp(tk2dButton source)
	{

	}

	#endregion

	/// <summary>
	/// Static shortcut to the songoku of the singleton instance.
	/// </summary>
	public static Songoku GetSongoku()
	{
		return Instance.songoku;
	}

	public void SetCurrentCheckPoint(Vector3 checkPoint)
	{
		currentCheckPoint = checkPoint;
	}

	public void GoToCheckPoint()
	{
		songoku.transform.position = currentCheckPoint;
	}

	/// <summary>
	/// Takes the controller from the same GameObject as the given Songoku.
	/// </summary>
	public void SetController(Songoku songoku)
	{
		songokuController = songoku.GetComponent<SongokuController2D>();
		this.songoku = songoku;
	}

	/// <summary>
	/// Reads the saved life and kame counts. With 3 saved lives, three slots show and all three are
	/// filled; the beam count starts at 0 and the fire button is moved aside.
	/// </summary>
	private void LoadLifeAndBeam()
	{
		numberLife = GameSharedPref.GetLife();
		numberKame = GameSharedPref.GetKame();
		totalLife = numberLife;
		totalKame = 0;
		buttonFire.transform.localPosition = posFire * 10f;
		ShowLife();
		ShowBeam();
	}

	/// <summary>
	/// Works in three passes: hide every icon and its child, show the first numberLife icons, then
	/// fill the first totalLife of them. With numberLife 3 and totalLife 2, three icons show and
	/// two are filled.
	/// </summary>
	private void ShowLife()
	{
		for(int i = 0; i < lifeList.Count; i++)
		{
			lifeList[i].gameObject.SetActive(false);
			lifeList[i].DeactiveChild();
		}

		for(int i = 0; i < numberLife; i++)
		{
			lifeList[i].gameObject.SetActive(true);
		}

		for(int i = 0; i < totalLife; i++)
		{
			lifeList[i].ActiveChild();
		}
	}

	private void ShowBeam()
	{
		bean.text = totalKame + string.Empty;
	}

	/// <summary>
	/// Leaves exactly one filled life icon.
	/// </summary>
	public void ResetLife()
	{
		totalLife = 1;
		ShowLife();
	}

	/// <summary>
	/// With totalLife 2 and life -2, the total becomes 0 and Death is called. The clamp only caps
	/// the total at the saved life count from above; it does not raise low values. The callback
	/// runs after the redraw.
	/// </summary>
	public void UpdateLife(int life, System.Action callback)
	{
		totalLife += life;
		if(totalLife <= 0)
		{
			songoku.Death();
		}
		if(totalLife > GameSharedPref.GetLife())
		{
			totalLife = GameSharedPref.GetLife();
		}
		ShowLife();
		if(callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The button's position follows the sign of the new total. With totalKame 0 and beam +1, the
	/// total becomes 1 and the button returns to posFire; a total of 0 or less moves it aside.
	/// </summary>
	public void UpdateBeam(int beam, System.Action callback)
	{
		totalKame += beam;
		if(totalKame <= 0)
		{
			buttonFire.transform.localPosition = posFire * 10f;
		}
		else
		{
			buttonFire.transform.localPosition = posFire;
		}
		ShowBeam();
		if(callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// totalCoinEat counts coins picked up in this level. The label is then reread from
	/// GameSharedPref, not from totalCoinEat.
	/// </summary>
	public void UpdateCoin(int coin)
	{
		totalCoinEat += coin;
		GameSharedPref.SetCoin(coin);
		txtCoin.text = GameSharedPref.GetCoin().ToString();
	}

	public void ShowCoin()
	{
		txtCoin.text = GameSharedPref.GetCoin().ToString();
	}

	public void ShowPower()
	{
	}

	/// <summary>
	/// Starts the coroutine by its string name. EndLevel and StartLevel stop it by the same string.
	/// </summary>
	public void UpdateTimer()
	{
		StartCoroutine(EncryptManager.decode("MBsMXBUoExMLGA=="));
	}

	/// <summary>
	/// Each second, time-- hands back the value before the decrement. If the field is 10, the local
	/// time is 10 and the field becomes 9. At 10, the music switches. At 0 or below, the level is
	/// lost. The label shows the value before the decrement.
	/// </summary>
	private IEnumerator StartLevel()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			int time = LevelManager.Instance.time--;
			if(time == 10)
			{
				Rooster.SoundManager.Instance.StopAllMusic();
				Rooster.SoundManager.Instance.PlayMusic(EncryptManager.decode("FwYASz4QHwYF"));
			}
			if(time <= 0)
			{
				gameOver = true;
				songoku.Death();
				StopCoroutine(EncryptManager.decode("MBsMXBUoExMLGA=="));
			}
			txtTimer.text = Utils.ConvertSecondToTimer(time);
		}
	}

	/// <summary>
	/// Stops the timer and hides the joystick before showing the defeat popup.
	/// </summary>
	public void GameOver()
	{
		EndLevel();
		UIMainManager.Instance.ShowPopupDefeat();
	}

	public void Win()
	{
		EndLevel();
		UIMainManager.Instance.ShowPopupVictory();
	}

	/// <summary>
	/// Shared by GameOver and Win: stops the timer, blocks the UI and hides the joystick.
	/// </summary>
	public void EndLevel()
	{
		StopCoroutine(EncryptManager.decode("MBsMXBUoExMLGA=="));
		UIMainManager.Instance.ShowBlock();
		HideJoyStick();
	}

	/// <summary>
	/// Undoes EndLevel's timer stop and joystick hiding, and carries on from the current
	/// LevelManager time.
	/// </summary>
	public void Relife()
	{
		ShowJoyStick();
		StartCoroutine(EncryptManager.decode("MBsMXBUoExMLGA=="));
	}

	/// <summary>
	/// After the shake, the scale is set back to one so the panel ends at unit scale whatever the
	/// shake leaves.
	/// </summary>
	public void ShakePanelCoin()
	{
		panelCoin.DOShakeScale(0.2f, 0.1f, 2, 10f)
			.OnComplete(() => 
			{
				panelCoin.localScale = Vector3.one;
			});
	}
}
