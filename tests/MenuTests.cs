// Tests of the screens around the levels: loading, menu, map, shop, the end screen, and the studio's ad SDK.
using GooglePlayGames;
using Rooster;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The message of the confirm popup now in the scene.
	/// </summary>
	static string PopupMessage ()
	{
		return Get<PopupConfirm> ().txtMessage.text;
	}

	static void Buy (string button)
	{
		// Click the shop button, confirm, then wait 3.5 s so the purchase and its popups are done
		// before the checks.
		Cmd ("click " + button, "call PopupConfirm.OnClickYes", "wait 3.5");
	}

	[Fact]
	public void Loading_skip_or_the_splash_reaches_the_menu ()
	{
		Load (Host.LOADING);
		// Skipping the loading screen reaches the menu within 0.1 s.
		Cmd ("call LoadingManager.OnClickSkip", "wait 0.1");
		Assert.Equal (MENU, Engine.ActiveScene);
		Assert.NotNull (Get<MenuManager> ());

		Load (Host.LOADING);
		// On the splash path, light and full are on at 2 s, light is off by 3.2 s, and the menu is
		// loaded by 3.7 s.
		Wait (2);
		LoadingManager loading = Get<LoadingManager> ();
		Assert.True (loading.light.activeSelf && loading.full.activeSelf);
		Wait (1.2f);
		Assert.False (loading.light.activeSelf);
		Wait (0.5f);
		Assert.Equal (MENU, Engine.ActiveScene);
	}

	[Fact]
	public void Menu_first_run_writes_the_starting_values_once ()
	{
		Load (MENU);
		Assert.True (GameSharedPref.IsFirst ());
		// First run starts with lives 2, kame 2, power 40, coins 100 and max world 1.
		Assert.Equal (new[] { 2, 2, 40, 100, 1 }, new[] { GameSharedPref.GetLife (), GameSharedPref.GetKame (), GameSharedPref.GetPower (), GameSharedPref.GetCoin (), GameSharedPref.GetMaxWorld () });
		Assert.True (SoundManager.Instance.IsSoundOn && SoundManager.Instance.IsMusicOn);
		// SetCoin adds, 100 + 50 = 150; loading the menu again keeps that sum instead of writing
		// 100 again.
		GameSharedPref.SetCoin (50);
		Load (MENU);
		Assert.Equal (150, GameSharedPref.GetCoin ());
	}

	[Fact]
	public void Menu_sound_and_music_buttons_toggle_and_show_their_state ()
	{
		Load (MENU);
		MenuManager menu = Get<MenuManager> ();
		// Each sound click toggles the state and shows it on the sprite; a second click goes back.
		Cmd ("call MenuManager.OnClickSound");
		Assert.False (SoundManager.Instance.IsSoundOn);
		Assert.Equal (D ("MCA4YCU7OSMo"), menu.buttonSound.spriteName);
		Cmd ("call MenuManager.OnClickSound");
		Assert.Equal (D ("MCA4YCU7OSs="), menu.buttonSound.spriteName);

		Cmd ("call MenuManager.OnClickMusic");
		Assert.False (SoundManager.Instance.IsMusicOn);
		Assert.Equal (D ("Ljo+ZyI7OSMo"), menu.buttonMusic.spriteName);
		Cmd ("call MenuManager.OnClickMusic");
		Assert.True (SoundManager.Instance.transform.Find (Constants.MENU_MUSIC).GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void Menu_play_and_shop_load_their_scenes ()
	{
		Load (MENU);
		Cmd ("call MenuManager.OnClickPlay");
		Assert.Equal (MAP, Engine.ActiveScene);
		Load (MENU);
		Cmd ("call MenuManager.OnClickShop");
		Assert.Equal (SHOP, Engine.ActiveScene);
	}

	[Fact]
	public void Menu_leaderboard_opens_after_sign_in_and_free_coins_sends_the_invite ()
	{
		Load (MENU);
		Cmd ("call MenuManager.OnClickLeaderBoard", "call MenuManager.OnClickFreeCoin");
		Assert.True (PlayGamesPlatform.Instance.IsAuthenticated ());
		// Sign-in has to come before the leaderboards are shown, checked by the order of the two
		// lines in the output.
		Assert.True (Out.IndexOf ("[play games] signed in") < Out.IndexOf ("[play games] all leaderboards shown"));
		Assert.Contains ("[facebook] invite", Out);
	}

	[Fact]
	public void Menu_remove_ads_refused_changes_nothing ()
	{
		Load (MENU);
		Cmd ("call MenuManager.OnClickRemoveAds");
		Assert.False (GameSharedPref.IsRemoveAds ());
		// The first remove-ads click stores nothing; PayNext as a command throws, while the direct
		// call makes the next payment succeed, so the second click sets the flag.
		Assert.ThrowsAny<System.Exception> (() => Cmd ("call InAppManager.PayNext"));
		InAppManager.Instance.PayNext ();
		Cmd ("call MenuManager.OnClickRemoveAds");
		Assert.True (GameSharedPref.IsRemoveAds ());
	}

	[Fact]
	public void Menu_escape_asks_and_yes_quits ()
	{
		Load (MENU);
		// Escape, once released, and half a second bring the exit confirm, and only its yes quits.
		Cmd ("key Escape", "keyup Escape", "wait 0.5");
		Assert.Equal (Constants.MENU_EXIT_GAME, PopupMessage ());
		Assert.DoesNotContain ("Application.Quit", Out);
		Cmd ("call PopupConfirm.OnClickYes");
		Assert.Contains ("Application.Quit", Out);
	}

	[Fact]
	public void Map_shows_locks_and_best_coins_and_picks_an_open_level ()
	{
		Load (MENU);
		// Levels 1 to 3 of world 1 are open, and level 1 has a best of 30 coins.
		GameSharedPref.SetLevelInWorld (1, 3);
		GameSharedPref.SetMaxCoinLevel (1, 1, 30);
		Load (MAP);
		Assert.Equal (D ("CAcYQAY7GwQeKxEbFk8BAAQs") + 2, Host.Find ("World2").GetComponent<UISprite> ().spriteName);
		Cmd ("click World2");
		// World 2 is locked, so clicking it leaves the level group hidden.
		Assert.False (Get<MapManager> ().levelGroup.gameObject.activeSelf);
		Cmd ("click World1", "wait 1");
		Assert.Equal ("30", Host.Find ("Level1").GetComponent<MapItemLevel> ().txtScore.text);
		Assert.Equal (D ("CAcYQAY7GgAYERk="), Host.Find ("Level3").GetComponent<UISprite> ().spriteName);
		Assert.Equal (D ("CAcYQAY7GgAYERktCUEABw=="), Host.Find ("Level4").GetComponent<UISprite> ().spriteName);
		Assert.Equal (D ("CAcYQAY7GgAYERktB0EQHz4fHAoI"), Host.Find ("Level7").GetComponent<UISprite> ().spriteName);
		// A locked level keeps the map; the open level 3 loads the game and stores 3 as the
		// current level.
		Cmd ("click Level4");
		Assert.Equal (MAP, Engine.ActiveScene);
		Cmd ("click Level3");
		Assert.Equal (GAME, Engine.ActiveScene);
		Assert.Equal (3, GameSharedPref.GetCurrentLevel ());
	}

	[Fact]
	public void Map_swipe_settles_on_the_nearest_world_moves_the_dot_and_back_returns_to_the_worlds_then_the_menu ()
	{
		Load (MENU);
		Load (MAP);
		// Worlds sit 400 apart: a drag of -250 is nearer -400 than 0, so it settles on world 2;
		// -5000 stops at world 7.
		Cmd ("drag ScrollView -250");
		Assert.True (Host.Find ("Dot2").activeSelf);
		Assert.DoesNotContain (Engine.SceneObjects, g => g.name == "Dot1" && g.activeSelf);
		Assert.Equal (-400, Host.Find ("ScrollView").transform.localPosition.x);
		Cmd ("drag ScrollView -5000");
		Assert.True (Host.Find ("Dot7").activeSelf);
		// Back from the levels returns to the worlds with worldId 0; back again loads the menu.
		Cmd ("drag ScrollView 3000", "click World1", "wait 1", "call MapManager.OnClickBack", "wait 1");
		Assert.Equal (0, Get<MapManager> ().worldId);
		Cmd ("call MapManager.OnClickBack");
		Assert.Equal (MENU, Engine.ActiveScene);
	}

	[Fact]
	public void Shop_buys_with_coins_until_the_max ()
	{
		Load (MENU);
		// The first run gave 100 coins, so this makes 40000; the first heart costs 1000, leaving
		// 39000 with 3 lives.
		GameSharedPref.SetCoin (39900);
		Load (SHOP);
		Buy ("BuyHeart");
		Assert.Equal (3, GameSharedPref.GetLife ());
		Assert.Equal (39000, GameSharedPref.GetCoin ());
		Assert.Equal ("39000", Get<ShopManager> ().txtCoin.text);
		Buy ("BuyHeart");
		Buy ("BuyHeart");
		Buy ("BuyHeart");
		// Three more hearts cost 38000 together, leaving 1000 at 6 lives, where the shop refuses
		// with the max message.
		Assert.Equal (6, GameSharedPref.GetLife ());
		Assert.Equal (1000, GameSharedPref.GetCoin ());
		Cmd ("click BuyHeart", "wait 0.5");
		Assert.Equal (Constants.SHOP_MAX_ITEM, PopupMessage ());
		Assert.Equal (6, GameSharedPref.GetLife ());
	}

	[Fact]
	public void Shop_prices_and_skus_follow_each_item_count ()
	{
		Load (MENU);
		Load (SHOP);
		ShopItem kame = Host.Find ("Kame").GetComponent<ShopItem> ();
		ShopItem power = Host.Find ("Power").GetComponent<ShopItem> ();
		// At the starting counts kame costs 500 and power 400; after adding 3 kame and 60 power,
		// they cost 40000 and 70000 and their skus change with them.
		Assert.Equal (500f, kame.GetCoin ());
		Assert.Equal (D ("ChsIQ1FdTwQ="), kame.GetSku ());
		Assert.Equal (400f, power.GetCoin ());
		Assert.Equal ("400", power.txtCoin.text);
		GameSharedPref.SetKame (3);
		GameSharedPref.SetPower (60);
		Assert.Equal (40000f, kame.GetCoin ());
		Assert.Equal (D ("ChsIQ1NST1wP"), kame.GetSku ());
		Assert.Equal (70000f, power.GetCoin ());
		Assert.Equal (D ("ChsIQ1dXT1wP"), power.GetSku ());
	}

	[Fact]
	public void Shop_with_too_few_coins_slides_to_the_real_money_panel ()
	{
		Load (MENU);
		Load (SHOP);
		// With 100 coins the 400 power is not bought; the coin panel slides off to -1500 and the
		// in-app panel in to 0.
		Buy ("BuyPower");
		Assert.Equal (40, GameSharedPref.GetPower ());
		Assert.Equal (100, GameSharedPref.GetCoin ());
		Assert.Equal (-1500, Get<ShopManager> ().shop.localPosition.x, 1);
		Assert.Equal (0, Get<ShopManager> ().shopInApp.localPosition.x, 1);
	}

	[Fact]
	public void Shop_in_app_purchases_fail_unpaid_and_change_nothing ()
	{
		Load (MENU);
		Load (SHOP);
		Cmd ("click Pack1", "click BuyKameInApp");
		Assert.Equal (100, GameSharedPref.GetCoin ());
		Assert.Equal (2, GameSharedPref.GetKame ());
		Assert.False (GameSharedPref.IsRemoveAds ());
		// Both unpaid purchases fail, and the output holds exactly two InAppFail events, counted
		// by splitting on the name.
		Assert.Equal (2, Out.Split (EventCategory.InAppFail.ToString ()).Length - 1);
	}

	[Fact]
	public void End_screen_confirm_goes_to_the_map ()
	{
		Load (Host.END);
		Wait (0.5f);
		Assert.Equal (D ("IA4BQRVEHxZOHRsYEFwGCEESHQ1DXA8WAREJFwsBHkMGAw4VDBNFAxERGwZPD0wMEhABCkAPWU4PCUUVBhUPTw9LQQYXBgVUBh0KQEI="), PopupMessage ());
		// Yes on the end screen's confirm loads the map.
		Cmd ("call PopupConfirm.OnClickYes");
		Assert.Equal (MAP, Engine.ActiveScene);
	}
}
