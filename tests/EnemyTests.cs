/*
 * Checks enemy deaths in the play scene. Each test opens the scene, sometimes at a level, lowers
 * enemy or boss hit points, then spawns bullets or calls updateHP. After stepping the engine it
 * reads the score, the wave counters, the dropped items and the win popup. Level 20 covers the
 * boss cases, where kills leave the wave counters unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// Only active item objects count, so an item that is hidden or back in a pool is not taken for
	/// a drop.
	/// </summary>
	static ItemInEnemyManager[] Items () =>
		Engine.Objects.Select (g => g.GetComponent<ItemInEnemyManager> ()).Where (i => i != null && i.gameObject.activeInHierarchy).ToArray ();

	[Fact]
	public void APlayerBulletKillsAnEnemyScoresShiftsTheSlotsAndDropsItsItem ()
	{
		Open (Scenes.Play);
		Engine.Run (1);
		// Slot 4 sits mid-list, so its death makes every later enemy move down one index; hp 1
		// lets a single bullet kill it.
		EnemyController target = Main.getLevelManager.listEnemyShow [4].GetComponent<EnemyController> ();
		target.hp = 1;
		Vector3 at = target.transform.position;
		Transform bullet = Spawn ("cw==", at);
		// One tiny step is enough for the overlapping bullet to hit and for the Destroy to take
		// effect.
		Engine.Step (0.001f);
		Assert.True (target == null);
		Assert.False (bullet.gameObject.activeSelf);
		Assert.InRange (Main.numScore, 91, 99);
		Assert.Equal ("" + Main.numScore, Main.lnumScore.text);
		Assert.Equal (11, Main.getLevelManager.totalEnemy);
		Assert.Equal (11, Main.getLevelManager.listEnemyShow.Count);
		// After the removal, each remaining enemy's indexInListEnemy must equal its new position
		// in listEnemyShow.
		Assert.All (Enemies (), e => Assert.Equal (Main.getLevelManager.listEnemyShow.IndexOf (e.gameObject), e.indexInListEnemy));
		ItemInEnemyManager item = Assert.Single (Items ());
		Assert.Equal (at.x, item.transform.position.x, 3);
		Assert.False (Main.popupWin.activeSelf);
	}

	[Fact]
	public void TheLastKillShowsTheWinPopup ()
	{
		Open (Scenes.Play);
		foreach (EnemyController enemy in Enemies ()) {
			enemy.updateHP (100);
			// A second hit in the same frame, before the Destroy takes effect, is no second death.
			enemy.updateHP (100);
		}
		Engine.Step (0.02f);
		Assert.Empty (Enemies ());
		Assert.Equal (0, Main.getLevelManager.totalEnemy);
		// Twelve kills at 91 to 99 points each give 1092 to 1188.
		Assert.InRange (Main.numScore, 12 * 91, 12 * 99);
		Assert.True (Main.popupWin.activeSelf);
		Assert.True (Main.isFinishLevel);
	}

	[Fact]
	public void OnABossLevelKillsAreNotCountedAndTheItemIsSmaller ()
	{
		Open (Scenes.Play, 20);
		Enemies () [0].updateHP (100);
		Engine.Step (0.02f);
		Assert.Equal (12, Main.getLevelManager.totalEnemy);
		Assert.Equal (12, Main.getLevelManager.listEnemyShow.Count);
		Assert.Equal (0.8f, Assert.Single (Items ()).transform.localScale.x);
	}

	[Fact]
	public void PlayerBulletsWearTheBossDownAndItsEndWinsTheLevel ()
	{
		Open (Scenes.Play, 20);
		LevelBoss levelBoss = Main.getLevelBoss;
		levelBoss.hpBoss = 3;
		Spawn ("ICIWPzI4cAgMOjggJyNL", levelBoss.boss.transform.position);
		Engine.Step (0.001f);
		// The first spawn leaves 1 of the 3 hit points and no win; the second ends the boss and
		// shows the popup.
		Assert.Equal (1f, levelBoss.hpBoss);
		Assert.False (Main.popupWin.activeSelf);
		Spawn ("ICIWPzI4cAgMOjggJyNL", levelBoss.boss.transform.position);
		Engine.Step (0.001f);
		Assert.True (levelBoss.boss == null);
		Assert.True (Main.popupWin.activeSelf);
	}
}
