// The host's scenes around the game: loading, menu, map, shop, end screen and more games, each built from the Make helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

// A scene button: a click runs the handler wired to it, as a UI button's click list does.
public class HostButton : MonoBehaviour
{
	public Action onClick;

	void OnClick ()
	{
		onClick ();
	}
}

// The splash animation's part: its events call the loading screen's handlers in turn, the last one going to the menu.
public class HostSplash : MonoBehaviour
{
	IEnumerator Start ()
	{
		LoadingManager lm = GetComponent<LoadingManager> ();
		yield return new WaitForSeconds (0.5f);
		lm.ShowLight ();
		yield return new WaitForSeconds (1f);
		lm.ShowFull ();
		yield return new WaitForSeconds (1f);
		lm.HideLight ();
		yield return new WaitForSeconds (0.5f);
		lm.GotoMenu ();
	}
}

public static class MenuScenes
{
	public static void Register ()
	{
		Scene (Host.LOADING, nameof (LoadingManager), Loading);
		Scene (Make.D ("LgoDWzIHEwsL"), nameof (MenuManager), Menu);
		Scene (Make.D ("Lg4dfQIBGAA="), nameof (MapManager), Map);
		Scene (Make.D ("MAcCXjIHEwsL"), nameof (ShopManager), Shop);
		Scene (Host.END, nameof (EndGokuManager), End);
		Scene (Host.MORE_GAMES, nameof (MoreGameManager), MoreGames);
	}

	static void Scene (string name, string manager, Action builder)
	{
		Engine.RegisterScene (name, builder);
		Host.SceneByManager[manager] = name;
	}

	// The splash: its light and full pictures wait for the animation to show them.
	static void Loading ()
	{
		LoadingManager lm = Make.Add<LoadingManager> ("Loading");
		lm.light.SetActive (false);
		lm.full.SetActive (false);
		lm.gameObject.AddComponent<HostSplash> ();
	}

	static void Menu ()
	{
		Make.Sound ();
		Popup ();
		Make.Add<MenuManager> ("Menu");
		Gps ();
		Make.Add<GameContext> ("GameContext");
		Make.Add<OpenIABEventManager> ("OpenIABEventManager");
		AdSdk ();
		Banner ("Banner", null, DisplayTypeAd.Small, 1);
	}

	// Worlds side by side in the scroll view (400 apart, one dot each); one row of seven levels shown for the chosen world.
	static void Map ()
	{
		Make.Sound ();
		GameObject root = Make.Obj ("Map");
		MapManager mm = root.AddComponent<MapManager> ();
		mm.worldGroup = Make.Obj ("Worlds", root.transform).transform;
		mm.scrollView = Make.Add<UIScrollView> ("ScrollView", mm.worldGroup);
		Transform dots = Make.Obj ("Dots", mm.worldGroup, 0, -300).transform;
		mm.levelGroup = Make.Obj ("Levels", root.transform, 0, -1000).transform;
		mm.txtRuntime = Make.Add<UILabel> ("WorldName", mm.levelGroup, 0, 300);
		mm.scrollViewChild = Make.Add<UIScrollView> ("LevelScrollView", mm.levelGroup);
		mm.gridChild = Make.Add<UIGrid> ("Grid", mm.scrollViewChild.transform);
		Button ("Back", root.transform, mm.OnClickBack);
		mm.curve = new AnimationCurve ();
		mm.levelWorldList = new List<Transform> ();
		mm.dotList = new List<GameObject> ();
		mm.levelItemList = new List<GameObject> ();
		for (int i = 0; i < 7; i++) {
			MapItemWorld w = Make.Add<MapItemWorld> ("World" + (i + 1), mm.scrollView.transform, i * 400);
			w.gameObject.AddComponent<UISprite> ();
			w.worldId = i + 1;
			w.worldLock = i >= 5;
			w.mapName = "World " + (i + 1);
			w.txtWorldName.text = w.mapName;
			mm.levelWorldList.Add (w.transform);
			mm.dotList.Add (Make.Obj ("Dot" + (i + 1), dots, i * 30));
			mm.dotList[i].SetActive (false);
		}
		mm.effectBack = Make.Obj ("EffectBack", mm.levelWorldList[0]).transform;
		for (int i = 0; i < 7; i++) {
			MapItemLevel l = Make.Add<MapItemLevel> ("Level" + (i + 1), mm.gridChild.transform, i * mm.gridChild.cellWidth);
			l.gameObject.AddComponent<UISprite> ();
			l.level = i + 1;
			l.levelBoss = i == 6;
			mm.levelItemList.Add (l.gameObject);
		}
		mm.levelGroup.gameObject.SetActive (false);
	}

