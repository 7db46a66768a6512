/*
 * Drives the map scene: a horizontal scroll of worlds with page dots and a highlight, plus a level
 * panel that slides in when a world is chosen. World buttons set worldId before calling
 * ShowLevelInWorld. A nonzero worldId makes Back slide the panels back instead of leaving the
 * scene. Start hooks the scroll events, so dragging hides the highlight and stopping moves it to
 * the world in view.
 */
using UnityEngine;
using System.Collections.Generic;
using Rooster;
using DG.Tweening;

public class MapManager : SingletonGame <MapManager>
{
	public List <Transform> levelWorldList;
	public List<GameObject> dotList;
	public List<GameObject> levelItemList;
	public Transform levelGroup;
	public UIScrollView scrollView;
	public UIScrollView scrollViewChild;
	public UIGrid gridChild;
	public Transform effectBack;
	public Transform worldGroup;
	public UILabel txtRuntime;
	public int worldId { get; set;}

	//	awake
	private void Start()
	{
		Time.timeScale = 1f;

		scrollView.onStoppedMoving += OnStoppedWord;
		scrollView.onDragStarted += OnDragStartWord;
		dotList[0].SetActive(true);

		Singleton <AdmobManager>.Instance.HideBanner ();
		SoundManager.Instance.PlayMusic (Constants.MENU_MUSIC);
		Singleton <GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MapScene.ToString());
	}
	//	end

	private void OnDragStartWord ()
	{
		effectBack.gameObject.SetActive(false);
	}

	private void OnStoppedWord ()
	{
		effectBack.gameObject.SetActive(true);
		// The stopped scroll x is rounded and compared by absolute value with each world's local
		// x: a scroll at -640.4 becomes -640 and matches a world at 640. The first match gets the
		// highlight and gives the dot index.
		float localX = Mathf.RoundToInt(scrollView.transform.localPosition.x); 
		int numberItem = -1;
		for (int i = 0; i < levelWorldList.Count; i++)
		{
			if (Mathf.RoundToInt (Mathf.Abs (levelWorldList [i].localPosition.x)) == Mathf.RoundToInt (Mathf.Abs (localX)))
			{
				numberItem = i;
				effectBack.parent	= levelWorldList[i];
				effectBack.localPosition = Vector3.zero;
				break;
			}
		}

		for (int i = 0; i < dotList.Count; i++)
		{
			dotList[i].SetActive (false);
		}

		dotList [numberItem].SetActive (true);
	}

	public void OnClickBack()
	{
		BackButton ();	
	}

	public AnimationCurve curve;

	private void BackButton ()
	{
		// worldId 0 means the level panel is closed. When it is open, the tween's completion
		// resets worldId and the scroll, clip and grid offsets, so the next world opens from the
		// start.
		if (worldId > 0)
		{
			worldGroup.DOLocalMoveY (0, 0.58f).SetEase( curve);
			levelGroup.DOLocalMoveY (-1000, 0.58f).SetEase( curve).OnComplete(() => {
				levelGroup.gameObject.SetActive (false);
				worldId = 0;

				scrollViewChild.transform.localPosition = Vector3.zero;
				scrollViewChild.panel.clipOffset =new Vector2 (0,0);
				gridChild.transform.localPosition = Vector3.zero;
			});
		}
		else
		{
			Application.LoadLevel (EncryptManager.decode("LgoDWzIHEwsL"));
		}
	}

	public void ShowLevelInWorld (string mapName)
	{
		levelGroup.gameObject.SetActive (true);
		worldGroup.DOLocalMoveY (1000, 0.58f).SetEase( curve);
		levelGroup.DOLocalMoveY (0, 0.58f).SetEase( curve);

		txtRuntime.text = mapName;

		int levelInWorld = GameSharedPref.GetLevelInWorld (worldId);
		// Shifts the grid so the highest reached level sits at the panel origin: with 5 levels
		// reached, item index 4's x is negated.
		gridChild.transform.localPosition = new Vector3 (-levelItemList [levelInWorld - 1].transform.localPosition.x, gridChild.transform.localPosition.y);
	}
}
