/*
 * Handles the pause popup's buttons. Each one first sets Time.timeScale back to 1 so that play or
 * the next scene runs at normal speed. It then either loads the level list, reloads a scene with
 * the starting loadout, or hides the popup and clears MainScene's pause flag.
 */
using UnityEngine;
using TCore;

public class PopupPause : MonoBehaviour
{
	public UILabel lNumLevel;

	void Start ()
	{
		// Shows a decoded prefix followed by the current level number.
		lNumLevel.text = EncryptManager.getInstance().decode("DjIMNjtsYg==") + CacheGame.GetCurrentLevel ();
	}

	public void BackListLevel ()
	{
		Time.timeScale = 1.0f;
		SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("ETIWNjQ4DjIMNjs="));
	}

	public void Reset ()
	{
		Time.timeScale = 1.0f;
		SoundManager.PlayClickButton ();
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetNumberBulletCombo (0);
		CacheGame.SetShield (2);
		Application.LoadLevel (EncryptManager.getInstance().decode("DzYTPQ=="));
	}

	public void Resume ()
	{
		Time.timeScale = 1.0f;
		SoundManager.PlayClickButton ();
		MainScene.Instance.popupPause.SetActive (false);
		MainScene.Instance.isGamePause = false;
	}
}