	// The coin shop (a row per item, six icon slots each) and the real-money panel waiting off screen at x 1500.
	static void Shop ()
	{
		Make.Sound ();
		Popup ();
		GameObject root = Make.Obj ("Shop");
		ShopManager sm = root.AddComponent<ShopManager> ();
		sm.txtCoin = Make.Add<UILabel> ("Coins", root.transform, 0, 300);
		sm.shop = Make.Obj ("CoinShop", root.transform).transform;
		sm.shopInApp = Make.Obj ("InAppShop", root.transform, 1500).transform;
		sm.animCurve = new AnimationCurve ();
		sm.IconHeart = Make.Obj ("FlyHeart", root.transform, -622, -597).transform;
		sm.IconKame = Make.Obj ("FlyKame", root.transform, -622, -597).transform;
		sm.IconPower = Make.Obj ("FlyPower", root.transform, -622, -597).transform;
		Button ("Back", root.transform, sm.OnClickBack);
		Button ("GetCoins", sm.shop, sm.OnClickInApp);
		sm.buttonShop = Button ("BackToShop", root.transform, sm.OnClickBackShop);
		sm.buttonShop.SetActive (false);
		string[] titles = { "Heart", "Kame", "Power" };
		for (int t = 0; t < titles.Length; t++) {
			ShopItem item = Make.Add<ShopItem> (titles[t], sm.shop, 0, 150 - t * 150);
			item.type = (ShopItemType)t;
			item.title = titles[t];
			item.iconList = new List<GameObject> ();
			for (int i = 0; i < 6; i++)
				item.iconList.Add (Make.Obj ("Icon", Make.Obj ("Slot" + (i + 1), item.transform, 100 + i * 60).transform));
			Button ("Buy" + titles[t], item.transform, item.OnClickBuyCoin);
			Button ("Buy" + titles[t] + "InApp", item.transform, item.OnClickBuyInApp);
		}
		int[] coins = { 5000, 12000, 30000, 80000 };
		float[] money = { 0.99f, 1.99f, 4.99f, 9.99f };
		for (int i = 0; i < coins.Length; i++) {
			InAppItem pack = Make.Add<InAppItem> ("Pack" + (i + 1), sm.shopInApp, 0, 150 - i * 100);
			pack.coin = coins[i];
			pack.money = money[i];
			pack.sku = "coins" + (i + 1);
		}
	}

	// The last screen: it opens its confirm popup at once (the popup is made first so its Start runs first).
	static void End ()
	{
		Make.Sound ();
		Popup ();
		Make.Add<EndGokuManager> ("End");
	}

	// The more-games list (rows copied from a prefab into the grid) and the exit popup, hidden at 2000 with its ad off.
	static void MoreGames ()
	{
		Make.Sound ();
		AdSdk ();
		GameObject root = Make.Obj ("MoreGames");
		MoreGameManager mg = root.AddComponent<MoreGameManager> ();
		mg.grid = Make.Add<UIGrid> ("Grid", root.transform);
		mg.item = Make.Add<MoreGameItem> ("Row");
		mg.itemP = Make.Add<MoreGameItem> ("RowPortrait");
		Make.Asset (mg.item.gameObject);
		Make.Asset (mg.itemP.gameObject);
		Button ("Back", root.transform, mg.OnClickBack);
		RoosterPopupExit exit = Make.Obj ("PopupExit").AddComponent<RoosterPopupExit> ();
		exit.transform.localPosition = Vector3.one * 2000;
		exit.itemAd = Banner ("ExitAd", exit.transform, DisplayTypeAd.Big, 2);
		exit.itemAd.gameObject.AddComponent<AdExitClick> ();
		exit.itemAd.gameObject.SetActive (false);
		Button ("ExitTry", exit.transform, exit.OnClickTry);
		Button ("ExitQuit", exit.transform, exit.OnClickExit);
		Button ("ExitCancel", exit.transform, exit.OnClickCancel);
	}

