/*
 * On scene start, shows a confirmation popup built from two decoded strings. The confirm and
 * cancel callbacks load the same decoded level, so either choice leads to that one scene.
 */
using UnityEngine;

public class EndGokuManager : MonoBase
{
	void Start ()
	{
		PopupConfirm.Instance.Show (EncryptManager.decode ("NwAPS0EnGQsaHRsHAEpNQk8="),
			EncryptManager.decode ("IA4BQRVEHxZOHRsYEFwGCEESHQ1DXA8WAREJFwsBHkMGAw4VDBNFAxERGwZPD0wMEhABCkAPWU4PCUUVBhUPTw9LQQYXBgVUBh0KQEI="),
			() => {
				Application.LoadLevel (EncryptManager.decode ("Lg4dfQIBGAA="));
			}, () => {
				Application.LoadLevel (EncryptManager.decode ("Lg4dfQIBGAA="));
			});
	}
}
