using UnityEngine;
using TCore;

/// <summary>
/// Every 20th level is a boss level: the boss is put in, player bullets take their power off its hp,
/// and when that is gone the boss goes and the level is won.
/// </summary>
public class LevelBoss : MonoBehaviour
{
	public bool isLoadLevelBoss;
	public GameObject bossPrefab;
	public float hpBoss = 300;
	public GameObject boss;

	void Awake ()
	{
		isLoadLevelBoss = CacheGame.GetCurrentLevel () % 20 == 0;
	}

	void Start ()
	{
		if (isLoadLevelBoss) {
			boss = (GameObject)Instantiate (bossPrefab, new Vector3 (0, 2.8f, 10), Quaternion.identity);
		}
	}

	public void UpdateHpBoss (float hpMinus)
	{
		hpBoss -= hpMinus;
		if (hpBoss <= 0 && boss != null) {
			SoundManager.SoundEnemyDie ();
			Destroy (boss);
			boss = null;
			if (!MainScene.Instance.isFinishLevel) {
				MainScene.Instance.StartShowPopupWin ();
			}
		}
	}
}
