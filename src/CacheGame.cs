/*
 * Keeps the player's progress and loadout as PlayerPrefs integers, each read with a default when
 * its key was never written: level 1, max level 1, three lives, one shot of bullet type 1, no
 * combo, shield off. Each getter and setter share one key, and high scores get one key per level.
 */
using UnityEngine;

/// <summary>
/// Progress and loadout kept in PlayerPrefs, so they outlast scene loads and restarts.
/// </summary>
public static class CacheGame
{
	public static int GetCurrentLevel () { return PlayerPrefs.GetInt ("CurrentLevel", 1); }
	public static void SetCurrentLevel (int level) { PlayerPrefs.SetInt ("CurrentLevel", level); }

	public static int GetMaxLevel () { return PlayerPrefs.GetInt ("MaxLevel", 1); }
	public static void SetMaxLevel (int level) { PlayerPrefs.SetInt ("MaxLevel", level); }

	public static int GetNumberLifePlayer () { return PlayerPrefs.GetInt ("NumberLifePlayer", 3); }
	public static void SetNumberLifePlayer (int num) { PlayerPrefs.SetInt ("NumberLifePlayer", num); }

	/// <summary>
	/// The setter stores any value; only the bullet item keeps this at 3 or below.
	/// </summary>
	public static int GetNumberBulletShoot () { return PlayerPrefs.GetInt ("NumberBulletShoot", 1); }
	public static void SetNumberBulletShoot (int num) { PlayerPrefs.SetInt ("NumberBulletShoot", num); }

	public static int GetTypeBullet () { return PlayerPrefs.GetInt ("TypeBullet", 1); }
	public static void SetTypeBullet (int type) { PlayerPrefs.SetInt ("TypeBullet", type); }

	public static int GetNumberBulletCombo () { return PlayerPrefs.GetInt ("NumberBulletCombo", 0); }
	public static void SetNumberBulletCombo (int num) { PlayerPrefs.SetInt ("NumberBulletCombo", num); }

	// 1: the item shield is on; 2: off.
	public static int GetShield () { return PlayerPrefs.GetInt ("Shield", 2); }
	public static void SetShield (int state) { PlayerPrefs.SetInt ("Shield", state); }

	/// <summary>
	/// Level 20 reads the key "HighScore20"; a level with no saved score gives 0.
	/// </summary>
	public static int GetHighScore (int level) { return PlayerPrefs.GetInt ("HighScore" + level, 0); }
	public static void SetHighScore (int level, int score) { PlayerPrefs.SetInt ("HighScore" + level, score); }

	// 1: the level list was opened from home; any other value: from the play scene.
	public static int GetToSelectScene () { return PlayerPrefs.GetInt ("ToSelectScene", 1); }
	/// <summary>
	/// The play scene writes 2 here when it starts.
	/// </summary>
	public static void SetToSelectScene (int from) { PlayerPrefs.SetInt ("ToSelectScene", from); }
}
