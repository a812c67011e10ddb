using UnityEngine;
using PathologicalGames;

/// <summary>
/// Enemy bullet: flies along its own down direction and goes back to the pool when it leaves the
/// screen.
/// </summary>
public class BulletEnemy : MonoBehaviour
{
	public float power = 1;
	public float hpBullet = 1;
	public float hpStart;
	public float speed = 4f;
	public Transform trans_cache;

	void Awake ()
	{
		trans_cache = transform;
		hpStart = hpBullet;
	}

	void Update ()
	{
		trans_cache.position = trans_cache.position - trans_cache.up * (speed * Time.deltaTime);
		Vector3 pos = trans_cache.position;
		if (pos.y < MainScene.Instance.posBottomY_Cache || pos.x < MainScene.Instance.posLeftX_Cache || pos.x > MainScene.Instance.posRightX_Cache) {
			MainScene.Instance.numEnemyBulletShow--;
			PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Despawn (trans_cache);
		}
	}
}
