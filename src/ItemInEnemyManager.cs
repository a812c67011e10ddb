using UnityEngine;

/// <summary>
/// An item dropped by an enemy: it falls, and gives its effect to the player who picks it up.
/// </summary>
public class ItemInEnemyManager : MonoBehaviour
{
	public TypeItemRotate typeItem;
	// For a bullet item: the bullet type it gives.
	public int typeBullet = 1;
	// For a combo item: the combo points it gives.
	public int numCombo = 10;
	public float speed = 1.5f;

	void Update ()
	{
		transform.position = transform.position - Vector3.up * (speed * Time.deltaTime);
		if (transform.position.y < MainScene.Instance.posBottomY_Cache) {
			Destroy (gameObject);
		}
	}

	public void SetItemToPlayer ()
	{
		if (typeItem == TypeItemRotate.bullet) {
			// The same type adds a bullet, up to 3; another type switches to it.
			if (CacheGame.GetTypeBullet () == typeBullet) {
				if (CacheGame.GetNumberBulletShoot () < 3) {
					CacheGame.SetNumberBulletShoot (CacheGame.GetNumberBulletShoot () + 1);
				}
			} else {
				CacheGame.SetTypeBullet (typeBullet);
			}
		} else if (typeItem == TypeItemRotate.live) {
			CacheGame.SetNumberLifePlayer (CacheGame.GetNumberLifePlayer () + 1);
			MainScene.Instance.lnumLifePlayer.text = "" + CacheGame.GetNumberLifePlayer ();
		} else if (typeItem == TypeItemRotate.shieldLeft) {
			CacheGame.SetShield (1);
		} else if (typeItem == TypeItemRotate.combo) {
			CacheGame.SetNumberBulletCombo (CacheGame.GetNumberBulletCombo () + numCombo);
		}
		Destroy (gameObject);
	}
}
