/*
 * Shows a rotating ad from RoosterAdManager.gameList on an NGUI UITexture and opens the ad's link
 * on click. Init is called from OnEnable and by RoosterAdManager once the list arrives. It
 * restores the saved position for this idAd, shows the next ad and calls ReloadAd. LoadAd reports
 * a view and then sets the texture. Downloaded images are cached on the GameAd objects, so an ad
 * that comes round again needs no new download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Rooster{
	public class ItemAd : MonoBehaviour {
		public DisplayTypeAd displayType;
		/// <summary>
		/// Part of the PlayerPrefs key, so each ad slot with its own idAd keeps its own rotation
		/// position.
		/// </summary>
		public int idAd;
		UITexture texture;
		WWW www;
		GameAd _gameAd;
		int indexAd = 0;
		public GameAd gameAd {
			get {
				return _gameAd;
			}
			set {
				_gameAd = value;
			}
		}

		/// <summary>
		/// Returns the ad at indexAd and advances it, saving the advanced value before wrapping.
		/// With 3 ads and indexAd 2, ad 2 is returned, 3 is saved and indexAd becomes 0; Init later
		/// reads 3 and resets it to 0. Returns null when the list is null or empty.
		/// </summary>
		public GameAd GetAdDisplay () {

			if (SingletonGame<RoosterAdManager>.Instance.gameList == null || SingletonGame<RoosterAdManager>.Instance.gameList.Count == 0) {
				return null;
			}
			// indexAd is below Count here, because Init and the wrap below keep it there.
			GameAd result = SingletonGame<RoosterAdManager>.Instance.gameList[indexAd];
			indexAd++;
			PlayerPrefs.SetInt (EncryptManager.decode("CgEJSxklEg==") + idAd,indexAd);
			if (indexAd >= SingletonGame<RoosterAdManager>.Instance.gameList.Count) {
				indexAd = 0;
			}
			return result;
		}

		void OnEnable () {
			// Without a list nothing happens here; RoosterAdManager.GetAds calls Init on every
			// active ItemAd once the list arrives.
			if (SingletonGame<RoosterAdManager>.Instance.gameList != null && SingletonGame<RoosterAdManager>.Instance.gameList.Count > 0) {
				Init ();
			}
		}

		public void Init () {
			// Stops any earlier cycle and any pending downloads, so repeated Init calls do not
			// stack timers.
			StopAllCoroutines ();
			indexAd = PlayerPrefs.GetInt (EncryptManager.decode("CgEJSxklEg==") + idAd);
			// Also catches a saved index that now lies past the end because the list is shorter
			// than before.
			if (indexAd >= SingletonGame<RoosterAdManager>.Instance.gameList.Count) {
				indexAd = 0;
			}
			LoadAd ();
			ReloadAd ();
		}

		void OnClick () {
			if (gameAd != null) {
				SingletonGame<RoosterAdManager>.Instance.PutClickAd (gameAd._id);
				Application.OpenURL (gameAd.url);
			}
		}

		public void LoadAd () {
			gameAd = GetAdDisplay ();
			// With no ads, gameAd becomes null and the shown texture stays as it was.
			if (gameAd == null) {
				return;
			}
			SingletonGame<RoosterAdManager>.Instance.PutViewAd (gameAd._id);
			SetTexture (gameAd);
		}

		public void ReloadAd () {
			StartCoroutine (EncryptManager.decode("MQoBQQAA"));
		}

		IEnumerator Reload () {
			while (true) {
				// Waits adConfig.timeChange seconds, or 12 when no config has been loaded, before
				// each new ad.
				yield return new WaitForSeconds (SingletonGame<RoosterAdManager>.Instance.adConfig == null ? 12 : SingletonGame<RoosterAdManager>.Instance.adConfig.timeChange);
				LoadAd ();
			}
		}

		public void SetTexture (GameAd gameAd) {
			if (texture == null) {
				texture = GetComponent<UITexture> ();
			}

			// With a cached texture of the shown size, that texture is used directly. Otherwise
			// the shown size is downloaded and displayed, and the other size is downloaded into
			// the cache only. An empty or null URL for the shown size leaves the texture
			// unchanged.
			if (displayType == DisplayTypeAd.Small) {

				if (gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null) {
					if (gameAd.textureAdSmall != null) {
						Shader shader = Shader.Find (EncryptManager.decode("NgEBRxVLIhcPGgYCBFwGAhVTMAYPQRgQCg=="));
						if (shader != null) {
							texture.mainTexture = gameAd.textureAdSmall;
						}
					} else {
						StartCoroutine (GetTextureSmall2D (gameAd, true));
						if (gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null) {
							StartCoroutine (GetTextureFull2D (gameAd, false));
						}
					}
				}
			} else if (displayType == DisplayTypeAd.Big) {
				if (gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null) {
					if (gameAd.textureAdFull != null) {
						Shader shader = Shader.Find (EncryptManager.decode("NgEBRxVLIhcPGgYCBFwGAhVTMAYPQRgQCg=="));
						if (shader != null) {
							texture.mainTexture = gameAd.textureAdFull;
						}
					} else {
						if (gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null) {
							StartCoroutine (GetTextureSmall2D (gameAd, false));
						}
						StartCoroutine (GetTextureFull2D (gameAd, true));
					}
				}
			}
		}

		IEnumerator GetTextureSmall2D (GameAd gameAd, bool IsShow) {
			WWW www = new WWW (gameAd.smallImageUrl);
			yield return www;
			Shader shader = Shader.Find (EncryptManager.decode("NgEBRxVLIhcPGgYCBFwGAhVTMAYPQRgQCg=="));
			if (shader != null) {
				if (IsShow) {
					// A failed small download falls back to a texture from Resources, both on
					// screen and in the cache; if that texture loads, this GameAd's small URL is
					// not fetched again.
					if (www.error != null) {
						texture.mainTexture = Resources.Load (EncryptManager.decode("DQoacQYFGwA="), typeof(Texture2D)) as Texture2D;
					} else {
						texture.mainTexture = www.texture;
					}
				}

				if (www.error != null) {
					gameAd.textureAdSmall = Resources.Load (EncryptManager.decode("DQoacQYFGwA="), typeof(Texture2D)) as Texture2D;
				} else {
					gameAd.textureAdSmall = www.texture;
				}

			}
		}

		IEnumerator GetTextureFull2D (GameAd gameAd, bool IsShow) {
			WWW www = new WWW (gameAd.bigImageUrl);
			yield return www;
			Shader shader = Shader.Find (EncryptManager.decode("NgEBRxVLIhcPGgYCBFwGAhVTMAYPQRgQCg=="));
			if (shader != null) {
				// A failed big download changes nothing and leaves textureAdFull null, so the next
				// SetTexture tries again.
				if (IsShow) {
					if (www.error == null) {
						texture.mainTexture = www.texture;
					}
				}
				if (www.error == null) {
					gameAd.textureAdFull = www.texture;
				}
			}
		}

	}
}
