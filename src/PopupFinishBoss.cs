/*
 * Shows the boss-finish reward. Show lights starNumber stars and saves starNumber through
 * GameSharedPref.SetRecieveKillBoss. OnClickRecieve hides this object and opens the victory popup,
 * but only after a delayed callback in Show or ShowMainFull has set IsClick and slid buttonTouch
 * into view.
 */
using UnityEngine;
using System.Collections.Generic;
using Rooster;
using DG.Tweening;

/// <summary>
/// Popup finish boss.
/// </summary>
public class PopupFinishBoss : SingletonGame<PopupFinishBoss> {

    /// <summary>
    /// The button touch.
    /// </summary>
    public Transform buttonTouch;
    /// <summary>
    /// The light.
    /// </summary>
    public GameObject lightS;
    /// <summary>
    /// The full.
    /// </summary>
    public GameObject mainFull;
    /// <summary>
    /// The stars.
    /// </summary>
    public List<GameObject> stars;
    /// <summary>
    /// The is click.
    /// </summary>
    private bool IsClick = false;
    public void Show (int starNumber)
	{
		for(int i=1; i <=starNumber; i++)
		{
			// The last star keeps its TweenAlpha and TweenScale, so it still animates. Earlier
			// stars lose both components and are set to full alpha. For example, starNumber 3
			// leaves stars 0 and 1 static and star 2 animating.
			if(i == starNumber)
			{
				stars [i - 1].SetActive (true);
			}
			else if(i < starNumber)
			{
				stars [i - 1].SetActive (true);
				Destroy(stars [i - 1].GetComponent<TweenAlpha> ());
				Destroy(stars [i - 1].GetComponent<TweenScale> ());
				Color cc = stars [i - 1].GetComponent<UIWidget> ().color;
				stars [i - 1].GetComponent<UIWidget> ().color = new Color(cc.r, cc.g, cc.b, 1f);
			}
		}

		GameSharedPref.SetRecieveKillBoss (starNumber);

		// With five or more stars, Show never enables the button, so IsClick becomes true only
		// through ShowMainFull's two-second callback.
		if(starNumber < 5)
		{
			DOTween.Sequence().AppendInterval(3).AppendCallback(delegate {
				buttonTouch.DOLocalMoveY (-293f, 0.5f);
				IsClick = true;
			});
		}
	}
    public void ShowLight ()
	{
		lightS.SetActive (true);
	}
    public void ShowMainFull ()
	{
		mainFull.SetActive (true);
		DOTween.Sequence().AppendInterval(2f).AppendCallback(delegate {
			buttonTouch.DOLocalMoveY (-293f, 0.5f);
			lightS.SetActive (false);
			IsClick = true;
		});
	}
    public void OnClickRecieve ()
	{
		if (IsClick == false) {
			return;
		}
		gameObject.SetActive (false);
		SingletonGame<UIMainManager>.Instance.ShowPopupVictory ();
	}
}
