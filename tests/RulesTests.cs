// Tests of the rules the jobs rest on that need no scene: strings, request data, prefs, ads, scores, sound and banners.
using System.Collections.Generic;
using GooglePlayGames;
using Rooster;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// Builds a GameObject named after the type inside Engine.Build and returns the component the
	/// lambda added there.
	/// </summary>
	static T Spawn<T> () where T : Component
	{
		T c = null;
		Engine.Build (() => c = new GameObject (typeof(T).Name).AddComponent<T> ());
		return c;
	}

	[Fact]
	public void EncryptManager_round_trip_gives_back_the_text ()
	{
		// The encoded text differs from the input, and decoding gives it back.
		string encoded = EncryptManager.encode ("three coins left");
		Assert.NotEqual ("three coins left", encoded);
		Assert.Equal ("three coins left", EncryptManager.decode (encoded));
	}

	[Fact]
	public void HTTPData_pairs_keys_with_values_and_builds_the_query_string ()
	{
		// Keys and values are paired by index, and the query joins them after "?" with "&".
		Dictionary<string, string> data = HTTPData.CreateData (new[] { "a", "b" }, new[] { "1", "2" });
		Assert.Equal ("?a=1&b=2", HTTPData.GenerateURL (data));
	}

	[Fact]
	public void HTTPData_with_a_length_mismatch_gives_no_data ()
	{
		// Keys and values of different lengths give an empty dictionary, and that gives a bare
		// "?".
		Dictionary<string, string> data = HTTPData.CreateData (new[] { "a", "b" }, new[] { "1" });
		Assert.Empty (data);
		Assert.Equal ("?", HTTPData.GenerateURL (data));
	}

	[Fact]
	public void GameContext_defaults_show_interstitials_but_not_google_plus ()
	{
		Assert.True (GameContext.Instance.IsShowInter ());
		Assert.False (GameContext.Instance.IsGooglePlus ());
		// A config with googlePlus set turns interstitials off and google plus on.
		GameContext.Instance.crossAdConfig = new CrossAdsConfig () { googlePlus = true };
		Assert.False (GameContext.Instance.IsShowInter ());
		Assert.True (GameContext.Instance.IsGooglePlus ());
	}

	[Fact]
	public void Prefs_add_signed_amounts_and_keep_the_max_flags ()
	{
		GameSharedPref.SetCoin (100);
		// SetCoin adds signed amounts: 100 then -30 leaves 70.
		GameSharedPref.SetCoin (-30);
		Assert.Equal (70, GameSharedPref.GetCoin ());

		GameSharedPref.SetLife (5);
		Assert.False (GameSharedPref.IsMaxLife);
		// Reaching 6 lives sets the max flag, and it stays after going back to 5; power 100 + 20
		// likewise sets its own flag.
		GameSharedPref.SetLife (1);
		GameSharedPref.SetLife (-1);
		Assert.Equal (5, GameSharedPref.GetLife ());
		Assert.True (GameSharedPref.IsMaxLife);

		GameSharedPref.SetPower (100);
		Assert.False (GameSharedPref.IsMaxPower);
		GameSharedPref.SetPower (20);
		Assert.True (GameSharedPref.IsMaxPower);
		Assert.False (GameSharedPref.IsMaxKame);
	}

	[Fact]
	public void Prefs_keep_the_best_coins_the_open_levels_and_open_worlds_from_boss_rewards_through_a_save_and_reload ()
	{
		Assert.Equal (1, GameSharedPref.GetLevelInWorld (3));
		// The best coins keep the higher value, 30 over 20; a level never played reads 0.
		GameSharedPref.SetMaxCoinLevel (1, 2, 30);
		GameSharedPref.SetMaxCoinLevel (1, 2, 20);
		Assert.Equal (30, GameSharedPref.GetMaxCoinLevel (1, 2));
		Assert.Equal (0, GameSharedPref.GetMaxCoinLevel (1, 3));

		GameSharedPref.SetMaxWorld (1);
		// Without boss rewards the max world stays 1; rewards for bosses 1 and 2 raise it to 3.
		GameSharedPref.SetNewWorld ();
		Assert.Equal (1, GameSharedPref.GetMaxWorld ());
		GameSharedPref.SetRecieveKillBoss (1);
		GameSharedPref.SetRecieveKillBoss (2);
		GameSharedPref.SetNewWorld ();
		Assert.Equal (3, GameSharedPref.GetMaxWorld ());

		PlayerPrefs.SetInt ("Cat", 7);
		string file = System.IO.Path.GetTempFileName ();
		// The save and reload round trip keeps an unrelated key next to the game's values.
		Engine.SavePrefs (file);
		PlayerPrefs.DeleteAll ();
		Engine.LoadPrefs (file);
		System.IO.File.Delete (file);
		Assert.Equal (new[] { 7, 30, 3 }, new[] { PlayerPrefs.GetInt ("Cat"), GameSharedPref.GetMaxCoinLevel (1, 2), GameSharedPref.GetMaxWorld () });
	}

	[Fact]
	public void GPSManager_reports_the_level_number_and_the_sum_of_best_coins_once_signed_in ()
	{
		GPSManager gps = Spawn<GPSManager> ();
		gps.IsActive = true;
		gps.LeaderBoards = new List<string> { "levels", "coins" };
		Engine.Step ();
		// Before sign-in PutLevel reports nothing.
		gps.PutLevel (2, 3);
		Assert.DoesNotContain ("score", Out);

		gps.AuthenticateAndShowLeaderBoard ();
		Assert.True (PlayGamesPlatform.Instance.IsAuthenticated ());
		GameSharedPref.SetMaxCoinLevel (1, 1, 27);
		GameSharedPref.SetMaxCoinLevel (7, 7, 13);
		gps.PutLevel (2, 3);
		gps.PutHighestScore ();
		// Level 3 of world 2 is reported as 10, that is (2 - 1) * 7 + 3; the coin board gets the
		// sum of the best coins, 27 + 13 = 40.
		Assert.Contains ("score 10 to leaderboard levels", Out);
		Assert.Contains ("score 40 to leaderboard coins", Out);
	}

	[Fact]
	public void SoundManager_plays_one_music_at_a_time_and_none_when_music_is_off ()
	{
		SoundManager sound = null;
		Engine.Build (() => sound = Make.Sound ());
		string first = D ("MBsMSQQ7Nw=="), second = D ("MBsMSQQ7NA==");
		sound.MusicOff ();
		// With music off, PlayMusic adds no audio source.
		sound.PlayMusic (first);
		Assert.Empty (sound.GetComponentsInChildren<AudioSource> ());

		sound.MusicOn ();
		sound.PlayMusic (first);
		sound.PlayMusic (second);
		AudioSource[] sources = sound.GetComponentsInChildren<AudioSource> ();
		// Two musics give two sources, and only the latest one plays.
		Assert.Equal (2, sources.Length);
		Assert.False (sources[0].isPlaying);
		Assert.True (sources[1].isPlaying);
	}

	[Fact]
	public void SoundManager_button_helpers_toggle_the_state_and_show_it ()
	{
		SoundManager sound = null;
		UISprite button = null;
		Engine.Build (() => {
			sound = Make.Sound ();
			button = Make.Add<UISprite> ("button");
		});
		sound.SoundOn ();
		// The button helper turns sound off and shows "off"; the status helper only shows the
		// state; the music helper leaves music on and shows "on".
		sound.ChangeButtonSoundNGUI (button, "on", "off");
		Assert.Equal ("off", button.spriteName);
		Assert.False (sound.IsSoundOn);
		sound.ChangeStatusSoundNGUI (button, "on", "off");
		Assert.Equal ("off", button.spriteName);
		sound.ChangeButtonMusicNGUI (button, "on", "off");
		Assert.Equal ("on", button.spriteName);
		Assert.True (sound.IsMusicOn);
	}

	[Fact]
	public void Ads_show_a_video_once_per_request_and_nothing_once_removed ()
	{
		AdmobManager ads = AdmobManager.Instance;
		// Each request gives one video: none before it, and none again after it is shown.
		Assert.False (ads.CheckVideo ());
		ads.RequestVideo ();
		Assert.True (ads.CheckVideo ());
		ads.ShowVideo ();
		Assert.False (ads.CheckVideo ());

		ads.RequestInterstitial ();
		ads.ShowInterstitial ();
		ads.ShowInterstitial ();
		string shown = D ("OA4JXTxEHwsaEQcBEUcXBQAfUxoLQR0b");
		// Two shows after one interstitial request print the shown message only once.
		Assert.Equal (Out.IndexOf (shown), Out.LastIndexOf (shown));

		GameSharedPref.RemoveAds ();
		// With ads removed, a request gives no video, and a banner show prints its own message
		// after the output is cleared.
		ads.RequestVideo ();
		Assert.False (ads.CheckVideo ());
		Clear ();
		ads.ShowBanner ();
		Assert.Contains (D ("OA4JXTxEFwEdVAcXCEEVCQVJUwcMWgIcAABMDBFPCgsAGkA="), Out);
	}

	[Fact]
	public void ItemAd_cycles_through_the_games_and_wraps_its_stored_index ()
	{
		RoosterAdManager manager = Spawn<RoosterAdManager> ();
		ItemAd banner = Spawn<ItemAd> ();
		manager.gameList = new List<GameAd> { new GameAd () { _id = "a" }, new GameAd () { _id = "b" }, new GameAd () { _id = "c" } };
		string key = D ("CgEJSxklEg==") + banner.idAd;
		// Each call moves on one game and stores the index: after a, b and c it is 3, then it
		// wraps to a and stores 1.
		Assert.Equal ("a", banner.GetAdDisplay ()._id);
		Assert.Equal ("b", banner.GetAdDisplay ()._id);
		Assert.Equal ("c", banner.GetAdDisplay ()._id);
		Assert.Equal (3, PlayerPrefs.GetInt (key));
		Assert.Equal ("a", banner.GetAdDisplay ()._id);
		Assert.Equal (1, PlayerPrefs.GetInt (key));
		// An empty list from the server shows no game.
		manager.gameList = new List<GameAd> ();
		// An empty game list gives null.
		Assert.Null (banner.GetAdDisplay ());
	}
}
