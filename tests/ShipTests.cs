/*
 * Tests of the player ship in the Play scene. Each one opens the scene, usually places the ship,
 * then drives it with a finger drag, hits, enemy bullets or item drops. The checks read CacheGame
 * values, HUD label text and whether the lose popup is shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : SceneTest
{
	[Fact]
	public void TheShipComesFromItsLevelBandsPrefabAndFollowsTheFingerInsideTheBounds ()
	{
		// At level 45 the ship has index 3, sits under ReloadPlayer at local y -4.56, and
		// playerDied is false.
		Open (Scenes.Play, 45);
		PlayerController ship = PlaceShip ();
		Assert.Equal (3, ship.indexPlayer);
		Assert.Same (Main.reloadPlayer.transform, ship.transform.parent);
		Assert.Equal (-4.56f, ship.transform.localPosition.y, 3);
		Assert.False (Main.reloadPlayer.playerDied);
		Camera camera = Object.FindObjectOfType<Camera> ();
		// The press lands on the ship's own screen point, so the drag that follows moves it.
		Engine.Mouse ("OnMouseDown", camera.WorldToScreenPoint (ship.transform.position));
		Engine.Mouse ("OnMouseDrag", new Vector3 (0, 700, 0));
		// A drag to screen x 0 ends at world x -2.94, which is -3.2 plus 0.26.
		Assert.Equal (-3.2f + 0.26f, ship.transform.position.x, 3);
		Assert.True (ship.transform.position.y > -4.56f);
	}

	[Fact]
	public void TheStartShieldKeepsEnemyBulletsOff ()
	{
		Open (Scenes.Play);
		PlayerController ship = PlaceShip ();
		Main.numEnemyBulletShow = 1;
		Transform bullet = Spawn ("ICIWPzI4BzkfPi59", ship.transform.position);
		// A step of 0.001 seconds is enough for the trigger contact to be handled while game time
		// barely moves.
		Engine.Step (0.001f);
		Assert.Equal (10f, ship.hp);
		// The ship still has its full 10 hp and the bullet is still active.
		Assert.True (bullet.gameObject.activeSelf);
	}

	[Fact]
	public void ADeathWithLivesLeftTakesALifeResetsTheLoadoutAndAsksForTheReload ()
	{
		Open (Scenes.Play);
		CacheGame.SetNumberBulletShoot (3);
		CacheGame.SetTypeBullet (2);
		PlayerController ship = PlaceShip ();
		ship.UpdateHpPlayer (4);
		// 10 hp minus a hit of 4 leaves 6.
		Assert.Equal (6f, ship.hp);
		ship.UpdateHpPlayer (100);
		// A second hit in the same frame, before the Destroy takes effect, is no second death.
		ship.UpdateHpPlayer (100);
		Engine.Step (0.02f);
		Assert.True (ship == null);
		// The death takes one life and resets the loadout to one bullet of type 1 with shield 2,
		// even though the test set three bullets of type 2.
		Assert.Equal ((2, 1, 1, 2), (CacheGame.GetNumberLifePlayer (), CacheGame.GetNumberBulletShoot (), CacheGame.GetTypeBullet (), CacheGame.GetShield ()));
		Assert.Equal ("2", Main.lnumLifePlayer.text);
		Assert.True (Main.reloadPlayer.playerDied);
		// The reload coroutine is started by a hidden name, so it stops here.
		Assert.True (Logged ("Coroutine '" + D ("EjsbKjI+EDIWPDYo") + "' couldn't be started"));
		// Lives are left, so the lose popup stays hidden.
		Assert.False (Main.popupLose.activeSelf);
	}

	[Fact]
	public void TheLastDeathClearsTheComboAndShowsTheLosePopup ()
	{
		// These values are set before Open, which is why the death below starts from one life and
		// a combo of 5.
		CacheGame.SetNumberLifePlayer (1);
		CacheGame.SetNumberBulletCombo (5);
		Open (Scenes.Play);
		PlaceShip ().UpdateHpPlayer (100);
		Assert.Equal ((0, 0), (CacheGame.GetNumberLifePlayer (), CacheGame.GetNumberBulletCombo ()));
		Assert.True (Main.popupLose.activeSelf);
		Assert.True (Main.isFinishLevel);
	}

	/// <summary>
	/// Creates the item that the enemy prefab at the given index carries.
	/// </summary>
	GameObject Drop (int enemyKind, Vector3 at) => (GameObject)Object.Instantiate (
		Main.getLevelManager.enemyPrefabs [enemyKind].GetComponent<EnemyController> ().itemInEnemy, at, Quaternion.identity);

	[Fact]
	public void ItemsPickedUpThroughTheShipsTrigger ()
	{
		Open (Scenes.Play);
		PlayerController ship = PlaceShip ();
		Vector3 at = ship.transform.position;
		// Four drops, one for each of the enemy kinds 0 to 3, are placed on the ship so its
		// trigger touches them all.
		GameObject[] items = Enumerable.Range (0, 4).Select (kind => Drop (kind, at)).ToArray ();
		Engine.Step (0.001f);
		Assert.All (items, item => Assert.True (item == null));
		// Bullet item of type 2, life, shield and ten combo points.
		Assert.Equal ((2, 1, 4, 1, 10), (CacheGame.GetTypeBullet (), CacheGame.GetNumberBulletShoot (), CacheGame.GetNumberLifePlayer (),
			CacheGame.GetShield (), CacheGame.GetNumberBulletCombo ()));
		Assert.Equal ("4", Main.lnumLifePlayer.text);
		Assert.Equal ("10", Main.lnumCombo.text);
		Assert.True (ship.shieldStart.activeSelf);
		Assert.True (Main.textComboBullet.activeSelf);
		Assert.True (Logged ("plays Player_Item once"));
	}

	[Fact]
	public void ABulletItemOfTheSameTypeAddsABulletUpToThree ()
	{
		Open (Scenes.Play);
		CacheGame.SetTypeBullet (2);
		CacheGame.SetNumberBulletShoot (2);
		// SetItemToPlayer is called directly, so no ship is needed; the same bullet type moves the
		// count from 2 to 3.
		Drop (0, Vector3.zero).GetComponent<ItemInEnemyManager> ().SetItemToPlayer ();
		Assert.Equal (3, CacheGame.GetNumberBulletShoot ());
		// At three bullets, one more item of the same type leaves the type at 2 and the count at
		// 3.
		Drop (0, Vector3.zero).GetComponent<ItemInEnemyManager> ().SetItemToPlayer ();
		Assert.Equal ((2, 3), (CacheGame.GetTypeBullet (), CacheGame.GetNumberBulletShoot ()));
	}
}
