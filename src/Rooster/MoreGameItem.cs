/*
 * One more-games entry, filled in by MoreGameManager.ShowMoreGame; a click logs adId and then
 * opens url.
 */
using UnityEngine;

namespace Rooster{
	public class MoreGameItem : MonoBehaviour {
		public UILabel txtName;
		public UITexture image;
		public string url;
		public string adId;
		void OnClick () {
			SingletonGame<RoosterAdManager>.Instance.PutClickInMoreGame (adId);
			Application.OpenURL (url);
		}
	}
}
