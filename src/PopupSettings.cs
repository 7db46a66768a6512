// The pause popup: stops time and shows and toggles the sound and music buttons.
using UnityEngine;
using Rooster;

public class PopupSettings : SingletonGame<PopupSettings>
{
	public UISprite buttonSound;
	public UISprite buttonMusic;

	public void Show ()
	{
		gameObject.SetActive (true);
		Time.timeScale = 0f;
		SoundManager.Instance.ChangeStatusSoundNGUI (buttonSound, EncryptManager.decode ("MCA4YCU7OSs="), EncryptManager.decode ("MCA4YCU7OSMo"));
		SoundManager.Instance.ChangeStatusMusicNGUIStart (buttonMusic, EncryptManager.decode ("Ljo+ZyI7OSs="), EncryptManager.decode ("Ljo+ZyI7OSMo"));
	}

	public void OnClickResume ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode ("ARoZWg4KKQYCHRYZ"));
		Time.timeScale = 1f;
		gameObject.SetActive (false);
		UIMainManager.Instance.HideRoot ();
	}

	public void OnClickSound ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode ("ARoZWg4KKQYCHRYZ"));
		SoundManager.Instance.ChangeButtonSoundNGUI (buttonSound, EncryptManager.decode ("MCA4YCU7OSs="), EncryptManager.decode ("MCA4YCU7OSMo"));
	}

	public void OnClickMusic ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode ("ARoZWg4KKQYCHRYZ"));
		SoundManager.Instance.ChangeButtonMusicNGUI (buttonMusic, EncryptManager.decode ("Ljo+ZyI7OSs="), EncryptManager.decode ("Ljo+ZyI7OSMo"));
		// As the menu does, music turned back on is heard at once: the level's own track, boss or stage.
		SoundManager.Instance.PlayMusic (EncryptManager.decode (LevelManager.Instance.levelBoss ? "IQAeXT4m" : "MBsMSQQ7NA=="));
	}

	public void OnClickHome ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode ("ARoZWg4KKQYCHRYZ"));
		Time.timeScale = 1f;
		Application.LoadLevel (EncryptManager.decode ("LgoDWzIHEwsL"));
	}
}
