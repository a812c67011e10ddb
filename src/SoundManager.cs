using UnityEngine;

namespace TCore
{
	/// <summary>
	/// Music and sounds. The music methods start or stop a looping track on one music source; the
	/// others play a one-shot sound. The clips are blank placeholders named after their sound.
	/// </summary>
	public static class SoundManager
	{
		static AudioSource music;
		static AudioSource sound;

		static void Setup ()
		{
			if (music == null) {
				GameObject go = new GameObject ("SoundManager");
				Object.DontDestroyOnLoad (go);
				music = go.AddComponent<AudioSource> ();
				music.loop = true;
				sound = go.AddComponent<AudioSource> ();
			}
		}

		static AudioClip Clip (string clipName)
		{
			return AudioClip.Create (clipName, 1, 1, 44100, false);
		}

		static void PlayMusic (string track)
		{
			Setup ();
			if (music.isPlaying && music.clip.name == track) {
				return;
			}
			music.Stop ();
			music.clip = Clip (track);
			music.Play ();
		}

		static void StopMusic (string track)
		{
			Setup ();
			if (music.clip != null && music.clip.name == track) {
				music.Stop ();
			}
		}

		static void PlaySound (string clipName)
		{
			Setup ();
			sound.PlayOneShot (Clip (clipName));
		}

		public static void PlayHomeBG () { PlayMusic ("HomeBG"); }
		public static void PlayMainBG () { PlayMusic ("MainBG"); }
		public static void StopMainBG () { StopMusic ("MainBG"); }
		public static void StopMain2BG () { StopMusic ("Main2BG"); }
		public static void StopMainChickenBG () { StopMusic ("MainChickenBG"); }

		public static void PlayClickButton () { PlaySound ("ClickButton"); }
		public static void PlayGameWin () { PlaySound ("GameWin"); }
		public static void SoundGameLose () { PlaySound ("GameLose"); }
		public static void SoundScore () { PlaySound ("Score"); }
		public static void SoundHightScore () { PlaySound ("HightScore"); }
		public static void SoundEnemyDie () { PlaySound ("EnemyDie"); }
		public static void SoundPlayerShow () { PlaySound ("PlayerShow"); }
		public static void SoundPlayer_Enemy () { PlaySound ("Player_Enemy"); }
		public static void SoundPlayer_Item () { PlaySound ("Player_Item"); }
		public static void SoundPlayerDie () { PlaySound ("PlayerDie"); }
	}
}
