/*
 * Central singleton for ads and logging. Start optionally loads ads, fetches game info to offer an
 * update, and logs a daily-active event. GetAds works in two steps: an active-game request that
 * yields AdConfig and, only when that parses to a config, a request for the full ad list. The list
 * may be shuffled, then re-initialises every active ItemAd and stays cached in gameList. The Put
 * methods send log requests and ignore the replies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Security.Cryptography;

namespace Rooster{
	public class AdConfigData {
		public bool status;
		public AdConfig data;
	}

	public class AdConfig {
		/// <summary>
		/// Seconds between ad changes in ItemAd.
		/// </summary>
		public int timeChange;
		/// <summary>
		/// Compared with a fixed decoded value; a match shuffles the ad list.
		/// </summary>
		public string displayType;
	}

	public class RoosterAdManager:SingletonGame<RoosterAdManager>	{
		public string userId;
		public string gameId;
		public int gameVersion;
		public string moregamebackScene;
		/// <summary>
		/// When false, ads load only once LoadAd, GetAds or PingServer is called.
		/// </summary>
		public bool autoLoadAd;
		List<GameAd> _gameList;
		GameAd _gameInfo;
		AdConfig _adConfig;
		public List<GameAd> gameList {
			get {
				return _gameList;
			}
			set {
				_gameList = value;
			}
		}

		public AdConfig adConfig {
			get {
				return _adConfig;
			}
			set {
				_adConfig = value;
			}
		}

		public GameAd gameInfo{get{return _gameInfo;}set{_gameInfo=value;}}
		
		void Start () {
			if (autoLoadAd) {
				LoadAd ();
			}
			GetGameInfo ();
			PutActivePlayGame ();
		}

		public void GetGameInfo () {
			HTTPClientMain.Instance.GET (RouterAds.GET_GAME_INFO, HTTPData.CreateData (new string[]{ EncryptManager.decode("BA4ASygA") },new string[] {SingletonGame<RoosterAdManager>.Instance.gameId}), (callback) => {
				if (callback.json != null && callback.json != string.Empty) {
					try {
						// A failed parse or a reply without gameConfig ends in the catch below,
						// which logs an error and skips the version check.
						gameInfo = JsonUtils.ParserDataFromJsonString<GameInfoData>(callback.json).data;
						Debug.Log(gameInfo.gameConfig.version);
						CheckVersionUpdate ();
					} catch (Exception) {
						Debug.LogError (EncryptManager.decode("OCksZy05VkhOMxAGRWY3ODE3Eh0CDiwUBwsJAQ=="));
					}
				}
			});
		}

		public void ShowGooglePlus () {
			if (gameInfo != null) {
				GooglePlus2x.showGooglePlus (gameInfo.gPlus);
			} else {
				GooglePlus2x.showGooglePlus ();
			}
		}

		public void CheckVersionUpdate () {
			// Server version 5 with gameVersion 4 shows the popup; an equal or lower version does
			// nothing. Needs gameInfo and its gameConfig to be set.
			if(gameInfo.gameConfig.version > gameVersion) {
				SingletonGame<RoosterPopupUpdate>.Instance.Show (gameInfo);
			}
		}



		public void LoadAd (Action callback) {
			GetAds (callback);
		}

		public void LoadAd () {
			GetAds (null);
		}

		public void GetAds (Action getCallback) {
			// A loaded list is reused: the callback runs at once and no request is sent. The
			// callback runs only on success, and failed or empty replies never call it.
			if (gameList != null) {
				if (getCallback != null) {
					getCallback ();
				}
				return;
			}
			HTTPClientMain.Instance.GET (RouterAds.GET_ACTIVE_GAME, HTTPData.CreateData (new string[]{ EncryptManager.decode("FhwIXCgA"), EncryptManager.decode("BA4ASygA") },new string[]{userId, gameId}), (active) => {
				try {
					// The try covers only this first reply; the nested callback below runs later,
					// outside it.
					if (active.json != null && active.json != string.Empty && active.json != EncryptManager.decode("DRoBQg==")) {
						adConfig = JsonUtils.ParserDataFromJsonString<AdConfigData>(active.json).data;
						if (adConfig != null) {
							HTTPClientMain.Instance.GET (RouterAds.GET_ALL_ADS, HTTPData.CreateData (new string[]{ EncryptManager.decode("FhwIXCgA"), EncryptManager.decode("BA4ASygA") },new string[]{userId, gameId}), (callback) => {
								if (callback.json != null && callback.json != string.Empty) {
									Debug.Log(callback.json);
									gameList = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json).data.ToList();
									if (adConfig.displayType == EncryptManager.decode("EQ4DSg4J")) {
										// Ordering by fresh Guids gives a random order on each
										// load.
										gameList = gameList.OrderBy (d => Guid.NewGuid ()).ToList (); 
									}
									// Only active ItemAds are found; inactive ones pick up the
									// list in their OnEnable.
									ItemAd[] items = FindObjectsOfType<ItemAd> ();
									if (items.Length > 0) {
										for (int i = 0; i < items.Length; i++) {
											items [i].Init ();
										}
									}

									if (getCallback != null) {
										getCallback();
									}

								}
							});
						}
					}
				} catch (Exception) {
					Debug.LogError (EncryptManager.decode("OCksZy05VkhOMxAGRWY3ODE3Eh0CDiwUBwsJAQ=="));
				}
			});
		}

		/// <summary>
		/// The value arrays line up by position with the key arrays; a count mismatch makes
		/// CreateData return an empty dictionary, and the request then carries only "?".
		/// </summary>
		public void PutViewAd (string adId) {
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("BwoZTwgI"),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.GAME_AD_LOG,
				adId,
				LogType.VIEW_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void PutClickAd (string adId) {
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("BwoZTwgI"),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.GAME_AD_LOG,
				adId,
				LogType.CLICK_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}
		/// <summary>
		/// Sends nothing once gameList is loaded, because GetAds returns early.
		/// </summary>
		public void PingServer () {
			LoadAd ();
		}

		public void PutActivePlayGame () {
			// Puts gameId in the position that ad logs use for the ad id.
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("BwoZTwgI"),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.ACTIVE_IN_DAY_LOG,
				gameId,
				LogType.VIEW_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void PutViewExitGame () {
			// Exit and more-game views send three pairs with no id.
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.EXIT_GAME_LOG,
				LogType.VIEW_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void PutClickInExitGame () {
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.EXIT_GAME_CLICK_LOG,
				LogType.CLICK_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void PutViewMoreGame () {
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.MOREGAME_LOG,
				LogType.VIEW_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void PutClickInMoreGame (string adId) {
			HTTPClientMain.Instance.GET (RouterAds.AD_GAME_LOGS, HTTPData.CreateData (new string[] {
				EncryptManager.decode("DA0HSwIQIhweEQ=="),
				EncryptManager.decode("BwoZTwgI"),
				EncryptManager.decode("FxYdSw=="),
				EncryptManager.decode("FhwIXCgA")
			}, new string[] {
				LogType.CLICK_AD_IN_MOREGAME,
				adId,
				LogType.CLICK_LOG,
				userId
			}), 
			(callback) => {
				//ignored
			});
		}

		public void GetLeaderBoard () {

		}

		public void PutScore (int score) {

		}
	}
}
