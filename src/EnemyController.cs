/*
 * Drives one enemy: it holds its hit points, runs coroutines started by name, and dies on the hit
 * that takes hp from above zero to zero or below. On death it awards score, spawns a pooled
 * effect, updates the level manager's shared list and counters, and destroys itself. Shooting
 * coroutines wake on fixed intervals and check that the enemy is inside the cached horizontal
 * bounds and high enough. They spawn pooled bullets only while the scene-wide live enemy-bullet
 * count is under a cap built from the player's bullet settings and the level.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;
using Holoville.HOTween.Path;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using TCore;

public class EnemyController : MonoBehaviour
{
    public string enemy_name;
    public int enemyNum;
    public int indexInListEnemy;
    public HOPath pathBackPoin;
    public HOPath pathPoinToAttack;
    public bool isCompletePoin;
    public int numberChoose;
    public GameObject itemInEnemy;
    public string aniName;
    private Transform transformCache;
    private int timeEnemyDie;
    public float hp;
    private float hpStart;
    public float power;
    public int numScore;
    public int numBulletEnemyAddLevel;
    public int numBulletEnemyMax;
    private float gocbanOneBullet;

    private void Awake()
    {
        // Integer division adds one bullet of cap for every 18 levels, e.g. level 40 gives 2.
        numBulletEnemyAddLevel = CacheGame.GetCurrentLevel()/18;
        transformCache = this.gameObject.transform;
        hpStart = hp;
    }

    void Start()
    {
        // The slot in the level manager's list is this enemy's number minus the enemies already
        // removed, e.g. enemyNum 5 with 12 started and 10 remaining gives 5 - 1 - 2 = 2.
        indexInListEnemy = enemyNum - 1 - (MainScene.Instance.getLevelManager.totalEnemyStart - MainScene.Instance.getLevelManager.totalEnemy);
        // The integer Random.Range excludes its upper bound, so this is 1 or 2.
        numberChoose = Random.Range(1, 3);
        // Coroutines are started by name, with the names taken from the decoder.
        StartCoroutine(EncryptManager.getInstance().decode("BzkfPi4fKjgVJw=="));
        StartCoroutine(EncryptManager.getInstance().decode("BzkfPi4fKjgVJxMjNzUWNg=="));
    }

    public void StartAddTimeEnemyDie()
    {
        StartCoroutine(EncryptManager.getInstance().decode("AzMeBz4hJxIUNjo1Bj4f"));
    }

    public void updateHP(float hpMinus)
    {
        hp -= hpMinus;
        // The second test is true only on the hit that crosses zero, so the death steps run once,
        // e.g. hp 3 and a hit of 5 gives -2 <= 0 and 3 > 0, while any later hit fails the second
        // test.
        if (hp <= 0 && hp + hpMinus > 0)
        {
            // Subtracts 1 to 9 from numScore, since the upper bound is excluded.
            int score = numScore - Random.Range(1, 10);
            MainScene.Instance.StartAddScore(score);

            TCore.SoundManager.SoundEnemyDie();

            Transform effectDieIns = PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("BzEcNjQ4HRIUNjo1Bj4fYQ=="), Vector3.zero, Quaternion.identity);
            // The effect sits at the enemy's x and y with z fixed at 10.
            effectDieIns.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y, 10);
            effectDieIns.gameObject.GetComponent<EffectManager>().StartHide();

            // The list and counters are kept only outside boss levels; the boss branch just drops
            // the item.
            if (!MainScene.Instance.getLevelBoss.isLoadLevelBoss)
            {
                // Removal by index needs indexInListEnemy to match this enemy's current position
                // in the list.
                MainScene.Instance.getLevelManager.listEnemyShow.RemoveAt(indexInListEnemy);
                MainScene.Instance.getLevelManager.totalEnemy--;
                // Every tagged object after this one shifts its index down by one so later
                // removals hit the right entry; each tagged object needs an EnemyController.
                GameObject[] enemyOne = GameObject.FindGameObjectsWithTag(EncryptManager.getInstance().decode("JzkfPi4="));
                foreach (var item in enemyOne)
                {
                    if (item.GetComponent<EnemyController>().indexInListEnemy > indexInListEnemy)
                    {
                        item.GetComponent<EnemyController>().indexInListEnemy--;
                    }
                }
                // Enemies that finished their path are counted in numEnemyComplete, so that count
                // drops with them.
                if (isCompletePoin)
                {
                    MainScene.Instance.getLevelManager.numEnemyComplete--;
                }

                if (itemInEnemy != null)
                {
                    Instantiate(itemInEnemy, this.gameObject.transform.localPosition, Quaternion.identity);
                }

                // The win popup is shown when no enemies remain and the level is not already
                // finished.
                if (MainScene.Instance.getLevelManager.totalEnemy <= 0 && !MainScene.Instance.isFinishLevel)
                {
                    MainScene.Instance.StartShowPopupWin();
                }

                // Once every remaining enemy has finished its path and the attack has not begun,
                // the attack path starts.
                if (MainScene.Instance.getLevelManager.totalEnemy == MainScene.Instance.getLevelManager.numEnemyComplete && MainScene.Instance.getLevelManager.isStartAttack == false)
                {
                    MainScene.Instance.getLevelManager.StartPathToAttack();
                }
            }
            else
            {
                if (itemInEnemy != null)
                {
                    GameObject itemIn = (GameObject)Instantiate(itemInEnemy, this.gameObject.transform.localPosition, Quaternion.identity);
                    // In boss levels the dropped item is scaled to 0.8 in x and y.
                    itemIn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
            }
            // Destroying the object also stops the coroutines running on it.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Counts whole seconds alive and stops on the first tick that sees hp at zero or below.
    /// </summary>
    IEnumerator AddTimeEnemyDie()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            timeEnemyDie++;
            if (hp <= 0)
            {
                break;
            }
        }
    }

    IEnumerator EnemyShoot(){
		while(true){
			yield return new WaitForSeconds(1.88f);
            int randomShoot = -1;
            // Before finishing the path, a roll of 1 to 10 fires on 1 to 6, a 6 in 10 chance;
            // afterwards a roll of 1 to 50 gives 6 in 50.
            if (!isCompletePoin)
            {
                randomShoot = Random.Range(1, 11);
            }
            else
            {
                randomShoot = Random.Range(1, 51);
            }
            if (transformCache.localPosition.x >= MainScene.Instance.posLeftX_Cache)
            {
                if (transformCache.localPosition.x <= MainScene.Instance.posRightX_Cache)
                {
                    if (transformCache.localPosition.y >= -3f && randomShoot <= 6)
                    {
                        // The cap is 8 if neither setting is 1, 5 if exactly one is, and 3 if both
                        // are.
                        if (CacheGame.GetNumberBulletShoot() != 1 && CacheGame.GetTypeBullet() != 1)
                        {
                            numBulletEnemyMax = 8;
                        }
                        else if (CacheGame.GetNumberBulletShoot() != 1 || CacheGame.GetTypeBullet() != 1)
                        {
                            numBulletEnemyMax = 5;
                        }
                        else
                        {
                            numBulletEnemyMax = 3;
                        }
                        numBulletEnemyMax += numBulletEnemyAddLevel;
                        // Levels 10, 40, 70 and so on add 3 more.
                        if(CacheGame.GetCurrentLevel()%30==10)
                        {
                            numBulletEnemyMax += 3;
                        }
                        // The count is shared by all enemies, so the cap limits live bullets
                        // scene-wide.
                        if (MainScene.Instance.numEnemyBulletShow < numBulletEnemyMax)
                        {
                            Transform enemyBulletIns = PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("ICIWPzI4BzkfPi59"), Vector3.zero, Quaternion.identity);
                            enemyBulletIns.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y + 0.38f, 10);
                            MainScene.Instance.numEnemyBulletShow++;
                            Vector3 posGunOrigi = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y, 0);
                            // The offset aims the bullet toward the centre, e.g. an enemy at x =
                            // -2 with offset -1 targets x = -1, and one on the right gets a
                            // positive offset and aims left.
                            if (transformCache.localPosition.x <= 0)
                            {
                                gocbanOneBullet = Random.Range(-1.6f, 0f);
                            }
                            else
                            {
                                gocbanOneBullet = Random.Range(0f, 1.6f);
                            }
                            // The target is 0.38 above the enemy and then 5 units down, so the
                            // shot heads downward.
                            Vector3 posGun = new Vector3(transformCache.localPosition.x - gocbanOneBullet, transformCache.localPosition.y + 0.38f - 5f, 0f);
                            Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                            // Only the z and w parts of the look rotation are copied; x and y are
                            // set to zero.
                            enemyBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
                        }
                    }
                }
            }
		}
    }

    IEnumerator EnemyShootDouble()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.88f);
            // The cap is 4, 2 or 1 by the same settings test, and level%30 == 10 adds 4.
            if (CacheGame.GetNumberBulletShoot() != 1 && CacheGame.GetTypeBullet() != 1)
            {
                numBulletEnemyMax = 4;
            }
            else if (CacheGame.GetNumberBulletShoot() != 1 || CacheGame.GetTypeBullet() != 1)
            {
                numBulletEnemyMax = 2;
            }
            else
            {
                numBulletEnemyMax = 1;
            }
            numBulletEnemyMax += numBulletEnemyAddLevel;
            if (CacheGame.GetCurrentLevel() % 30 == 10)
            {
                numBulletEnemyMax += 4;
            }
            if (transformCache.localPosition.x >= MainScene.Instance.posLeftX_Cache)
            {
                // Only enemies that have not finished their path fire spreads.
                if (transformCache.localPosition.x <= MainScene.Instance.posRightX_Cache && !isCompletePoin)
                {
                    if (transformCache.localPosition.y >= -2.5f)
					{
						// The cap is checked once before the volley, so all bullets in the volley
						// spawn even if they take the count past it.
						if (MainScene.Instance.numEnemyBulletShow < numBulletEnemyMax)
						{
							// A roll of 1 to 4 gives a seven-bullet fan on 1 or 3, half the time,
							// and a three-bullet fan otherwise.
							int numberBullet = Random.Range(1,5);
							if(numberBullet==1 || numberBullet==3)
							{
								Vector3 posGunOrigi = new Vector3(transformCache.localPosition.x,transformCache.localPosition.y,0);
								
								for(int i=-3;i<4;i++)
								{
									float gocbanY;
									if(i<=0)
									{
										// The drop peaks at the centre, e.g. i = -3 gives 0.7, i =
										// 0 gives 2.8 and i = 3 gives 0.7, so the middle bullet
										// aims most steeply down.
										gocbanY = (i+4f)*0.7f;
									}
									else
									{
										gocbanY = (-i+4f)*0.7f;
									}
									Transform enemyBulletIns = PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("ICIWPzI4BzkfPi55"), Vector3.zero, Quaternion.identity);
									enemyBulletIns.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y + 0.38f, 10);
									MainScene.Instance.numEnemyBulletShow++;
								    // Each bullet's target is offset by -i in x, spreading the fan
								    // one unit per bullet.
								    Vector3 posGun = new Vector3(transformCache.localPosition.x -i, transformCache.localPosition.y+0.38f-gocbanY, 0f);
                                    Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                                    enemyBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
								}
							}
							else
							{
								Vector3 posGunOrigi = new Vector3(transformCache.localPosition.x,transformCache.localPosition.y,0);
								for(int i=-1;i<2;i++)
								{
									float gocbanY;
									if(i<=0)
									{
										// The drop is 2.8, 3.5 and 2.8 for i = -1, 0 and 1.
										gocbanY = (i+5f)*0.7f;
									}
									else
									{
										gocbanY = (-i+5f)*0.7f;
									}
									
									Transform enemyBulletIns = PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("ICIWPzI4BzkfPi5/"), Vector3.zero, Quaternion.identity);
									enemyBulletIns.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y + 0.38f, 10);
									MainScene.Instance.numEnemyBulletShow++;
								    Vector3 posGun = new Vector3(transformCache.localPosition.x -i, transformCache.localPosition.y+0.38f-gocbanY, 0f);
                                    Quaternion rotGun = Quaternion.LookRotation(posGun - posGunOrigi, transform.TransformDirection(Vector3.forward));
                                    enemyBulletIns.rotation = new Quaternion(0, 0, rotGun.z, rotGun.w);
								}
							}
						}
					}
                }
            }
        }
    }
}
