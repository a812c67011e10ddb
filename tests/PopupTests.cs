/*
 * Checks the win and lose popups. The checks cover unlocking the next level, the bonus and total
 * score, and the stored high score against the one shown. They also cover the next, reset, retry
 * and levels buttons. Most tests start from ShowWin, which must run before its popup is read.
 */
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
	/// <summary>
	/// Max level is stored before the scene opens. The fixed score, time and bullets used make the
	/// bonus the same on every run.
	/// </summary>
	PopupGameWin ShowWin (int level, int maxLevel)
	{
		CacheGame.SetMaxLevel (maxLevel);
		Open (Scenes.Play, level);
		Main.numScore = 500;
		Main.timePlay = 60;
		Main.numBulletPlayerUse = 200;
		Main.StartShowPopupWin ();
		Engine.Step (0.02f);
		return Main.popupWin.GetComponent<PopupGameWin> ();
	}

	[Fact]
	public void WinningUnlocksTheNextLevelAddsTheBonusAndKeepsTheHighScore ()
	{
		CacheGame.SetHighScore (5, 1000);
		PopupGameWin win = ShowWin (5, 5);
		Assert.True (Main.isFinishLevel);
		Assert.Equal (6, CacheGame.GetMaxLevel ());
		// The bonus is 548 + 1168 + 50 = 1766, giving a total of 500 + 1766 = 2266. That beats the
		// stored 1000 and becomes level 5's high score, though the label still shows the old 1000.
		Assert.Equal (548 + 1168 + 50, win.scoreBonus);
		Assert.Equal (500 + 1766, win.totalScore);
		Assert.Equal (2266, CacheGame.GetHighScore (5));
		Assert.Equal (D ("Cj4dOwQvLSUfc3c=") + 1000, win.lHighScore.text);
		Assert.Equal (D ("ETQVITJsYg==") + 500, win.lTotalScore.text);
		// The popup's own tween reaches FinishPopupWin, whose count-up is started by a hidden name.
		Engine.Run (0.5f);
		Assert.True (win.lScoreBonus.gameObject.activeSelf);
		Assert.True (Logged ("Coroutine '" + D ("BTIOADQjMDI4PDk5MQ==") + "' couldn't be started"));
	}

	[Fact]
	public void ReplayingAnOlderLevelOrTheLastOneUnlocksNothing ()
	{
		// Level 3 under max 6 is a replay and 110 is treated as the last level, so neither raises
		// the max.
		ShowWin (3, 6);
		Assert.Equal (6, CacheGame.GetMaxLevel ());
		ShowWin (110, 110);
		Assert.Equal (110, CacheGame.GetMaxLevel ());
	}

	[Fact]
	public void NextWrapsAfterTheLastLevelAndReplayResetsTheLoadout ()
	{
		PopupGameWin win = ShowWin (110, 110);
		// Next after level 110 wraps to level 1, reloads play and logs a banner request.
		win.NextLevel ();
		Engine.Step (0.02f);
		Assert.Equal (1, CacheGame.GetCurrentLevel ());
		Assert.Equal (Scenes.Play, Application.loadedLevelName);
		Assert.True (Logged ("ShowBigBanner"));
		win = ShowWin (8, 8);
		CacheGame.SetNumberLifePlayer (1);
		CacheGame.SetNumberBulletCombo (7);
		// Reset replays level 8 with 3 lives and combo 0 and hides the win popup.
		win.ButtonReset ();
		Engine.Step (0.02f);
		Assert.Equal ((8, 3, 0), (CacheGame.GetCurrentLevel (), CacheGame.GetNumberLifePlayer (), CacheGame.GetNumberBulletCombo ()));
		Assert.False (Main.popupWin.activeSelf);
	}

	[Fact]
	public void LosingKeepsTheHighScoreAndRetryAndLevelsLeaveTheScene ()
	{
		CacheGame.SetHighScore (4, 100);
		Open (Scenes.Play, 4);
		Main.numScore = 300;
		Main.StartShowPopupLose ();
		PopupGameLose lose = Main.popupLose.GetComponent<PopupGameLose> ();
		Assert.True (Main.isFinishLevel);
		// Losing hides the bonus button, stores 300 because it beats 100 but shows the old 100,
		// and logs an ads request.
		Assert.False (lose.btnBonus.activeSelf);
		Assert.Equal (300, CacheGame.GetHighScore (4));
		Assert.Equal (D ("Cj4dOwQvLSUfc3c=") + 100, lose.lHighScore.text);
		Assert.True (Logged ("RequestUnityAds"));
		CacheGame.SetNumberLifePlayer (0);
		Time.timeScale = 0;
		// Retry restores 3 lives and normal time even from 0 lives with time stopped.
		Named ("Retry").SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal ((3, 1f), (CacheGame.GetNumberLifePlayer (), Time.timeScale));
		Assert.Equal (Scenes.Play, Application.loadedLevelName);
		Main.StartShowPopupLose ();
		Named ("Levels").SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal (Scenes.LevelList, Application.loadedLevelName);
	}
}
