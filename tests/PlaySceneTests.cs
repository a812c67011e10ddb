/*
 * Checks the play scene's start and flow: HUD labels read from CacheGame, the cached screen edges,
 * a wave of twelve enemies numbered 1 to 12, and the play timer. Other tests cover the attack
 * starting once every enemy arrives, a boss on each twentieth level, and pause with its resume,
 * reset and levels buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaySceneTests : SceneTest
{
	[Fact]
	public void StartShowsTheHudSetsTheWaveAndCountsTheTime ()
	{
		CacheGame.SetNumberLifePlayer (2);
		CacheGame.SetNumberBulletCombo (4);
		Open (Scenes.Play);
		Assert.Equal ("2", Main.lnumLifePlayer.text);
		Assert.Equal ("4", Main.lnumCombo.text);
		// The cached horizontal edges are ±3.2 world units.
		Assert.Equal (-3.2f, Main.posLeftX_Cache, 3);
		Assert.Equal (3.2f, Main.posRightX_Cache, 3);
		Assert.NotEqual (1, CacheGame.GetToSelectScene ());
		LevelManager wave = Main.getLevelManager;
		Assert.Equal (12, wave.totalEnemyStart);
		Assert.Equal (12, wave.totalEnemy);
		// enemyNum counts from 1 and indexInListEnemy from 0, so each index is one less.
		Assert.All (Enemies (), e => Assert.Equal (e.enemyNum - 1, e.indexInListEnemy));
		Assert.Equal (Enumerable.Range (1, 12), wave.listEnemyShow.Select (e => e.GetComponent<EnemyController> ().enemyNum));
		Engine.Run (3.1f);
		// After 3.1 s the timer holds whole seconds, 3.
		Assert.Equal (3, Main.timePlay);
	}

	[Fact]
	public void TheAttackStartsOnceAllHaveArrivedAndEnemiesDivePastThePlayer ()
	{
		Open (Scenes.Play);
		// At 0.3 s the enemies are still flying to their points; by 1.5 s all 12 have arrived, and
		// that starts the attack.
		Engine.Run (0.3f);
		Assert.False (Main.getLevelManager.isStartAttack);
		Engine.Run (1.2f);
		Assert.True (Main.getLevelManager.isStartAttack);
		Assert.Equal (12, Main.getLevelManager.numEnemyComplete);
		Assert.All (Enemies (), e => Assert.True (e.isCompletePoin));
		float lowest = 0;
		// Over 100 steps of 0.02 s, the lowest y seen must drop below -4.56, which shows enemies
		// diving past the player.
		for (int i = 0; i < 100; i++) {
			Engine.Step (0.02f);
			lowest = System.Math.Min (lowest, Enemies ().Min (e => e.transform.position.y));
		}
		Assert.True (lowest < -4.56f);
	}

	[Fact]
	public void EveryTwentiethLevelPutsTheBossIn ()
	{
		// Level 19 has no boss and no object with the checked tag; level 40, a multiple of 20, has
		// exactly one.
		Open (Scenes.Play, 19);
		Assert.False (Main.getLevelBoss.isLoadLevelBoss);
		Assert.Null (GameObject.FindGameObjectsWithTag (D ("IDgJIA==")).FirstOrDefault ());
		Open (Scenes.Play, 40);
		Assert.True (Main.getLevelBoss.isLoadLevelBoss);
		Assert.Single (GameObject.FindGameObjectsWithTag (D ("IDgJIA==")));
	}

	[Fact]
	public void PauseResumeResetAndLevels ()
	{
		Open (Scenes.Play, 7);
		Named ("Pause").SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Main.isGamePause);
		Assert.True (Main.popupPause.activeSelf);
		// The pause label is a fixed prefix followed by the level number, 7.
		Assert.Equal (D ("DjIMNjtsYg==") + 7, Named ("PauseLevel").GetComponent<UILabel> ().text);
		Named ("Resume").SendMessage ("OnClick");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Main.isGamePause);
		Assert.False (Main.popupPause.activeSelf);

		// ButtonPause reopens the popup directly before each of the next two buttons.
		Main.ButtonPause ();
		CacheGame.SetNumberLifePlayer (1);
		CacheGame.SetTypeBullet (3);
		Named ("Reset").SendMessage ("OnClick");
		Engine.Step (0.02f);
		// Reset restores 3 lives and bullet type 1, sets time back to 1 and reloads play with the
		// popup closed.
		Assert.Equal ((3, 1, 1f), (CacheGame.GetNumberLifePlayer (), CacheGame.GetTypeBullet (), Time.timeScale));
		Assert.Equal (Scenes.Play, Application.loadedLevelName);
		Assert.False (Main.popupPause.activeSelf);

		Main.ButtonPause ();
		Named ("Levels").SendMessage ("OnClick");
		Engine.Step (0.02f);
		Assert.Equal (Scenes.LevelList, Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
	}
}
