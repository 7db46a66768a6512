/*
 * Shows a coin pack's amount and price on two labels and buys it through the in-app manager when
 * clicked. On success it saves the coins, refreshes the shop's coin display, reports to analytics
 * and shows a popup; on failure it reports and shows a different popup.
 */
using UnityEngine;
using Rooster;

public class InAppItem : MonoBase
{
	public int coin;
	public float money;
	public string sku;
	public UILabel txtCoin;
	public UILabel txtMoney;

	void Start ()
	{
		txtCoin.text = coin.ToString ();
		// The float is joined to a dollar sign, so 0.99 shows as "0.99$".
		txtMoney.text = money + "$";
	}

	public void OnClick ()
	{
		Buy ();
	}

	public void OnClickBuy ()
	{
		Buy ();
	}

	void Buy ()
	{
		InAppManager.Instance.PurchaseProduct (sku, shop => {
			if (shop.success) {
				GameSharedPref.SetCoin(coin);
				ShopManager.Instance.UpdateCoin();
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppSuccess, EncryptManager.decode("IRoUDigKNxUeVCYHBk0GHxJTAAIWDlBV") + sku);
				PopupConfirm.Instance.Show(EncryptManager.decode("KgFATxEU"), EncryptManager.decode("IRoUDjIRFQYLBwZS") + coin + EncryptManager.decode("QwwCRw8X"), null);
			} else {
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppFail, EncryptManager.decode("IRoUDigKNxUeVDMTDEIGCEEAGBxDFEo=") + sku);
				PopupConfirm.Instance.Show(EncryptManager.decode("KgFATxEU"), EncryptManager.decode("IRoUDicFHwkLEFU=") + coin + EncryptManager.decode("QwwCRw8X"), null);
			}
		});
	}
}
