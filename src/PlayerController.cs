/*
 * Drives the player ship: it takes damage from trigger contacts, fires volleys from a shared pool
 * at a fixed muzzle point, and manages shield and combo-fire timers. Bullet type and shot count
 * are read from CacheGame each volley. ChangeTypeBullet turns the type into prefab names, and
 * ChangeNumberBullet spawns those prefabs, angling side shots toward aim points beside and above
 * the ship. The shield and combo flags are shared by the collision handler, the firing code and
 * the coroutines that clear them. ChangeTypeBullet must run before ChangeComboBullet, which spawns
 * the single-shot prefab to read its power.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{
    public int indexPlayer;
    /// <summary>
    /// Current health, lowered only through UpdateHpPlayer; its value at Start is copied to
    /// totalHp.
    /// </summary>
    public float hp;
    private float totalHp;
    /// <summary>
    /// Shield visual, switched on and off together with isShowShield.
    /// </summary>
    public GameObject shieldStart;
    /// <summary>
    /// Shown while combo volleys fire and hidden when the combo count reaches zero.
    /// </summary>
    public GameObject effectCombo;
    /// <summary>
    /// Starts true, so the ship ignores damage from the moment it appears. Only the two
    /// shield-removal coroutines set it false. Item pickups are still processed while it is true.
    /// </summary>
    private bool isShowShield = true;
    /// <summary>
    /// Muzzle point, recomputed on every ChangeNumberBullet call. The delayed volley coroutines
    /// read the latest stored value, not the ship's position when they run.
    /// </summary>
    private Vector3 posBulletStart;
    /// <summary>
    /// Aim points sit one unit above the ship, offset sideways; only their direction from the
    /// muzzle matters. The 4 and 5 points are set only in the combo branch.
    /// </summary>
    private Vector3 posBulletFinishLeft2;
    private Vector3 posBulletFinishRight2;
    private Vector3 posBulletFinishLeft3;
    private Vector3 posBulletFinishRight3;
    private Vector3 posBulletFinishLeft4;
    private Vector3 posBulletFinishRight4;
    private Vector3 posBulletFinishLeft5;
    private Vector3 posBulletFinishRight5;
    /// <summary>
    /// Name prefix used when the bullet type is not 2 through 10.
    /// </summary>
    public string nameBulletDefault;
    /// <summary>
    /// Set by ChangeComboBullet at 10 or more combo points, cleared by ChangeTimeComboBullet when
    /// the count drops below 1.
    /// </summary>
    private bool startComboBullet;
    private string nameOneBullet;
    private string nameTwoBullet;
    private string nameThreeBullet;
    private string nameComboBullet;
    /// <summary>
    /// Three times the powerStart of the single-shot prefab, given to each combo bullet.
    /// </summary>
    private float powerCombo;
    //Transform VARIABLES
    private Transform playerTrans_Cache;
    // Cache values to calculate position
    private float posAdd1X_Cache;
    private float posAdd21X_Cache;
    private float posAdd22X_Cache;
    private float posAdd31X_Cache;
    private float posAdd33X_Cache;
    private float posAdd1Y_Cache;
    private float posAdd21Y_Cache;
    private float posAdd22Y_Cache;
    private float posAdd31Y_Cache;
    private float posAdd33Y_Cache;

    private void Awake()
    {
        // Cached before Start, because Start already fires and reads the position through this
        // field.
        playerTrans_Cache = this.gameObject.transform;
    }
    void Start()
    {
        TCore.SoundManager.SoundPlayerShow();
        totalHp = hp;
        // Starts a coroutine by its decoded name.
        StartCoroutine(EncryptManager.getInstance().decode("AzMeESIgLjIO"));
        // Starts a coroutine whose decoded name is the same string ChangeShield stops.
        StartCoroutine(EncryptManager.getInstance().decode("EDIXPCEpET8TNjsoFT8fPQQ4IyUO"));
        nameComboBullet = EncryptManager.getInstance().decode("ICIWPzI4ATgXMTg=");
        // Must come before ChangeComboBullet, which spawns nameOneBullet to measure its power.
        ChangeTypeBullet();

        ChangeComboBullet();
    }
    /// <summary>
    /// Every 0.22 s it re-reads the bullet type, so upgrades apply from the next volley without any
    /// notification. It then fires.
    /// </summary>
    IEnumerator AddBullet()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.22f);
            ChangeTypeBullet();
            ChangeNumberBullet();
        }
    }
    /// <summary>
    /// The four tag checks are independent ifs, so each contact is tested against every tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Enemy bullets are ignored once the level is finished. While shielded they are also
        // ignored and stay active.
        if (collider.tag == EncryptManager.getInstance().decode("ICIWPzI4BzkfPi4=") && !MainScene.Instance.isFinishLevel)
        {
            BulletEnemy bulletEnemy = collider.GetComponent<BulletEnemy>();
            if (!isShowShield)
            {
                TCore.SoundManager.SoundPlayer_Enemy();
                UpdateHpPlayer(bulletEnemy.power);
                // The hit effect appears only if the player survived; the death path spawns its
                // own effect.
                if (hp > 0)
                {
                    Transform effect = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("BzEcNjQ4HQMIOjApMAcWMi4pMHo4JjsgJyM="), Vector3.zero, Quaternion.identity);
                    effect.localPosition = new Vector3(bulletEnemy.trans_cache.localPosition.x, bulletEnemy.trans_cache.localPosition.y, 10);
                    effect.gameObject.GetComponent<EffectManager>().StartHide();
                }
                // The bullet is not despawned. It is deactivated, and its hp is restored to
                // hpStart so the pooled object can be reused.
                MainScene.Instance.numEnemyBulletShow--;
                bulletEnemy.gameObject.SetActive(false);
                bulletEnemy.hpBullet = bulletEnemy.hpStart;
            }
        }
        if (collider.tag == EncryptManager.getInstance().decode("JzkfPi4=") && !MainScene.Instance.isFinishLevel)
        {
            EnemyController enemyController = collider.GetComponent<EnemyController>();
            // Contact with an enemy costs the enemy's power but does not remove the enemy.
            if (!isShowShield)
            {
                TCore.SoundManager.SoundPlayer_Enemy();
                UpdateHpPlayer(enemyController.power);
                enemyController.updateHP((int)enemyController.hp + 3);
            }
        }
        // A fixed 100 damage, checked without the finished-level test.
        if (collider.tag == EncryptManager.getInstance().decode("IDgJIA==") && !isShowShield)
        {
            TCore.SoundManager.SoundPlayer_Enemy();
            UpdateHpPlayer(100);
        }
        // Pickups count even while shielded. The item changes CacheGame state, and ChangeShield
        // and ChangeComboBullet then re-read it.
        if (collider.tag == EncryptManager.getInstance().decode("KyMfPhIiJzoD"))
        {
            TCore.SoundManager.SoundPlayer_Item();
            ItemInEnemyManager item = collider.GetComponent<ItemInEnemyManager>();
            item.SetItemToPlayer();
            Transform effect = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("BzEcNjQ4HQMIOjApMB4ONjo="), Vector3.zero, Quaternion.identity);
            effect.localPosition = new Vector3(playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
            effect.gameObject.GetComponent<EffectManager>().StartHide();
            ChangeShield();
            ChangeComboBullet();
        }
    }
    /// <summary>
    /// Example: at hp 30, a hit of 50 leaves -20, and -20 + 50 = 30 &gt; 0, so this is a death. A
    /// following hit of 10 leaves -30, and -30 + 10 = -20 does not pass.
    /// </summary>
    public void UpdateHpPlayer(float minusHp)
    {
        hp -= minusHp;
        // Only the hit that brings hp to zero or below is a death; a later hit in the same frame,
        // before the deferred Destroy, is not.
        if (hp <= 0 && hp + minusHp > 0)
        {
            Transform effect = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(EncryptManager.getInstance().decode("BzEcNjQ4HQcWMi4pMBMTNg=="), Vector3.zero, Quaternion.identity);
            effect.localPosition = new Vector3(playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
            effect.gameObject.GetComponent<EffectManager>().StartHide();
            // Resets upgrades to one shot and type 1, which falls into the default names. It sets
            // shield state 2, which ChangeShield ignores.
            CacheGame.SetNumberBulletShoot(1);
            CacheGame.SetTypeBullet(1);
            CacheGame.SetShield(2);
            // Lives never go below zero.
            if (CacheGame.GetNumberLifePlayer() > 0)
            {
                CacheGame.SetNumberLifePlayer(CacheGame.GetNumberLifePlayer() - 1);
            }
                        
            MainScene.Instance.lnumLifePlayer.text = EncryptManager.getInstance().decode(string.Empty) + CacheGame.GetNumberLifePlayer();
            TCore.SoundManager.SoundPlayerDie();

            MainScene.Instance.reloadPlayer.playerDied = true;
            // Destroy takes effect at the end of the frame, so the code below still runs on this
            // object.
            Destroy(this.gameObject);
            // The lose popup appears only with no lives left and the level unfinished. In every
            // other case, including a finished level, the respawn starts.
            if (CacheGame.GetNumberLifePlayer() <= 0 && !MainScene.Instance.isFinishLevel)
            {
                CacheGame.SetNumberBulletCombo(0);
                MainScene.Instance.StartShowPopupLose();
            }
            else
            {
                MainScene.Instance.reloadPlayer.StartRealoadPlayer();
            }
        }
    }
    /// <summary>
    /// Types 2 through 10 map to a set of three prefab names, for one-, two- and three-shot
    /// volleys. Any other value, including 0 and 1, builds the names from nameBulletDefault plus a
    /// suffix.
    /// </summary>
    public void ChangeTypeBullet()
    {
        if (CacheGame.GetTypeBullet() == 2)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4cAgMOjggJyNL");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4cAgMOjggJyNI");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4cAgMOjggJyNJ");
        }
        else if (CacheGame.GetTypeBullet() == 3)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4cQgdPDsocw==");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4cQgdPDsocA==");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4cQgdPDsocQ==");
        }
        else if (CacheGame.GetTypeBullet() == 4)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4dggZMjp9");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4dggZMjp+");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4dggZMjp/");
        }
        else if (CacheGame.GetTypeBullet() == 5)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4dwgdITIpLGY=");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4dwgdITIpLGU=");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4dwgdITIpLGQ=");
        }
        else if (CacheGame.GetTypeBullet() == 6)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4dAgDNjsgLSBL");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4dAgDNjsgLSBI");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4dAgDNjsgLSBJ");
        }
        else if (CacheGame.GetTypeBullet() == 7)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4dQgKOjkncw==");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4dQgKOjkncA==");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4dQgKOjkncQ==");
        }
        else if (CacheGame.GetTypeBullet() == 8)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4eggWOjAkNmY=");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4eggWOjAkNmU=");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4eggWOjAkNmQ=");
        }
        else if (CacheGame.GetTypeBullet() == 9)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4ewgKOzgpLD4CYg==");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4ewgKOzgpLD4CYQ==");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4ewgKOzgpLD4CYA==");
        }
        else if (CacheGame.GetTypeBullet() == 10)
        {
            nameOneBullet = EncryptManager.getInstance().decode("ICIWPzI4c2clPjgjLGY=");
            nameTwoBullet = EncryptManager.getInstance().decode("ICIWPzI4c2clPjgjLGU=");
            nameThreeBullet = EncryptManager.getInstance().decode("ICIWPzI4c2clPjgjLGQ=");
        }
        else
        {
            nameOneBullet = nameBulletDefault + EncryptManager.getInstance().decode("cw==");
            nameTwoBullet = nameBulletDefault + EncryptManager.getInstance().decode("cA==");
            nameThreeBullet = nameBulletDefault + EncryptManager.getInstance().decode("cQ==");
        }
    }
    IEnumerator FinishBulletCombo()
    {
        yield return new WaitForSeconds(10.0f);
    }
    /// <summary>
    /// The muzzle is 0.36 above the ship. The aim points are 1 above it at x offsets of ±0.05,
    /// ±0.068, ±0.131 and ±0.198. Combo fire takes precedence over the shot count.
    /// </summary>
    public void ChangeNumberBullet()
    {
        posBulletStart = new Vector3(playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y + 0.36f, 10.0f);
        posBulletFinishLeft2 = new Vector3(playerTrans_Cache.localPosition.x - 0.05f, playerTrans_Cache.localPosition.y + 1, 10.0f);
        posBulletFinishRight2 = new Vector3(playerTrans_Cache.localPosition.x + 0.05f, playerTrans_Cache.localPosition.y + 1, 10.0f);
        posBulletFinishLeft3 = new Vector3(playerTrans_Cache.localPosition.x - 0.068f, playerTrans_Cache.localPosition.y + 1, 10.0f);
        posBulletFinishRight3 = new Vector3(playerTrans_Cache.localPosition.x + 0.068f, playerTrans_Cache.localPosition.y + 1, 10.0f);

        // Fires three combo bullets at powerCombo: one straight and two toward ±0.131. It also
        // stores the ±0.198 points for DelayCombo. This branch does not add to numBulletPlayerUse.
        if (startComboBullet)
        {
            effectCombo.SetActive(true);
            posBulletFinishLeft4 = new Vector3(playerTrans_Cache.localPosition.x - 0.131f, playerTrans_Cache.localPosition.y + 1, 10.0f);
            posBulletFinishRight4 = new Vector3(playerTrans_Cache.localPosition.x + 0.131f, playerTrans_Cache.localPosition.y + 1, 10.0f);
            posBulletFinishLeft5 = new Vector3(playerTrans_Cache.localPosition.x - 0.198f, playerTrans_Cache.localPosition.y + 1, 10.0f);
            posBulletFinishRight5 = new Vector3(playerTrans_Cache.localPosition.x + 0.198f, playerTrans_Cache.localPosition.y + 1, 10.0f);
            Transform go11 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
            go11.localPosition = posBulletStart;
            go11.GetComponent<Bullet>().power = powerCombo;
            // Starts a coroutine by its decoded name; the rest of the volley spawns at once.
            StartCoroutine(EncryptManager.getInstance().decode("BjIWMi4PLToYPA=="));
            Transform go12 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
            go12.localPosition = posBulletStart;
            go12.GetComponent<Bullet>().power = powerCombo;
            // The rotation is built from the muzzle minus the aim point. For a ship at the origin
            // the ±0.131 aim gives (±0.131, -0.64, 0), a wider tilt than the ±0.05 two-shot aim
            // gives.
            Quaternion rotGun12 = Quaternion.LookRotation(posBulletStart - posBulletFinishLeft4, transform.TransformDirection(Vector3.forward));
            go12.rotation = new Quaternion(0, 0, rotGun12.z, rotGun12.w);
            Transform go13 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
            go13.localPosition = posBulletStart;
            go13.GetComponent<Bullet>().power = powerCombo;
            Quaternion rotGun13 = Quaternion.LookRotation(posBulletStart - posBulletFinishRight4, transform.TransformDirection(Vector3.forward));
            go13.rotation = new Quaternion(0, 0, rotGun13.z, rotGun13.w);
        }
        else if (CacheGame.GetNumberBulletShoot() == 2)
        {
            MainScene.Instance.numBulletPlayerUse+=2;
            Transform go2 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameTwoBullet, Vector3.zero, Quaternion.identity);
            go2.localPosition = posBulletStart;
            Quaternion rotGun2 = Quaternion.LookRotation(posBulletStart - posBulletFinishLeft2, transform.TransformDirection(Vector3.forward));
            go2.rotation = new Quaternion(0, 0, rotGun2.z, rotGun2.w);
            Transform go4 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameTwoBullet, Vector3.zero, Quaternion.identity);
            go4.localPosition = posBulletStart;
            Quaternion rotGun4 = Quaternion.LookRotation(posBulletStart - posBulletFinishRight2, transform.TransformDirection(Vector3.forward));
            go4.rotation = new Quaternion(0, 0, rotGun4.z, rotGun4.w);
        }
        else if (CacheGame.GetNumberBulletShoot() == 3)
        {
            // The counter adds 3, but only the straight bullet spawns here.
            MainScene.Instance.numBulletPlayerUse += 3;
            Transform go3 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameThreeBullet, Vector3.zero, Quaternion.identity);
            go3.localPosition = posBulletStart;
            // Starts a coroutine by its decoded name.
            StartCoroutine(EncryptManager.getInstance().decode("BjIWMi4ONzsWNiN/"));
        }
        else
        {
            MainScene.Instance.numBulletPlayerUse ++;
            Transform go1 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameOneBullet, Vector3.zero, Quaternion.identity);
            go1.localPosition = posBulletStart;
        }
    }
    /// <summary>
    /// After 0.02 s it spawns two three-shot bullets angled ±0.068 from the stored muzzle point.
    /// </summary>
    IEnumerator DelayBullet3()
    {
        yield return new WaitForSeconds(0.02f);
        Transform go31 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameThreeBullet, Vector3.zero, Quaternion.identity);
        go31.localPosition = posBulletStart;
        Quaternion rotGun31 = Quaternion.LookRotation(posBulletStart - posBulletFinishLeft3, transform.TransformDirection(Vector3.forward));
        go31.rotation = new Quaternion(0, 0, rotGun31.z, rotGun31.w);
        Transform go33 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameThreeBullet, Vector3.zero, Quaternion.identity);
        go33.localPosition = posBulletStart;
        Quaternion rotGun33 = Quaternion.LookRotation(posBulletStart - posBulletFinishRight3, transform.TransformDirection(Vector3.forward));
        go33.rotation = new Quaternion(0, 0, rotGun33.z, rotGun33.w);
    }
    /// <summary>
    /// After 0.02 s it spawns four combo bullets at ±0.068 and ±0.198. Power is raised only if
    /// combo is still active after the wait; otherwise they keep the prefab's own power.
    /// </summary>
    IEnumerator DelayCombo()
    {
        yield return new WaitForSeconds(0.02f);
        Transform go31 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
        go31.localPosition = posBulletStart;
        if (startComboBullet)
        {
            go31.GetComponent<Bullet>().power = powerCombo;
        }
        Quaternion rotGun31 = Quaternion.LookRotation(posBulletStart - posBulletFinishLeft3, transform.TransformDirection(Vector3.forward));
        go31.rotation = new Quaternion(0, 0, rotGun31.z, rotGun31.w);
        Transform go33 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
        go33.localPosition = posBulletStart;
        if (startComboBullet)
        {
            go33.GetComponent<Bullet>().power = powerCombo;
        }
        Quaternion rotGun33 = Quaternion.LookRotation(posBulletStart - posBulletFinishRight3, transform.TransformDirection(Vector3.forward));
        go33.rotation = new Quaternion(0, 0, rotGun33.z, rotGun33.w);
        Transform go36 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
        go36.localPosition = posBulletStart;
        if (startComboBullet)
        {
            go36.GetComponent<Bullet>().power = powerCombo;
        }
        Quaternion rotGun36 = Quaternion.LookRotation(posBulletStart - posBulletFinishLeft5, transform.TransformDirection(Vector3.forward));
        go36.rotation = new Quaternion(0, 0, rotGun36.z, rotGun36.w);
        Transform go37 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameComboBullet, Vector3.zero, Quaternion.identity);
        go37.localPosition = posBulletStart;
        if (startComboBullet)
        {
            go37.GetComponent<Bullet>().power = powerCombo;
        }
        Quaternion rotGun37 = Quaternion.LookRotation(posBulletStart - posBulletFinishRight5, transform.TransformDirection(Vector3.forward));
        go37.rotation = new Quaternion(0, 0, rotGun37.z, rotGun37.w);
    }
    /// <summary>
    /// Only shield state 1 activates the shield. Stopping before starting restarts the timer on a
    /// repeat pickup, and the spawn shield's timer is stopped too, so no other timer clears the
    /// shield early.
    /// </summary>
    public void ChangeShield()
    {
        if (CacheGame.GetShield() == 1)
        {
            StopCoroutine(EncryptManager.getInstance().decode("EDIXPCEpET8TNjsoFT8fPQQ4IyUO"));
            StopCoroutine(EncryptManager.getInstance().decode("EDI3PCEpET8TNjsoCyMfPg=="));
            StartCoroutine(EncryptManager.getInstance().decode("EDI3PCEpET8TNjsoCyMfPg=="));
            isShowShield = true;
            shieldStart.SetActive(true);
        }
    }
    /// <summary>
    /// After 6.8 s it drops the shield and stores state 2, so further ChangeShield calls do nothing
    /// until the state is set back to 1.
    /// </summary>
    IEnumerator ReMoveShieldItem()
    {
        yield return new WaitForSeconds(6.8f);
        isShowShield = false;
        shieldStart.SetActive(false);
        CacheGame.SetShield(2);
    }
    /// <summary>
    /// Clears the shield after 3 s without touching the stored shield state.
    /// </summary>
    IEnumerator RemoveShieldWhenStart()
    {
        yield return new WaitForSeconds(3.0f);
        isShowShield = false;
        shieldStart.SetActive(false);
    }
    /// <summary>
    /// Below 10 it only refreshes the label. Example: a powerStart of 5 gives powerCombo 15.
    /// </summary>
    public void ChangeComboBullet()
    {
        MainScene.Instance.lnumCombo.text = CacheGame.GetNumberBulletCombo() + EncryptManager.getInstance().decode(string.Empty);
        if (CacheGame.GetNumberBulletCombo() >= 10)
        {
            // Stopping before starting the same decoded name leaves one copy running, with its
            // wait started over.
            StopCoroutine(EncryptManager.getInstance().decode("AT8bPTApFj4XNhQjLzUVESIgLjIO"));
            StartCoroutine(EncryptManager.getInstance().decode("AT8bPTApFj4XNhQjLzUVESIgLjIO"));
            // This bullet exists only to read its powerStart and is despawned at once.
            Transform go1 = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Spawn(nameOneBullet, Vector3.zero, Quaternion.identity);
            powerCombo = go1.GetComponent<Bullet>().powerStart * 3;
            PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("EjgVPyQ=")].Despawn(go1);
            startComboBullet = true;
            MainScene.Instance.ChangeTextComboBullet();
        }
    }
    /// <summary>
    /// Every 2 s it removes one combo point unless the level is finished. Example: 12 points run
    /// out after 24 s. If the level is finished, the count stays and the loop keeps waiting.
    /// </summary>
    IEnumerator ChangeTimeComboBullet()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            if (CacheGame.GetNumberBulletCombo() > 0 && !MainScene.Instance.isFinishLevel)
            {
                CacheGame.SetNumberBulletCombo(CacheGame.GetNumberBulletCombo() - 1);
                MainScene.Instance.lnumCombo.text = CacheGame.GetNumberBulletCombo() + EncryptManager.getInstance().decode(string.Empty);
            }
            if (CacheGame.GetNumberBulletCombo() < 1)
            {
                startComboBullet = false;
                effectCombo.SetActive(false);
                // Stores exactly 0, so a negative stored count is cleared too.
                CacheGame.SetNumberBulletCombo(0);
                break;
            }
        }
    }
}
