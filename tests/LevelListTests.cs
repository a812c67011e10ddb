/*
 * Checks the level-list scene. Opening it plays the home music, restores time and resets the
 * loadout stored in CacheGame. It also places the scroll bar, names and locks each slot, and
 * handles clicks on level items. A last test covers escape and the back button.
 */
using UnityEngine;
using Xunit;

public class LevelListTests : SceneTest
{
	[Fact]
	public void OpeningPlaysTheHomeTrackAndResetsTheLoadout ()
	{
		CacheGame.SetNumberLifePlayer (1);
		CacheGame.SetNumberBulletShoot (3);
		CacheGame.SetTypeBullet (4);
		CacheGame.SetNumberBulletCombo (12);
		CacheGame.SetShield (1);
		// A time scale of 0 mimics a scene left while paused, which opening the list must undo.
		Time.timeScale = 0;
		Application.LoadLevel (Scenes.LevelList);
		Engine.Step (0.02f);
		AudioSource music = Object.FindObjectOfType<AudioSource> ();
		Assert.True (music.isPlaying && music.clip.name == "HomeBG");
		Assert.Equal (1f, Time.timeScale);
		// Whatever was stored, opening resets lives to 3, bullets shot to 1, bullet type to 1,
		// combo to 0 and shield to 2.
		Assert.Equal (new [] { 3, 1, 1, 0, 2 }, new [] { CacheGame.GetNumberLifePlayer (), CacheGame.GetNumberBulletShoot (),
			CacheGame.GetTypeBullet (), CacheGame.GetNumberBulletCombo (), CacheGame.GetShield () });
	}

	[Fact]
	public void ScrollsToTheFurthestLevelFromHomeAndToTheLevelPlayedFromThePlayScene ()
	{
		CacheGame.SetMaxLevel (30);
		// For max level 30 and no stored select-scene value the bar sits at 0.76; after
		// SetToSelectScene(2) the same opening lands at 0.086.
		Open (Scenes.LevelList, 95);
		Assert.Equal (0.76f, Named ("ScrollBar").GetComponent<UIScrollBar> ().value);
		CacheGame.SetToSelectScene (2);
		Open (Scenes.LevelList, 95);
		Assert.Equal (0.086f, Named ("ScrollBar").GetComponent<UIScrollBar> ().value);
	}

	[Fact]
	public void ItemsAreNumberedWithTheBossItemOnEveryTwentiethAndLockedAboveTheMaxLevel ()
	{
		CacheGame.SetMaxLevel (19);
		Open (Scenes.LevelList);
		Transform slot19 = Named ("Slot19").transform, slot20 = Named ("Slot20").transform;
		// With max level 19, slot 19 is open: its own sprite is off, its item shows the normal
		// sprite, label "19" and a hidden second child. Slot 20 is above the max, so that child is
		// shown, and being a multiple of 20 it gets the boss sprite.
		Assert.False (slot19.GetComponent<UISprite> ().enabled);
		Assert.Equal (D ("DjIMNjsFLCRa") + 19, slot19.GetChild (0).gameObject.name);
		Assert.Equal ("LevelItem", slot19.GetChild (0).GetComponent<UISprite> ().spriteName);
		Assert.Equal ("LevelBossItem", slot20.GetChild (0).GetComponent<UISprite> ().spriteName);
		Assert.Equal ("19", slot19.GetChild (0).GetChild (0).GetComponent<UILabel> ().text);
		Assert.False (slot19.GetChild (0).GetChild (1).gameObject.activeSelf);
		Assert.True (slot20.GetChild (0).GetChild (1).gameObject.activeSelf);
	}

	[Fact]
	public void AnUnlockedItemStartsItsLevelAndALockedOneDoesNothing ()
	{
		CacheGame.SetMaxLevel (3);
		Open (Scenes.LevelList);
		// Item 4 is above max level 3, so its click changes neither the scene nor the current
		// level; item 3 loads play at level 3.
		Named (D ("DjIMNjsFLCRa") + 4).SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal (Scenes.LevelList, Application.loadedLevelName);
		Assert.Equal (1, CacheGame.GetCurrentLevel ());
		Named (D ("DjIMNjsFLCRa") + 3).SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal (Scenes.Play, Application.loadedLevelName);
		Assert.Equal (3, CacheGame.GetCurrentLevel ());
	}

	[Fact]
	public void EscapeAndBackAskForTheHomeSceneThatThisPartLacks ()
	{
		Open (Scenes.LevelList);
		// Escape is held for one step and released before the next.
		Input.keysHeld.Add (KeyCode.Escape);
		Engine.Step (0.02f);
		Input.keysHeld.Clear ();
		Engine.Step (0.02f);
		Assert.True (Logged ("Scene '" + D ("CjgXNg==") + "' couldn't be loaded"));
		Debug.lines.Clear ();
		Named ("Back").SendMessage ("OnClick");
		Engine.Step (0.02f);
		// Both paths log that the requested scene couldn't be loaded, and the level list stays
		// loaded.
		Assert.True (Logged ("Scene '" + D ("CjgXNg==") + "' couldn't be loaded"));
		Assert.Equal (Scenes.LevelList, Application.loadedLevelName);
	}
}
