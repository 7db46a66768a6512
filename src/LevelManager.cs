/*
 * Sets up a level's music and, on boss levels, the boss scene. Boss levels move a found parent
 * object, load the boss prefab under it, shift the camera offset and another found object, then
 * store the boss component for the current world (1 to 5). Both paths play an intro clip once and
 * use a DOTween sequence to switch to a second track after a fixed delay. The manager also
 * decrements the beam count with a floor of zero, computes the coin reward from coins eaten and
 * remaining time, and ends the stored boss through EndBoss.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class LevelManager : SingletonGame <LevelManager>
{
	public int LimitBeam { get; set; }
	public int time;
	public bool levelBoss;
	public BossTenshinhan BossTenshinhan { get; set; }
	public BossPicollo BossPicollo { get; set; }
	public BossVegeta BossVegeta { get; set; }
	public Boss4 Boss4 { get; set; }	
	public Boss5 Boss5 { get; set; }

	//	awake
    void Start()
    {
		if (levelBoss)
		{
			GameObject.Find(EncryptManager.decode("ODokcw==")).transform.localPosition = new Vector3 (0, 4, 0);

			GameObject boss = Utils.LoadPrefab (EncryptManager.decode("Kx8vQRIX"), true, false, GameObject.Find(EncryptManager.decode("ODokcw==")).transform);
			boss.transform.localPosition = new Vector3 (0.92f, -2.96f, 0);

			SmoothFollow.Instance.ChangeOffsetCameraY(-1.55f);
			GameObject.Find(EncryptManager.decode("Mw4DSw0wHwgLBg==")).transform.localPosition = new Vector3 (-0.02f, -0.13f, 10f);

			// boss
			if (GameSharedPref.GetCurrentWorld () == 1)
				BossTenshinhan = FindObjectOfType<BossTenshinhan> ();
			else if (GameSharedPref.GetCurrentWorld () == 2)
				BossPicollo = FindObjectOfType<BossPicollo> ();
			else if (GameSharedPref.GetCurrentWorld () == 3)
				BossVegeta = FindObjectOfType<BossVegeta> ();
			else if (GameSharedPref.GetCurrentWorld () == 4)
				Boss4 = FindObjectOfType<Boss4> ();
			else if (GameSharedPref.GetCurrentWorld () == 5)
				Boss5 = FindObjectOfType<Boss5> ();

			SoundManager.Instance.PlayMusic(EncryptManager.decode("IQAeXT4l"),false);

			Sequence s = DOTween.Sequence ();
			// After 18.219 seconds the callback starts the second track; that PlayMusic call omits
			// the false argument used for the intro.
			s.AppendInterval (18.219f);
			s.AppendCallback (() => {
				SoundManager.Instance.PlayMusic(EncryptManager.decode("IQAeXT4m"));
			});
		}
		else
		{
			SoundManager.Instance.PlayMusic(EncryptManager.decode("MBsMSQQ7Nw=="),false);
			
			Sequence s = DOTween.Sequence ();
			s.AppendInterval (20.847f);
			s.AppendCallback (() => {
				SoundManager.Instance.PlayMusic(EncryptManager.decode("MBsMSQQ7NA=="));
			});
		}
    }
	//	end

    public int MaxCoinLevel ()
	{
		// Reward is coins eaten plus 30% of time, rounded: 12 coins and 45 time give 12 + 13.5 =
		// 25.5, which RoundToInt turns into 26.
		int coin = Mathf.RoundToInt (ControllerManager.Instance.totalCoinEat + time * 0.3f);
		return coin;
	}

	public int GetTimeRemaining ()
	{
		return time;
	}

	public void UpdateLimitBeam ()
	{
		// The floor keeps LimitBeam from going negative: from 1 it becomes 0, and from 0 it stays
		// 0.
		LimitBeam--;
		if (LimitBeam <= 0)
			LimitBeam = 0;
	}

	public void EndBoss ()
	{
		// Each branch calls the boss reference that Start stored for the same world; a world
		// outside 1 to 5 falls through with no call.
		if (levelBoss)
		{
			if (GameSharedPref.GetCurrentWorld () == 1)
				BossTenshinhan.EndGame ();
			else if (GameSharedPref.GetCurrentWorld () == 2)
				BossPicollo.EndGame ();
			else if (GameSharedPref.GetCurrentWorld () == 3)
				BossVegeta.EndGame ();
			else if (GameSharedPref.GetCurrentWorld () == 4)
				Boss4.EndGame ();
			else if (GameSharedPref.GetCurrentWorld () == 5)
				Boss5.EndGame ();
		}
	}
}
