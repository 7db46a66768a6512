// Stand-in for the ad network bridge: banner, interstitial and rewarded video are log lines; the game's ad rules are kept.
using UnityEngine;

namespace Rooster
{
	/// <summary>
	/// Nothing is shown once ads are removed. An interstitial or a rewarded video is ready only
	/// after its request and is used up when shown.
	/// </summary>
	public class AdmobManager : Singleton<AdmobManager>
	{
		bool interstitialReady;
		bool videoReady;

		public void HideBanner ()
		{
			Debug.Log (EncryptManager.decode ("OA4JXTxEFAQAGhAARUYKCAUWHQ=="));
		}

		public void ShowBanner ()
		{
			if (GameSharedPref.IsRemoveAds ()) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEFwEdVAcXCEEVCQVJUwcMWgIcAABMDBFPCgsAGkA="));
				return;
			}
			Debug.Log (EncryptManager.decode ("OA4JXTxEFAQAGhAARV0LAxYd"));
		}

		public void RequestInterstitial ()
		{
			interstitialReady = true;
			Debug.Log (EncryptManager.decode ("OA4JXTxEHwsaEQcBEUcXBQAfUxsGXx8QHRMJAQ=="));
		}

		public void RequestVideo ()
		{
			videoReady = true;
			Debug.Log (EncryptManager.decode ("OA4JXTxEBAAZFQcWAEpDGggXFgZZDhgQHxIJFhYKHQ=="));
		}

		public void ShowInterstitial ()
		{
			if (GameSharedPref.IsRemoveAds ()) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEFwEdVAcXCEEVCQVJUwcMWgIcAABMDBFPCgsAGkA="));
				return;
			}
			if (!SingletonGame<GameContext>.Instance.IsShowInter ()) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEHwsaEQcBEUcXBQAfUwYFSEocAEcYDQdPGgwBC0cG"));
				return;
			}
			if (!interstitialReady) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEHwsaEQcBEUcXBQAfUwcMWkoZAQYIAAY="));
				return;
			}
			interstitialReady = false;
			Debug.Log (EncryptManager.decode ("OA4JXTxEHwsaEQcBEUcXBQAfUxoLQR0b"));
		}

		public bool CheckVideo ()
		{
			return videoReady && !GameSharedPref.IsRemoveAds ();
		}

		public void ShowVideo ()
		{
			if (GameSharedPref.IsRemoveAds ()) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEFwEdVAcXCEEVCQVJUwcMWgIcAABMDBFPCgsAGkA="));
				return;
			}
			if (!videoReady) {
				Debug.Log (EncryptManager.decode ("OA4JXTxEBAAZFQcWAEpDGggXFgZDQAUBTgsDBAYKHQ=="));
				return;
			}
			videoReady = false;
			Debug.Log (EncryptManager.decode ("OA4JXTxEBAAZFQcWAEpDGggXFgZZDhkdARAC"));
		}
	}
}
