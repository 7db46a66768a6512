// Stand-in for the analytics bridge: each call logs what it was given.
using UnityEngine;

namespace Rooster
{
	public class GoogleAnalyticManager : Singleton<GoogleAnalyticManager>
	{
		public void Init ()
		{
			Debug.Log (EncryptManager.decode ("OA4DTw0dAgwNByhSDEAKGA=="));
		}

		public void LogScreen (string name)
		{
			Debug.Log (string.Format (EncryptManager.decode ("OA4DTw0dAgwNByhSFk0RCQQdUxJTUw=="), name));
		}

		public void ReportEvent (EventCategory category, string text)
		{
			Debug.Log (string.Format (EncryptManager.decode ("OA4DTw0dAgwNByhSAFgGAhVTCFkeFEoOXxo="), category, text));
		}
	}
}
