using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wave: enemies fly in to their points in one formation; once all have arrived they dive at
/// the player one at a time and come back.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public GameObject[] enemyPrefabs;
	public int numEnemy = 12;
	public int numEnemyInRow = 4;
	public float speedEnemy = 4f;
	public List<GameObject> listEnemyShow = new List<GameObject> ();
	public int totalEnemyStart;
	public int totalEnemy;
	public int numEnemyComplete;
	public bool isStartAttack;
	private List<Vector3> listPoin = new List<Vector3> ();

	void Start ()
	{
		for (int i = 0; i < numEnemy; i++) {
			Vector3 poin = new Vector3 ((i % numEnemyInRow - (numEnemyInRow - 1) / 2f) * 1.2f, 3.6f - (i / numEnemyInRow) * 1.0f, 10);
			Vector3 posStart = new Vector3 (poin.x, MainScene.Instance.posTopY_Cache + 1f, 10);
			GameObject enemy = (GameObject)Instantiate (enemyPrefabs [i % enemyPrefabs.Length], posStart, Quaternion.identity);
			enemy.GetComponent<EnemyController> ().enemyNum = i + 1;
			listEnemyShow.Add (enemy);
			listPoin.Add (poin);
		}
		// Set before any enemy's Start, which works out its slot from these totals.
		totalEnemyStart = numEnemy;
		totalEnemy = numEnemy;
		for (int i = 0; i < numEnemy; i++) {
			StartCoroutine (FlyToPoin (listEnemyShow [i].GetComponent<EnemyController> ()));
		}
	}

	IEnumerator FlyToPoin (EnemyController enemy)
	{
		Vector3 poin = listPoin [enemy.enemyNum - 1];
		while (enemy != null && enemy.transform.position != poin) {
			enemy.transform.position = Vector3.MoveTowards (enemy.transform.position, poin, speedEnemy * Time.deltaTime);
			yield return null;
		}
		if (enemy != null) {
			enemy.isCompletePoin = true;
			numEnemyComplete++;
			// The same test as after a kill in EnemyController.updateHP.
			if (totalEnemy == numEnemyComplete && !isStartAttack) {
				StartPathToAttack ();
			}
		}
	}

	public void StartPathToAttack ()
	{
		isStartAttack = true;
		StartCoroutine (Attack ());
	}

	IEnumerator Attack ()
	{
		int next = 0;
		while (listEnemyShow.Exists (e => e != null)) {
			next = next % listEnemyShow.Count;
			GameObject enemy = listEnemyShow [next];
			next++;
			if (enemy == null) {
				continue;
			}
			EnemyController enemyController = enemy.GetComponent<EnemyController> ();
			Vector3 poin = listPoin [enemyController.enemyNum - 1];
			// Past the player's row, then back to its point.
			Vector3 posDive = new Vector3 (poin.x, MainScene.Instance.posBottomY_Cache - 0.5f, 10);
			foreach (Vector3 target in new [] { posDive, poin }) {
				while (enemy != null && enemy.transform.position != target) {
					enemy.transform.position = Vector3.MoveTowards (enemy.transform.position, target, speedEnemy * 2 * Time.deltaTime);
					yield return null;
				}
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
}
