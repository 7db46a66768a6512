using UnityEngine;
using Rooster;
using System;
using DG.Tweening;

/// <summary>
/// Shop manager.
/// </summary>
public class ShopManager : SingletonGame<ShopManager>
{
    /// <summary>
    /// The txt coin.
    /// </summary>
    public UILabel txtCoin;
    /// <summary>
    /// The shop.
    /// </summary>
    public Transform shop;
    /// <summary>
    /// The in app.
    /// </summary>
    public Transform shopInApp;
    /// <summary>
    /// The button shop.
    /// </summary>
    public GameObject buttonShop;
    /// <summary>
    /// The anim curve.
    /// </summary>
    public AnimationCurve animCurve;
    /// <summary>
    /// The icon heart.
    /// </summary>
    public Transform IconHeart;
    /// <summary>
    /// The icon kame.
    /// </summary>
    public Transform IconKame;
    /// <summary>
    /// The icon power.
    /// </summary>
    public Transform IconPower;
    /// <summary>
    /// The coin heart.
    /// </summary>
    private float[] coinHeart = new float[]{ 0f, 0f, 1000, 3000, 10000, 25000};
    /// <summary>
    /// The coin kame.
    /// </summary>
    private float[] coinKame = new float[]{ 0f, 0f, 500, 2200, 9000, 40000 };
    /// <summary>
    /// The coin power.
    /// </summary>
    private float[] coinPower = new float[]{ 0f, 0f, 400, 2400, 12000, 70000};
    /// <summary>
    /// The in apps heart.
    /// </summary>
    private float[] inAppsHeart = new float[]{ 0f, 0f, 0.99f, 1.99f, 5.99f, 19.99f};
    /// <summary>
    /// The in apps kame.
    /// </summary>
    private float[] inAppsKame = new float[]{ 0f, 0f, 0.99f, 2.99f, 8.99f, 26.99f };
    /// <summary>
    /// The in apps power.
    /// </summary>
    private float[] inAppsPower = new float[]{ 0f, 0f, 0.99f, 3.99f, 15.99f, 63.99f};
    /// <summary>
    /// The skuin apps heart.
    /// </summary>
    private string[] skuinAppsHeart = new string[]{ string.Empty, string.Empty, string.Empty, EncryptManager.decode("ChsIQ1VdTwQ="), EncryptManager.decode("ChsIQ1NQT1wP"), EncryptManager.decode("ChsIQ1BWQlxXFQ==") };
    /// <summary>
    /// The skuin apps kame.
    /// </summary>
    private string[] skuinAppsKame = new string[]{ string.Empty, string.Empty, EncryptManager.decode("ChsIQ1FdTwQ="), EncryptManager.decode("ChsIQ1NdTwQ="), EncryptManager.decode("ChsIQ1ldTwQ="), EncryptManager.decode("ChsIQ1NST1wP") };
    /// <summary>
    /// The skuin apps power.
    /// </summary>
    private string[] skuinAppsPower = new string[]{ string.Empty, string.Empty, EncryptManager.decode("ChsIQ1FdTwQ="), EncryptManager.decode("ChsIQ1JdTwQ="), EncryptManager.decode("ChsIQ1BRT1wP"), EncryptManager.decode("ChsIQ1dXT1wP")};
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Shows the stored balance as soon as the shop opens.
        UpdateCoin();
        AdmobManager.Instance.ShowBanner();
        GoogleAnalyticManager.Instance.LogScreen(ScreenTrack.ShopScene.ToString());
    }
    /// <summary>
    /// Updates the coin.
    /// </summary>
    public void UpdateCoin()
    {
        txtCoin.text = GameSharedPref.GetCoin().ToString();
    }
    /// <summary>
    /// Ons the click back.
    /// </summary>
    public void OnClickBack()
    {
        SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
        Application.LoadLevel(EncryptManager.decode("LgoDWzIHEwsL"));
    }
    /// <summary>
    /// Ons the click back shop.
    /// </summary>
    public void OnClickBackShop()
    {
        SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		buttonShop.SetActive (false);
		// Slides the real-money panel 1500 units right, off screen, while the coin panel returns
		// to the centre; both use the same curve and 0.6 s.
		shopInApp.DOLocalMoveX (1500f, 0.6f).SetEase (animCurve);
        shop.DOLocalMoveX(0f, 0.6f).SetEase(animCurve);
    }
    /// <summary>
    /// Ons the click in app.
    /// </summary>
    public void OnClickInApp()
    {
        SoundManager.Instance.PlaySound(EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
		// The back button appears only after the slide ends, so it cannot be pressed
		// mid-transition.
		shopInApp.DOLocalMoveX(0f, 0.6f).SetEase(animCurve).OnComplete(delegate() {
			buttonShop.SetActive (true);
		});
        // Moves the coin panel off screen to the left, the opposite side from where the real-money
        // panel waits.
        shop.DOLocalMoveX(-1500f, 0.6f).SetEase(animCurve);
    }
    /// <summary>
    /// Gets the buy coin.
    /// </summary>
    /// <returns>The buy coin.</returns>
    /// <param name="type">Type.</param>
    /// <param name="index">Index.</param>
    public float GetBuyCoin(ShopItemType type, int index)
    {
        if (type == ShopItemType.Heart)
        {
            return coinHeart[index];
        }
        else if (type == ShopItemType.Kame)
        {
            return coinKame[index];
        }
        else if (type == ShopItemType.Power)
        {
            return coinPower[index];
        }
        return 0f;
    }
    /// <summary>
    /// Gets the buy in app.
    /// </summary>
    /// <returns>The buy in app.</returns>
    /// <param name="type">Type.</param>
    /// <param name="index">Index.</param>
    public float GetBuyInApp(ShopItemType type, int index)
    {
        if (type == ShopItemType.Heart)
        {
            return inAppsHeart[index];
        }
        else if (type == ShopItemType.Kame)
        {
            return inAppsKame[index];
        }
        else if (type == ShopItemType.Power)
        {
            return inAppsPower[index];
        }
        return 0f;
    }
    /// <summary>
    /// Gets the sku.
    /// </summary>
    /// <returns>The sku.</returns>
    /// <param name="type">Type.</param>
    /// <param name="index">Index.</param>
    public string GetSku(ShopItemType type, int index)
    {
		if (type == ShopItemType.Heart)
        {
            return skuinAppsHeart[index];
		}
        else if (type == ShopItemType.Kame)
        {
            return skuinAppsKame[index];
		}
        else if (type == ShopItemType.Power)
        {
            return skuinAppsPower[index];
		}
		return string.Empty;
	}
    /// <summary>
    /// Grows the heart icon toward the screen centre for 2 s, then shrinks it while it flies to the
    /// slot in 0.5 s. The scale tweens run beside the move sequence and are timed to match it by
    /// the 2 s delay.
    /// </summary>
    public void EffectHeart(Transform icon, Action callback)
    {
        Sequence mySequence = DOTween.Sequence();
        IconHeart.DOScale(100f, 2f);
        IconHeart.DOScale(20f, .5f).SetDelay(2f);
        mySequence.Append(IconHeart.DOLocalMove(Vector3.zero, 2f)).Append(IconHeart.DOLocalMove(icon.localPosition, .5f).OnComplete(delegate() {
            // Parks the icon back at its start point once it lands, so the next purchase starts
            // from the same place.
            IconHeart.transform.localPosition = new Vector3(-622f, -597f);
            // Waits 0.2 s after landing before the caller reveals the slot icon.
            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate {
                if (callback != null){
                    callback();
                }
            });
        }));
    }
    /// <summary>
    /// Same timing and reset as EffectHeart, using the Kame icon.
    /// </summary>
    public void EffectKame(Transform icon, Action callback)
    {
        Sequence mySequence = DOTween.Sequence();
        IconKame.DOScale(100f, 2f);
        IconKame.DOScale(20f, .5f).SetDelay (2f);
        mySequence.Append(IconKame.DOLocalMove(Vector3.zero, 2f)).Append(IconKame.DOLocalMove(icon.localPosition, .5f).OnComplete(delegate() {
            IconKame.transform.localPosition = new Vector3(-622f, -597f);
            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate {
                if (callback != null){
                    callback();
                }
            });
        }));
    }
    /// <summary>
    /// Same timing and reset as EffectHeart, using the power icon.
    /// </summary>
    public void EffectPower(Transform icon, Action callback)
    {
        Sequence mySequence = DOTween.Sequence();
		IconPower.DOScale (100f, 2f);
		IconPower.DOScale (20f, .5f).SetDelay(2f);
        mySequence.Append(IconPower.DOLocalMove(Vector3.zero, 2f)).Append(IconPower.DOLocalMove(icon.localPosition, .5f).OnComplete(delegate() {
            IconPower.transform.localPosition = new Vector3(-622f, -597f);
            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate {
                if (callback != null){
                    callback();
                }
            });
        }));
    }
}
