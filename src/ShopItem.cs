/*
 * Controls one shop row for the Heart, Kame or Power type. Its level comes from GameSharedPref:
 * the life or kame count directly, or power divided by 20. That level selects the coin price and
 * store SKU from ShopManager's tables and the number of icons shown. A coin or in-app purchase
 * goes through CheckBuyItem, which updates the stored value, refreshes the row and the shop's coin
 * label, and runs a ShopManager fly-in effect. effectRun stays set until that effect ends.
 */
using Rooster;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Item.
/// </summary>
public class ShopItem : MonoBase
{
    /// <summary>
    /// The title.
    /// </summary>
    public string title;
    /// <summary>
    /// The coin.
    /// </summary>
    public int coin;
    /// <summary>
	/// The money.
	/// </summary>
	public float money;
    /// <summary>
	/// The sku.
	/// </summary>
	public string sku;
    /// <summary>
    /// The type.
    /// </summary>
    public ShopItemType type;
    /// <summary>
    /// The icon list.
    /// </summary>
    public List<GameObject> iconList;
    /// <summary>
    /// The txt title.
    /// </summary>
    public UILabel txtTitle;
    /// <summary>
    /// The txt coin.
    /// </summary>
    public UILabel txtCoin;
    /// <summary>
    /// The max sprite.
    /// </summary>
    public GameObject maxSprite;
    /// <summary>
	/// The effect run.
	/// </summary>
	private bool effectRun = false;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// The title and coin text come from inspector values first, but LoadIcon then replaces
		// txtCoin with the level-based price or the max label, and it may re-enable maxSprite.
		txtTitle.text = title;
		txtCoin.text = coin.ToString ();
		maxSprite.SetActive (false);
		LoadIcon ();
	}
	/// <summary>
	/// Ons the click buy coin.
	/// </summary>
	public void OnClickBuyCoin ()
	{
        // At max level the popup opens with an empty Yes action, so it only informs the player.
        if(IsMax()){
            SingletonGame<PopupConfirm>.Instance.Show(EncryptManager.decode("NA4fQAgKEQ=="), Constants.SHOP_MAX_ITEM, delegate
		    {
		
		    });
		    return;
        }
		// Taps are ignored while the icon effect from the last purchase is still running.
		if(effectRun == true){
			return;
		}
		SingletonGame<PopupConfirm>.Instance.Show(EncryptManager.decode("IAADSAgWGw=="), Constants.SHOP_BUY_ITEM, delegate
		{
			// The price is read when Yes is pressed and truncated to int. For example, a heart
			// count of 3 reads coinHeart[3] = 3000, which needs a balance of at least 3000.
			int intCoin = (int)GetCoin ();
			if (intCoin <= GameSharedPref.GetCoin ()) {
				GameSharedPref.SetCoin (-intCoin);
				CheckBuyItem ();
			} else {
				// When coins are short, the in-app panel slides in instead of a purchase.
				SingletonGame<ShopManager>.Instance.OnClickInApp ();
			}
		});
	}
	/// <summary>
	/// Ons the click buy in app.
	/// </summary>
	public void OnClickBuyInApp ()
	{
		if(IsMax()){
		    return;
		}
		// The SKU depends on the current level. Heart at levels 0 to 2, and Kame or Power at 0 or
		// 1, map to string.Empty.
		InAppManager.Instance.PurchaseProduct (GetSku (), delegate(PurchaseCallBack shop) {
			if (shop.success) {
				CheckBuyItem ();
				GoogleAnalyticManager.Instance.ReportEvent (EventCategory.InAppSuccess, EncryptManager.decode("IRoUDigKNxUeVCYHBk0GHxJTAAIWDlBV") + GetSku());
				GameSharedPref.RemoveAds();
				AdmobManager.Instance.HideBanner ();
			} else {
				GoogleAnalyticManager.Instance.ReportEvent (EventCategory.InAppFail, EncryptManager.decode("IRoUDigKNxUeVDMTDEIGCEEAGBxDFEo=") + GetSku());
			}
		});
	}
	/// <summary>
	/// Calls SetLife(1), SetKame(1) or SetPower(20) and reports the new value with the coin
	/// balance. It then refreshes this row and ShopManager's coin label before the effect starts.
	/// </summary>
	public void CheckBuyItem ()
	{
		if (type == ShopItemType.Heart) {
			GameSharedPref.SetLife (1);
			GoogleAnalyticManager.Instance.ReportEvent (EventCategory.BuyLife, EncryptManager.decode("IRoUDi0NEABOBwARBksQH0FJUw==") + GameSharedPref.GetLife () + EncryptManager.decode("QxMRDiILHwtOTlU=") + GameSharedPref.GetCoin ());
		} else if (type == ShopItemType.Kame) {
			GameSharedPref.SetKame (1);
			GoogleAnalyticManager.Instance.ReportEvent (EventCategory.BuyKame, EncryptManager.decode("IRoUDioFGwBOBwARBksQH0FJUw==") + GameSharedPref.GetKame () + EncryptManager.decode("QxMRDiILHwtOTlU=") + GameSharedPref.GetCoin ());
		} else if (type == ShopItemType.Power) {
			GameSharedPref.SetPower (20);
			GoogleAnalyticManager.Instance.ReportEvent (EventCategory.BuyPower, EncryptManager.decode("IRoUDjELAQAcVAYHBk0GHxJTSUk=") + GameSharedPref.GetPower () + EncryptManager.decode("QxMRDiILHwtOTlU=") + GameSharedPref.GetCoin ());
		}
		LoadIcon ();
		SingletonGame<ShopManager>.Instance.UpdateCoin ();
		// effectRun blocks further coin purchases until the effect callback clears it.
		effectRun = true;
		if (type == ShopItemType.Heart) {
			// The icon at the new level minus one is the one just filled. Its first child is
			// shrunk to zero and scales back to 1 over 0.5 s when ShopManager's effect finishes.
			// For example, a life count of 4 uses iconList[3], and a power of 60 uses iconList[2].
			Transform icon = iconList [GameSharedPref.GetLife () - 1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;
			SingletonGame<ShopManager>.Instance.EffectHeart (icon, delegate() {
				icon.GetChild(0).DOScale(1f, 0.5f);
				effectRun =false;
			});
		} else if (type == ShopItemType.Kame) {
			Transform icon = iconList [GameSharedPref.GetKame () - 1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;
			SingletonGame<ShopManager>.Instance.EffectKame (icon, delegate() {
				icon.GetChild(0).DOScale(1f, 0.5f);
				effectRun =false;
			});
		} else if (type == ShopItemType.Power) {
			Transform icon = iconList [GameSharedPref.GetPower () / 20 - 1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;
			SingletonGame<ShopManager>.Instance.EffectPower (icon, delegate() {
				icon.GetChild(0).DOScale(1f, 0.5f);
				effectRun =false;
			});
		}
	}
	public void LoadIcon ()
	{
		// The level is the stored count for Heart and Kame, and GetPower()/20 with integer
		// division for Power, so 70 gives 3.
		int max = 0;
		if (type == ShopItemType.Heart) {
			max = GameSharedPref.GetLife ();
			// Exactly 6 shows maxSprite, and 6 or more replaces the price with a decoded label.
			// Below 6 the price for the current level is shown; for example, Kame at 2 shows 500.
			if (max == 6) {
				maxSprite.SetActive (true);
			}
            if (max >= 6)
            {
                txtCoin.text = EncryptManager.decode("Lg4V");
            }
            else
            {
                txtCoin.text = SingletonGame<ShopManager>.Instance.GetBuyCoin(type, max).ToString();
            }
		} else if (type == ShopItemType.Kame) {
			max = GameSharedPref.GetKame ();
			if (max == 6) {
				maxSprite.SetActive (true);
			}
            if (max >= 6)
            {
                txtCoin.text = EncryptManager.decode("Lg4V");
            }
            else
            {
                txtCoin.text = SingletonGame<ShopManager>.Instance.GetBuyCoin(type, max).ToString();
            }
		} else if (type == ShopItemType.Power) {
			max = GameSharedPref.GetPower () / 20;
			if (max == 6) {
				maxSprite.SetActive (true);
			}
            if (max >= 6)
            {
                txtCoin.text = EncryptManager.decode("Lg4V");
            }
            else
            {
                txtCoin.text = SingletonGame<ShopManager>.Instance.GetBuyCoin(type, max).ToString();
            }
		}
		// The first max icons are shown and the rest are hidden, so max 0 hides them all.
		for (int i = 0; i < iconList.Count; i ++) {
			if (i < max) {
				iconList [i].SetActive (true);
			} else {
				iconList [i].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Uses the same level rule as LoadIcon. Any other type yields string.Empty.
	/// </summary>
	public string GetSku ()
	{
		int max = 0;
		if (type == ShopItemType.Heart) {
			max = GameSharedPref.GetLife ();
			return SingletonGame<ShopManager>.Instance.GetSku (type, max);
		} else if (type == ShopItemType.Kame) {
			max = GameSharedPref.GetKame ();
			return SingletonGame<ShopManager>.Instance.GetSku (type, max);
		} else if (type == ShopItemType.Power) {
			max = GameSharedPref.GetPower () / 20;
			return SingletonGame<ShopManager>.Instance.GetSku (type, max);
		}
		return string.Empty;
	}
    /// <summary>
    /// Uses the same level rule, and any other type costs 0. Only the Heart branch logs the price.
    /// </summary>
    public float GetCoin()
    {
		int max = 0;
		if (type == ShopItemType.Heart) {
			max = GameSharedPref.GetLife ();
			Debug.Log (EncryptManager.decode("Kz9NFEE=") + SingletonGame<ShopManager>.Instance.GetBuyCoin (type, max));
			return SingletonGame<ShopManager>.Instance.GetBuyCoin (type, max);
		} else if (type == ShopItemType.Kame) {
			max = GameSharedPref.GetKame ();
			return SingletonGame<ShopManager>.Instance.GetBuyCoin (type, max);
		} else if (type == ShopItemType.Power) {
			max = GameSharedPref.GetPower ()/20;
			return SingletonGame<ShopManager>.Instance.GetBuyCoin (type, max);
		}
        return 0f;
    }
	/// <summary>
	/// Reads only GameSharedPref's max flags, so any other type is never max.
	/// </summary>
	public bool IsMax ()
	{
		if (type == ShopItemType.Heart) {
			if (GameSharedPref.IsMaxLife == true) {
				return true;
			}
		} else if (type == ShopItemType.Kame) {
			if (GameSharedPref.IsMaxKame == true) {
				return true;
			}
		} else if (type == ShopItemType.Power) {
			if (GameSharedPref.IsMaxPower == true) {
				return true;
			}
		}
		return false;
	}
}
