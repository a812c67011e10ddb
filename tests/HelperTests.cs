/*
 * Checks small play-scene helpers: an enemy bullet going back to its pool once it leaves the
 * screen, item spin by kind, and the background's scale for the screen aspect.
 */
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
	[Fact]
	public void AnEnemyBulletLeavingTheScreenGoesBackToThePool ()
	{
		Open (Scenes.Play);
		Main.numEnemyBulletShow = 1;
		// At y -4.7 the bullet is past the bottom edge, so within 0.1 s it is recycled and the
		// shown count drops from 1 to 0; the next spawn returns the same Transform.
		Transform bullet = Spawn ("ICIWPzI4BzkfPi55", new Vector3 (2, -4.7f, 10));
		Engine.Run (0.1f);
		Assert.False (bullet.gameObject.activeSelf);
		Assert.Equal (0, Main.numEnemyBulletShow);
		Assert.Same (bullet, Spawn ("ICIWPzI4BzkfPi55", Vector3.zero));
	}

	[Theory]
	[InlineData (TypeItemRotate.live, -1)]
	[InlineData (TypeItemRotate.shieldLeft, 1)]
	[InlineData (TypeItemRotate.combo, 0)]
	public void AnItemSpinsByItsKind (TypeItemRotate kind, int direction)
	{
		Open (Scenes.Play);
		GameObject item = new GameObject ("Item");
		item.AddComponent<RotateItem> ().typeItem = kind;
		Engine.Step (0.02f);
		Engine.Step (0.02f);
		// Rounding to four places lets a near-zero rotation count as no spin for combo, while live
		// and shieldLeft turn opposite ways.
		Assert.Equal (direction, System.Math.Sign (System.Math.Round (item.transform.rotation.z, 4)));
	}

	[Fact]
	public void TheBackgroundScalesWithTheScreensAspect ()
	{
		Screen.height = 1136;
		Open (Scenes.Play);
		Transform background = Named ("Background").transform;
		// With height 1136, x scale is 480·640/(320·1136) ≈ 0.8451 while y stays 1.
		Assert.Equal (480f * 640 / (320f * 1136), background.localScale.x, 4);
		Assert.Equal (1f, background.localScale.y);
	}
}
