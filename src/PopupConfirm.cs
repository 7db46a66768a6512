/*
 * Drives a single confirmation dialog. Show fills the title and message, stores up to two
 * callbacks and plays the position and alpha tweens forward. A Yes, No or Exit click runs the
 * matching stored callback and then calls Hide. Hide reverses both tweens and turns the fade
 * object off after tweenPosition's duration, through a DOTween sequence that a later Show can
 * cancel.
 */
using UnityEngine;
using Rooster;
using System;
using DG.Tweening;

public class PopupConfirm : SingletonGame<PopupConfirm>
{
    public UILabel txtTitle;
    public UILabel txtMessage;
    public GameObject panelPopup;
    public GameObject fade;
    /// <summary>
    /// These hold the callbacks from the latest Show. Either may be null, and the click handlers
    /// skip a null one.
    /// </summary>
    private Action OnYesActionP;
    private Action OnNoActionP;
    private Sequence hideSequence;
    /// <summary>
    /// The tween position.
    /// </summary>
    public TweenPosition tweenPosition;
    /// <summary>
    /// The tween alpha.
    /// </summary>
    public TweenAlpha tweenAlpha;
    void Start()
    {
        fade.SetActive(false);
    }
    /// <summary>
    /// Show the specified title and message.
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="message">Message.</param>
    public void Show(string title, string message, Action OnYesAction)
    {
        // With a null No callback, the No and Exit buttons only hide the popup.
        Show(title, message, OnYesAction, null);
    }
    public void Show(string title, string message, Action OnYesAction, Action OnNoAction)
    {
        // Cancels the delayed fade-off from an earlier Hide. Without this, reopening within
        // tweenPosition.duration would have the fade switched off under the new popup.
        if (hideSequence != null)
            hideSequence.Kill();
        fade.SetActive(true);
        txtTitle.text = title;
        txtMessage.text = message;
        OnYesActionP = OnYesAction;
        OnNoActionP = OnNoAction;
        tweenPosition.Play(true);
        tweenAlpha.Play(true);
    }
    public void Hide()
    {
		
        tweenAlpha.PlayReverse ();
        tweenPosition.PlayReverse();
		hideSequence = DOTween.Sequence().AppendInterval(tweenPosition.duration).AppendCallback(delegate {
			fade.SetActive(false);
		});
    }
    public void OnClickYes()
    {
        SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
        if (OnYesActionP != null)
        {
            OnYesActionP();
        }
        Hide();
    }
    public void OnClickNo()
    {
        SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
        if (OnNoActionP != null)
        {
            OnNoActionP();
        }
        Hide();
    }
    /// <summary>
    /// Acts like No but plays no click sound.
    /// </summary>
    public void OnClickExit()
    {
        if (OnNoActionP != null)
        {
            OnNoActionP();
        }
        Hide();
    }
}
