/*
 * Plays music and one-shot sounds from inspector clip lists matched by clip name, with on/off
 * switches stored in PlayerPrefs. Music runs through one child AudioSource per clip, created on
 * first play and reused; sounds use PlayClipAtPoint. The Status variants set an NGUI or tk2d
 * button sprite to match the stored switch, and the Button variants toggle the switch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rooster
{
	public class SoundManager : MonoBehaviour {

		//singleton
		public static SoundManager ins;
		/// <summary>
		/// Lazily finds a SoundManager in the scene the first time it is read. Because ins is
		/// public, it can also be assigned directly.
		/// </summary>
		public static SoundManager Instance {
			get{
				if(ins == null)
					ins = FindObjectOfType<SoundManager>();
				return ins;
			}
		}

		public List<AudioClip> musics;
		public List<AudioClip> sounds;

		public bool debugLevel;

		[Range(0,1)]
		public float volume = 1;

		[Range(0,1)]
		public float volumeMusic = 1;

		/// <summary>
		/// Holds one AudioSource per music clip, each on a child object named after its clip.
		/// PlayMusic and StopMusic look sources up by that name.
		/// </summary>
		List<AudioSource> musicList = new List<AudioSource>();

		// PlayMusic
		public void PlayMusic(string musicName)
		{
			PlayMusic(musicName, true);
		}

		public void PlayMusic(string musicName, bool isLoop)
		{
			PlayMusic(musicName, false, isLoop);
		}

		/// <summary>
		/// With isReload false every other running track is stopped first, so only one piece of
		/// music plays at a time.
		/// </summary>
		public void PlayMusic(string musicName, bool isReload, bool isLoop)
		{
			if(!IsMusicOn)
			{
				if (debugLevel)
					Debug.Log(EncryptManager.decode("ODwCWw8AOwQAFRIXFwAAAAAAADRDA0o8HUchEBEGGkMgC0hBXlY=") + musicName);
				return;
			}

			// SingleOrDefault throws if two clips share a name and returns null when none match.
			AudioClip clipMusic = musics.SingleOrDefault(d => d.name == musicName);

			//stop if music is multi.
			if (musicList.Count > 0 && isReload == false)
			{
				foreach (AudioSource music in musicList)
				{
					if (music.name != musicName)
						music.Stop();
				}
			}

			AudioSource audioSource = musicList.SingleOrDefault(d => d.name == clipMusic.name);

			if(audioSource != null)
			{
				// A source that is already playing is left untouched, so this call does not change
				// its loop setting.
				if(audioSource.isPlaying == false)
				{
					audioSource.Play();
					audioSource.loop = isLoop;
				}
			}
			else
			{
				GameObject tmp = new GameObject(clipMusic.name);
				tmp.AddComponent<AudioSource>();
				tmp.transform.parent = this.transform;
				AudioSource audio = tmp.GetComponent<AudioSource>();
				audio.clip = clipMusic;
				audio.loop = isLoop;
				// volumeMusic is applied only when the source is created. Later changes to the
				// field do not reach existing sources.
				audio.volume = volumeMusic;         
				audio.Play();
				musicList.Add(audio);
			}
		}

		public void StopMusic(string music)
		{
			if (musicList.Count > 0)
			{
				AudioSource audioSource = musicList.SingleOrDefault(d => d.name == music);
				if (audioSource != null)
				{
					audioSource.Stop();
				}
			}
		}

		public void StopAllMusic()
		{
			if (musicList.Count > 0)
			{
				foreach (AudioSource music in musicList)
				{
					music.Stop();
				}
			}
		}

		public void MusicOn()
		{
			PlayerPrefs.SetInt(EncryptManager.decode("DhoeRwI="), 1);
		}

		public void MusicOff()
		{
			// Stops running tracks as well as storing 0. MusicOn stores 1 but starts nothing.
			StopAllMusic();
			PlayerPrefs.SetInt(EncryptManager.decode("DhoeRwI="), 0);
		}


		public bool IsMusicOn
		{
			get
			{
				// Only a stored 1 counts as on. An absent key reads as 0, so music stays off until
				// MusicOn runs.
				return PlayerPrefs.GetInt(EncryptManager.decode("DhoeRwI=")) == 1;
			}
		}


		// Play Sound
		public void PlaySound(string soundName)
		{
			PlaySound(soundName, Vector3.zero, volume);
		}

		public void PlaySound(string soundName, float volume)
		{
			PlaySound(soundName, Vector3.zero, volume);
		}

		public void PlaySound(string soundName, Vector3 position, float volume)
		{
			if(!IsSoundOn)
			{
				if (debugLevel)
					Debug.Log(EncryptManager.decode("ODwCWw8AOwQAFRIXFwAAAAAAADRDA0o8HUc/ChcBHUMgC0hBXlY=") + soundName);
				return;
			}

			AudioClip clipSound = sounds.SingleOrDefault(d => d.name == soundName);
			// Each call creates a temporary one-shot source at the position. Sounds never enter
			// musicList, so StopAllMusic does not affect them.
			AudioSource.PlayClipAtPoint(clipSound, position, volume);
		}

		public void SoundOn()
		{
			PlayerPrefs.SetInt(EncryptManager.decode("EAAYQAU="), 1);
		}

		public void SoundOff()
		{
			PlayerPrefs.SetInt(EncryptManager.decode("EAAYQAU="), 0);
		}

		public bool IsSoundOn
		{
			get
			{
				// Same rule as IsMusicOn: sounds stay off until SoundOn stores 1.
				return PlayerPrefs.GetInt(EncryptManager.decode("EAAYQAU=")) == 1;
			}
		}

		//change status for button sound NGUI
		public void ChangeStatusSoundNGUI(UISprite buttonNg, string active, string deactive)
		{
			// Writes back the state it just read, so the sprite shows the stored switch and the
			// preference holds an explicit 0 or 1.
			if(Instance.IsSoundOn)
			{
				buttonNg.spriteName = active;
				Instance.SoundOn();
			}
			else
			{
				buttonNg.spriteName = deactive;
				Instance.SoundOff();
			}
		}

		//change status for button sound tk2d
		public void ChangStatusSoundToolKit2D(tk2dSprite buttonTK, string active, string deactive)
		{
			if(Instance.IsSoundOn)
			{
				buttonTK.SetSprite(active);
				Instance.SoundOn();
			}
			else
			{
				buttonTK.SetSprite(deactive);
				Instance.SoundOff();
			}
		}

		//change status button sound NGUI
		public void ChangeButtonSoundNGUI(UISprite buttonNg, string active, string deactive)
		{
			// Toggles the switch. When sound is on it shows the deactive sprite and stores 0;
			// otherwise it shows the active sprite and stores 1.
			if(Instance.IsSoundOn)
			{
				buttonNg.spriteName = deactive;
				Instance.SoundOff();
			}
			else
			{
				buttonNg.spriteName = active;
				Instance.SoundOn();
			}
		}

		//change status button sound tk2D
		public void ChangeButtonSoundToolKit2D(tk2dSprite buttonTK, string active, string deactive)
		{
			if(Instance.IsSoundOn)
			{
				buttonTK.SetSprite(deactive);
				Instance.SoundOff();
			}
			else
			{
				buttonTK.SetSprite(active);
				Instance.SoundOn();
			}
		}

		//change status button music NGUI at start
		public void ChangeStatusMusicNGUIStart(UISprite buttonNg, string active, string deactive)
		{
			if(Instance.IsMusicOn)
			{
				buttonNg.spriteName = active;
				Instance.MusicOn();
			}
			else
			{
				buttonNg.spriteName = deactive;
				// MusicOff also stops every playing track.
				Instance.MusicOff();
			}
		}

		//change status button music tk2d at start
		public void ChangeStatusMusicToolKit2DStart(tk2dSprite buttonTK, string active, string deactive)
		{
			if(Instance.IsMusicOn)
			{
				buttonTK.SetSprite(active);
				Instance.MusicOn();
			}
			else
			{
				buttonTK.SetSprite(deactive);
				Instance.MusicOff();
			}
		}

		//change button music NGUI
		public void ChangeButtonMusicNGUI(UISprite buttonNg, string active, string deactive)
		{
			// Music toggle. Turning it off stops every track; turning it on plays nothing by
			// itself.
			if(Instance.IsMusicOn)
			{
				buttonNg.spriteName = deactive;
				Instance.MusicOff();
			}
			else
			{
				buttonNg.spriteName = active;
				Instance.MusicOn();
			}
		}

		//change button music tk2d
		public void ChangeButtonMusicToolKit2D(tk2dSprite buttonTK, string active, string deactive)
		{
			if(Instance.IsMusicOn)
			{
				buttonTK.SetSprite(deactive);
				Instance.MusicOff();
			}
			else
			{
				buttonTK.SetSprite(active);
				Instance.MusicOn();
			}
		}
	}
}
