/*
 * Builds the more-games screen. Start requests the list for the current user and game. A non-empty
 * reply logs a view, is parsed, and becomes one grid item per game. Each item's icon downloads in
 * its own coroutine, which finishes after the grid has been laid out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rooster{
	public class MoreGameManager : Singleton<MoreGameManager> {
		public MoreGameItem item;
		public MoreGameItem itemP;
		public UIGrid grid;
		public ScreenType screenType;

		void Start () {
			HTTPClientMain.Instance.GET (RouterAds.GET_MOREGAMES, HTTPData.CreateData (new string[]{ EncryptManager.decode("FhwIXCgA"), EncryptManager.decode("BA4ASygA") },new string[]{ SingletonGame<RoosterAdManager>.Instance.userId ,SingletonGame<RoosterAdManager>.Instance.gameId}), (callback) => {
				if ((callback.json != null && callback.json != string.Empty)) {
					SingletonGame<RoosterAdManager>.Instance.PutViewMoreGame();
					GameAdData result = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json);
					ShowMoreGame(result.data.ToList());
				}
			});
			// Runs right after the request starts, not after its reply.
			Singleton<AdmobManager>.Instance.HideBanner();
		}

		public void ShowMoreGame (List<GameAd> list) {
			for (int i = 0; i < list.Count; i++) {
				// NORMAL uses item; any other screenType uses itemP.
				GameObject go = NGUITools.AddChild (grid.gameObject, screenType == ScreenType.NORMAL ? item.gameObject : itemP.gameObject);
				MoreGameItem moregame = go.GetComponent<MoreGameItem> ();
				moregame.url = list [i].url;
				moregame.adId = list [i]._id;
				moregame.txtName.text = list [i].gameName;
				StartCoroutine (DownloadIcon (moregame.image, list [i].icon));
			}
			// Called once after all children are added; icons that arrive later do not trigger
			// another layout.
			grid.Reposition ();
		}

		IEnumerator DownloadIcon (UITexture icon, string url) {
			WWW www = new WWW (url);
			yield return www;
			// The icon is assigned only when the named shader is found.
			Shader shader = Shader.Find (EncryptManager.decode("NgEBRxVLIhcPGgYCBFwGAhVTMAYPQRgQCg=="));
			if (shader != null) {
				icon.mainTexture = www.texture;
			}
		}

		public void OnClickBack () {
			Application.LoadLevel (SingletonGame<RoosterAdManager>.Instance.moregamebackScene);
		}
	}
}