	// The studio SDK's scene objects: the server client, the ad manager (the game is older than the served one) and the update popup, off screen.
	static void AdSdk ()
	{
		Make.Add<HTTPClientMain> ("HTTPClientMain").url = AdServer.Url;
		RoosterAdManager ram = Make.Add<RoosterAdManager> ("RoosterAdManager");
		ram.gameVersion = 1;
		ram.autoLoadAd = true;
		ram.gameId = "this-game";
		ram.userId = "player-1";
		ram.moregamebackScene = Make.D ("LgoDWzIHEwsL");
		RoosterPopupUpdate update = Make.Add<RoosterPopupUpdate> ("PopupUpdate");
		update.transform.position = Vector3.one * 1500;
		Button ("UpdateDownload", update.transform, update.OnClickDownload);
		Button ("UpdateCancel", update.transform, () => update.OnCancel (null));
	}

	// Sign-in and leaderboards, active; the level board first, the coins board second (as PutLevel and PutHighestScore use them).
	public static void Gps ()
	{
		GPSManager gps = Make.Add<GPSManager> ("GPSManager");
		gps.IsActive = true;
		gps.LeaderBoards = new List<string> { "board-level", "board-coins" };
	}

	// An ad banner: the texture it shows on the same object.
	static ItemAd Banner (string name, Transform parent, DisplayTypeAd type, int id)
	{
		GameObject go = Make.Obj (name, parent);
		go.AddComponent<UITexture> ();
		ItemAd ad = go.AddComponent<ItemAd> ();
		ad.displayType = type;
		ad.idAd = id;
		return ad;
	}

	// The shared confirm popup (the game scene may use it too): a fade holding the panel that slides in from y 800; its tweens wait for Show.
	public static PopupConfirm Popup (Transform parent = null)
	{
		PopupConfirm pc = Make.Obj ("PopupConfirm", parent).AddComponent<PopupConfirm> ();
		pc.fade = Make.Obj ("Fade", pc.transform);
		pc.fade.AddComponent<UISprite> ();
		pc.tweenAlpha = pc.fade.AddComponent<TweenAlpha> ();
		pc.tweenAlpha.from = 0;
		pc.tweenAlpha.to = 0.7f;
		pc.panelPopup = Make.Obj ("Panel", pc.fade.transform, 0, 800);
		pc.tweenPosition = pc.panelPopup.AddComponent<TweenPosition> ();
		pc.tweenPosition.from = new Vector3 (0, 800, 0);
		pc.tweenAlpha.duration = pc.tweenPosition.duration = 0.4f;
		pc.tweenAlpha.enabled = pc.tweenPosition.enabled = false;
		pc.txtTitle = Make.Add<UILabel> ("Title", pc.panelPopup.transform, 0, 100);
		pc.txtMessage = Make.Add<UILabel> ("Message", pc.panelPopup.transform);
		Button ("Yes", pc.panelPopup.transform, pc.OnClickYes);
		Button ("No", pc.panelPopup.transform, pc.OnClickNo);
		Button ("Close", pc.panelPopup.transform, pc.OnClickExit);
		return pc;
	}

	static GameObject Button (string name, Transform parent, Action onClick)
	{
		GameObject go = Make.Obj (name, parent);
		go.AddComponent<HostButton> ().onClick = onClick;
		return go;
	}
}
