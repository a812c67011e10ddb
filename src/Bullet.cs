using UnityEngine;
using PathologicalGames;

/// <summary>
/// Player bullet: flies along its own up direction, hits an enemy or the boss, and goes back to the
/// pool on a hit or when it leaves the screen.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float power = 1;
	public float powerStart;
	public float speed = 12f;

	void Awake ()
	{
		// The prefab's power; power itself is raised for the combo.
		powerStart = power;
	}

	void Update ()
	{
		transform.position = transform.position + transform.up * (speed * Time.deltaTime);
		Vector3 pos = transform.position;
		if (pos.y > MainScene.Instance.posTopY_Cache || pos.x < MainScene.Instance.posLeftX_Cache || pos.x > MainScene.Instance.posRightX_Cache) {
			BackToPool ();
		}
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == EncryptManager.getInstance().decode("JzkfPi4=")) {
			// An enemy killed earlier in this frame is only destroyed at its end.
			EnemyController enemy = collider.GetComponent<EnemyController> ();
			if (enemy.hp > 0) {
				enemy.updateHP (power);
				BackToPool ();
			}
		} else if (collider.gameObject == MainScene.Instance.getLevelBoss.boss) {
			MainScene.Instance.getLevelBoss.UpdateHpBoss (power);
			BackToPool ();
		}
	}

	void BackToPool ()
	{
		power = powerStart;
		PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Despawn (transform);
	}
}
