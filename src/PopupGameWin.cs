/*
 * Runs the level-won popup. On Start it marks the level finished, schedules sounds and other
 * delayed effects, unlocks the next level, computes the bonus and total scores and saves a new
 * high score. Two counters raise the bonus and total labels in steps every 0.01 s, and the total
 * counter shows the new-high badge when the saved high score is not above the total. Public
 * methods go to the next level, replay with a reset loadout or return to the level list; others
 * enable button colliders and reset label scale.
 */
using TCore;
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PopupGameWin : MonoBehaviour
{
	private int currentLevel;
	private int maxLevelUnlock;
	public UILabel lScoreBonus;
	public UILabel lTotalScore;
	public UILabel lHighScore;
	public GameObject panelBtnNext;
	public GameObject panelBtnReset;
	public GameObject panelBtnLevel;
	public int scoreBonus;
	public int totalScore;
	public GameObject sNewHigh;
	public GameObject fade;

	void Start ()
	{
		MainScene.Instance.isFinishLevel = true;
		
		// These coroutines are started by decoded name, so which methods run depends on those
		// strings.
		this.StartCoroutine (EncryptManager.getInstance().decode("ET8VJBEtJjI="));
		this.StartCoroutine (EncryptManager.getInstance().decode("ESMbISMfLSIUNwAlLA=="));
		// Five delayed calls play the same sound at 0.2, 0.5, 0.8, 1.0 and 1.9 seconds after the
		// popup opens.
		this.StartCoroutine (StartSoundBooom (0.2f));
		this.StartCoroutine (StartSoundBooom (0.5f));
		this.StartCoroutine (StartSoundBooom (0.8f));
		this.StartCoroutine (StartSoundBooom (1.0f));
		this.StartCoroutine (StartSoundBooom (1.9f));
		
		//-> Save data
		if (CacheGame.GetCurrentLevel () >= CacheGame.GetMaxLevel () && CacheGame.GetCurrentLevel () < 110) {
			// The unlock happens only when playing at the frontier and below level 110. Current 5
			// with max 5 raises max to 6, while replaying level 3 or winning level 110 leaves max
			// unchanged.
			CacheGame.SetMaxLevel (CacheGame.GetMaxLevel () + 1);
		}
				
		lScoreBonus.text = EncryptManager.getInstance().decode("ADgUJiRsYmc=");
		lTotalScore.text = EncryptManager.getInstance().decode("ETQVITJsYg==") + MainScene.Instance.numScore;
		
		// SetScoreBonus must run before SetHighScore, because the high-score check reads
		// totalScore, which SetScoreBonus fills.
		SetScoreBonus ();
		SetHighScore ();
	}
	
	IEnumerator ShowBigBanner ()
	{
		yield return new WaitForSeconds (0.6f);
	}
	
	IEnumerator StartSoundBooom (float time)
	{
		yield return new WaitForSeconds (time);
		SoundManager.SoundGameLose ();
	}
	
	IEnumerator StartSoundWin ()
	{
		// After 2.6 s, plays the win sound and starts the scale tweens on the three button panels.
		yield return new WaitForSeconds (2.6f);
		SoundManager.PlayGameWin ();
		panelBtnNext.GetComponent<TweenScale> ().enabled = true;
		panelBtnReset.GetComponent<TweenScale> ().enabled = true;
		panelBtnLevel.GetComponent<TweenScale> ().enabled = true;
	}
	
	IEnumerator ShowFade ()
	{
		yield return new WaitForSeconds (1.0f);
		fade.GetComponent<UISprite> ().enabled = true;
	}
	
	public void NextLevel ()
	{
		SoundManager.PlayClickButton ();
		// Wraps after the last level: 37 becomes 38, and 110 becomes 1.
		CacheGame.SetCurrentLevel ((CacheGame.GetCurrentLevel () % 110) + 1);
		
		ShowAdmob.Instance.ShowBigBanner ();
		Application.LoadLevel (EncryptManager.getInstance().decode("DzYTPQ=="));
	}
	
	public void ButtonReset ()
	{
		SoundManager.PlayClickButton ();
		
		// Restores the starting loadout: 3 lives, 1 bullet stream, bullet type 1, no combo and 2
		// shields. These are the same values set in PopupPause.Reset and SelectLevelScene.Start.
		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetNumberBulletCombo (0);
		CacheGame.SetShield (2);
		
		ShowAdmob.Instance.ShowBigBanner ();
		Application.LoadLevel (EncryptManager.getInstance().decode("DzYTPQ=="));
	}
	
	public void BackListLevel ()
	{
		ShowAdmob.Instance.ShowBigBanner ();
		Application.LoadLevel (EncryptManager.getInstance().decode("ETIWNjQ4DjIMNjs="));
	}
	
	public void FinishPopupWin ()
	{
		lScoreBonus.gameObject.SetActive (true);
		this.StartCoroutine (EncryptManager.getInstance().decode("BTIOADQjMDI4PDk5MQ=="));
	}
	
	public void FinishHighScore ()
	{
		lHighScore.gameObject.transform.localScale = Vector3.one;
	}
	
	public void FinishScaleBtnReset ()
	{
		// Only the first child of each panel has its collider turned on, so the buttons accept
		// taps once this method has been called.
		panelBtnNext.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		panelBtnLevel.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
		panelBtnReset.transform.GetChild (0).gameObject.GetComponent<BoxCollider> ().enabled = true;
	}
	
	void SetHighScore ()
	{
		// The label is set before the stored value is updated, so here it still shows the previous
		// record.
		lHighScore.text = EncryptManager.getInstance().decode("Cj4dOwQvLSUfc3c=") + CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
		if (CacheGame.GetHighScore (CacheGame.GetCurrentLevel ()) < totalScore) {
			CacheGame.SetHighScore (CacheGame.GetCurrentLevel (), totalScore);
		}
	}
	
	void SetScoreBonus ()
	{
		// The bonus parts shrink as play time and bullets used grow. For example, timePlay 50
		// gives 1268 - 600 = 668, 200 bullets give 2168 - 1000 = 1168 and level 7 gives 70, so
		// scoreBonus is 1906.
		int timeBonus = 1268 - MainScene.Instance.timePlay * 12;
		int bulletBonus = 2168 - MainScene.Instance.numBulletPlayerUse * 5;
		int levelBonus = CacheGame.GetCurrentLevel () *10;
		
		// A time part below 26 (timePlay 104 or more) is replaced by a random 30–49. A bullet part
		// below 28 (429 or more bullets) is replaced by a random 25–49. The int Range excludes its
		// upper bound, hence 49.
		if (timeBonus < 26) {
			timeBonus = UnityEngine.Random.Range (30, 50);
		}
		if (bulletBonus < 28) {
			bulletBonus = UnityEngine.Random.Range (25, 50);
		}
		scoreBonus = timeBonus + bulletBonus + levelBonus;
		totalScore = scoreBonus + MainScene.Instance.numScore;
	}
	
	IEnumerator GetScoreBonus ()
	{
		int scoreBonusStart = 0;
		SoundManager.SoundScore ();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			// The step size depends on the gap left: 96 above 150, 25 above 50, 2 above 10,
			// otherwise 1. Each step is smaller than the gap that chose it, so the count lands
			// exactly on scoreBonus.
			if (scoreBonus - scoreBonusStart > 150) {
				scoreBonusStart += 96;
			} else if (scoreBonus - scoreBonusStart > 50) {
				scoreBonusStart += 25;
			} else if (scoreBonus - scoreBonusStart > 10) {
				scoreBonusStart += 2;
			} else {
				scoreBonusStart += 1;
			}
			
			lScoreBonus.text = EncryptManager.getInstance().decode("ADgUJiRsYg==") + scoreBonusStart;
			if (scoreBonusStart >= scoreBonus) {
				scoreBonusStart = scoreBonus;
				break;
			}
		}
		
		lScoreBonus.text = EncryptManager.getInstance().decode("ADgUJiRsYg==") + scoreBonusStart;
		StartCoroutine (EncryptManager.getInstance().decode("BTIOBzg4IzspMDg+Jw=="));
	}
	
	IEnumerator GetTotalScore ()
	{
		// Starts from the in-game score, since totalScore minus scoreBonus equals numScore.
		int numScoreStart = totalScore - scoreBonus;
		SoundManager.SoundScore ();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			// Uses the same stepping as the bonus counter, with steps of 120, 40, 2 and 1.
			if (totalScore - numScoreStart > 150) {
				numScoreStart += 120;
			} else if (totalScore - numScoreStart > 50) {
				numScoreStart += 40;
			} else if (totalScore - numScoreStart > 15) {
				numScoreStart += 2;
			} else {
				numScoreStart += 1;
			}
			
			lTotalScore.text = EncryptManager.getInstance().decode("FjgOMjsfITgINnds") + numScoreStart;
			if (numScoreStart >= totalScore) {
				numScoreStart = totalScore;
				break;
			}
		}
		
		lTotalScore.text = EncryptManager.getInstance().decode("FjgOMjsfITgINnds") + totalScore;
		// Uses <= because SetHighScore in Start has already saved totalScore when it beat the
		// record, so a new record reads as equal here. The label is then refreshed to show that
		// saved value.
		if (CacheGame.GetHighScore (CacheGame.GetCurrentLevel ()) <= totalScore) {
			sNewHigh.SetActive (true);
			lHighScore.text = EncryptManager.getInstance().decode("Cj4dOwQvLSUfc3c=") + CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
			lHighScore.gameObject.GetComponent<TweenScale> ().enabled = true;
			
			SoundManager.SoundHightScore ();
		}
	}
	
}
