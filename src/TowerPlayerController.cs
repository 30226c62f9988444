/*
 * Controls one player tower whose GameObject name is parsed as an integer index into the LoadData
 * tables for gun type, tower type and sprites. OnEnable resets per-life state and reads health
 * from PlayerPrefs. OnMouseEnter handles selecting the tower or applying an armed healing or
 * shield item to it, and OnTriggerEnter2D turns enemy bullet hits into effects, knockback and
 * TakeDame calls. TakeDame reports damage to LevelManager, swaps to cracked sprites at two-thirds
 * and one-third of starting health, and deactivates the tower at zero or below, so OnDisable then
 * shows the gun break effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class TowerPlayerController : MonoBehaviour
{
    /// <summary>
    /// Highlight shown while this tower is selected; Start takes it from child index 8, and
    /// OnMouseEnter toggles the same child on other towers, so the prefab must keep that child
    /// order.
    /// </summary>
    public GameObject lightChoose;
    /// <summary>
    /// Set on the first multi-select touch so this tower is added to listTowerPlayerChoosed only
    /// once per enable.
    /// </summary>
    public bool isClickedTower;
    public bool isDead;
    public bool isCanShoot;
    public bool stopShoot;

    /// <summary>
    /// Index into ObjectGun; 0 means no gun, which skips the gun animator in OnEnable, shooting in
    /// Shoot and the break effect in OnDisable.
    /// </summary>
    public int gunType;
    public int towerType;

    public GameObject gun;
    public Animator animGun;

    public Animation animFlickerTower;

    /// <summary>
    /// Candidate gun objects indexed by gunType; OnEnable picks one as gun, so the array needs an
    /// entry for every gun type in LoadData.gunTypes.
    /// </summary>
    public GameObject[] ObjectGun;

    /// <summary>
    /// currentHealth falls in TakeDame and rises in UseHealingPower up to maxHealth, which is the
    /// PlayerPrefs value read on each enable.
    /// </summary>
    public int currentHealth;
    public int maxHealth;
    
    private SpriteRenderer towerSpriteRenderer;
    /// <summary>
    /// Record that the first and second crack sprites are shown so TakeDame swaps each sprite only
    /// once; healing above a threshold clears them again.
    /// </summary>
    private bool break1;
    private bool break2;
    private int healthBreak1;
    private int healthBreak2;

    /// <summary>
    /// Running hit counters that pick which hits get sound and break effects; OnEnable does not
    /// reset them, so the count carries across lives.
    /// </summary>
    private int numberMachineBulletShoot;
    private int numberLaserBulletShoot;
    private int numberTeslaBulletShoot;

    /// <summary>
    /// Identity rotation restored on every enable.
    /// </summary>
    private Quaternion startRotation = Quaternion.Euler(0, 0, 0);

    /// <summary>
    /// Last rocket smoke object detached from a bullet, kept so OnDisable can reattach it if this
    /// tower is disabled before the delayed reattach in AttachSmokeToParentLater runs.
    /// </summary>
    private GameObject smokeEffectObj;

    public Rigidbody2D m_rigidbody;
    private bool effectTakeDame;

    /// <summary>
    /// Status flags: isShield blocks bullet damage, and the ice and poison flags are true while
    /// those effects are running; all are cleared in OnEnable.
    /// </summary>
    public bool isShield;
    public bool isAttackByIce;
    public bool isAttackByPoison;

    public int currentNumberTarget = -1;

    /// <summary>
    /// Runs on every activation, including reuse after death, so all per-life flags, sprite colour
    /// and health are reset here rather than in Start.
    /// </summary>
    void OnEnable()
    {
        towerSpriteRenderer = GetComponent<SpriteRenderer>();
        towerSpriteRenderer.color = Color.white;
        effectTakeDame = false;
        transform.rotation = startRotation;

        isClickedTower = false;
        isDead = false;
        isCanShoot = false;
        break1 = false;
        break2 = false;
        isShield = false;
        isAttackByIce = false;
        isAttackByPoison = false;
        currentNumberTarget = -1;
        
        // gameObject.name must be a plain integer index into LoadData's arrays; int.Parse throws
        // on any other name.
        gunType = LoadData.THIS.gunTypes[int.Parse(gameObject.name)];
        gun = ObjectGun[gunType];
        
        towerType = LoadData.THIS.towerTypes[int.Parse(gameObject.name)];

        // For gunType 0 animGun is left unchanged, which is safe only because Shoot also skips
        // gunType 0.
        if (gunType != 0)
        {
            animGun = gun.GetComponent<Animator>();
            animGun.Play("Idle" + gunType);
        }
        
        // A missing PlayerPrefs key yields 0 health, which makes both thresholds 0 and the first
        // hit fatal.
        currentHealth = PlayerPrefs.GetInt("TowerHealth" + towerType);
        maxHealth = currentHealth;
        // Integer division happens before the multiply: health 100 gives healthBreak1 = 100/3*2 =
        // 66 and healthBreak2 = 33.
        healthBreak1 = currentHealth/3*2;
        healthBreak2 = currentHealth/3;

    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, after the first OnEnable, so these cached references persist across
        // later enables.
        lightChoose = transform.GetChild(8).gameObject;
        m_rigidbody = GetComponent<Rigidbody2D>();
        animFlickerTower = GetComponent<Animation>();
    }

    /// <summary>
    /// Selection fires when the pointer or touch enters the collider, not on a click, so dragging
    /// across towers selects each in turn.
    /// </summary>
    void OnMouseEnter()
    {
        
        // A null LevelManager.THIS means no level is running, as in the store; inside a level this
        // acts only in the BEGIN state.
        if (LevelManager.THIS == null || LevelManager.THIS.gameState == GameState.BEGIN)
        {
            // Single-select: turn off the previous tower's highlight (its child 8), then record
            // and highlight this tower as the one chosen in the store.
            if (!LoadData.THIS.canTouchMultiple)
            {
                if (LoadData.THIS.numberTowerChooseInStore != -1)
                {
                    LoadData.THIS.towerPlayers[LoadData.THIS.numberTowerChooseInStore].transform.GetChild(8).gameObject.SetActive(false);
                }

                LoadData.THIS.numberTowerChooseInStore = int.Parse(gameObject.name);
                lightChoose.SetActive(true);
            
                LoadData.THIS.canTouchOnlyOne = true;
            }
            else if(LoadData.THIS.canTouchMultiple&&isClickedTower == false)
            {
                // With no item armed, touching adds this tower to the chosen list; with an item
                // armed, this tower becomes the item's target instead.
                if (LevelManager.THIS.useItemPower == false)
                {
                    isClickedTower = true; 
                    lightChoose.SetActive(true);
                    LoadData.THIS.listTowerPlayerChoosed.Add(int.Parse(gameObject.name));
                }
                else
                {
                    // Each item branch resets the character animation, item UI and LevelManager
                    // item flags before applying the effect, so one touch consumes the item.
                    if (LevelManager.THIS.itemUsing == TypeItem.HEALING)
                    {
                        //useItemHealing
                        LevelManager.THIS.animPlayerCharacter.SetInteger("State",1);
                        LevelManager.THIS.itemUsing = TypeItem.NONE;
                        LevelManager.THIS.itemPowerAnim.Play("ItemShowOut");
                        LevelManager.THIS.ResetDefaultItemShow();
                        LevelManager.THIS.resetUpPowerItem = true;
                        LevelManager.THIS.useItemPower = false;
                        UseHealingPower();
                    }else if (LevelManager.THIS.itemUsing == TypeItem.SHIELD)
                    {
                        //useItemShield
                        LevelManager.THIS.animPlayerCharacter.SetInteger("State",1);
                        LevelManager.THIS.itemUsing = TypeItem.NONE;
                        LevelManager.THIS.itemPowerAnim.Play("ItemShowOut");
                        LevelManager.THIS.ResetDefaultItemShow();
                        LevelManager.THIS.resetUpPowerItem = true;
                        LevelManager.THIS.useItemPower = false;
                        UseShieldPower();
                    }
                }
            
            }    
        }
    }

    /// <summary>
    /// Sets isAttackByIce for 6 seconds; the ice effect is parented to the tower, so deactivating
    /// the tower hides it with the tower.
    /// </summary>
    public void AttackByIce()
    {
        StartCoroutine(WaitSecondOutAttackByIce(6.0f));
    }
    IEnumerator WaitSecondOutAttackByIce(float time)
    {
        isAttackByIce = true;
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.iceDown);
        GameObject effectIce = Instantiate(Resources.Load("Prefabs/EffectItem/IcePower"),this.transform.position,this.transform.rotation) as GameObject;
        effectIce.transform.parent = this.transform;
        // Waits time minus 1 second, plays the thaw sound, then waits the final second, so the
        // whole freeze lasts exactly time.
        yield return new WaitForSeconds(time-1.0f);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.iceUp);
        yield return new WaitForSeconds(1.0f);
        isAttackByIce = false;
       
        
    }
    
    /// <summary>
    /// Poison deals three ticks spaced by 2 seconds: 30, 40 and 50, 120 damage over 6 seconds, each
    /// through TakeDame.
    /// </summary>
    public void AttackByPoison()
    {
        StartCoroutine(WaitSecondOutAttackByPoison(2.0f));
        
    }
    IEnumerator WaitSecondOutAttackByPoison(float time)
    {
        isAttackByPoison = true;
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.poisionUp);
        GameObject effectPoison = Instantiate(Resources.Load("Prefabs/EffectItem/PoisonPower"),this.transform.position,this.transform.rotation) as GameObject;
        effectPoison.transform.parent = this.transform;
        // If a tick kills the tower, deactivation stops this coroutine, so later ticks and the
        // flag reset never run; OnEnable clears the flag on reuse.
        yield return new WaitForSeconds(time);
        TakeDame(30);
        yield return new WaitForSeconds(time);
        TakeDame(40);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.poisonDown);
        yield return new WaitForSeconds(time);
        TakeDame(50);
        isAttackByPoison = false;
        
    }

    /// <summary>
    /// The shield effect is parented to the tower, and isShield stays true for 6 seconds in total
    /// via RestartShieldPower.
    /// </summary>
    void UseShieldPower()
    {
        GameObject effectShieldPower = Instantiate(Resources.Load("Prefabs/EffectItem/ShieldPower"),transform.position,transform.rotation) as GameObject;
        effectShieldPower.transform.parent = transform;
        isShield = true;
        StartCoroutine(RestartShieldPower());
        
    }

    /// <summary>
    /// Plays a random character clip with the shield sound, warns with shieldDown after 5 seconds,
    /// and clears isShield 1 second later.
    /// </summary>
    IEnumerator RestartShieldPower()
    {
        
        FXSounds.THIS.fxSound.PlayOneShot(LevelManager.THIS.playerAudioClips[UnityEngine.Random.Range(0,LevelManager.THIS.playerAudioClips.Length)]);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldUp);
        yield return new WaitForSeconds(5);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldDown);
        yield return new WaitForSeconds(1);
        isShield = false;
    }

    /// <summary>
    /// Heals by 50 per level of this tower's gun and reports the change to LevelManager as negative
    /// damage, so the shared player health rises by the same amount.
    /// </summary>
    void UseHealingPower()
    {
        FXSounds.THIS.fxSound.PlayOneShot(LevelManager.THIS.playerAudioClips[UnityEngine.Random.Range(0,LevelManager.THIS.playerAudioClips.Length)]);
        FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.healing);
        GameObject effectHealingPower = Instantiate(Resources.Load("Prefabs/EffectItem/HealingPower"),transform.position,transform.rotation) as GameObject;
        effectHealingPower.transform.parent = transform;
        // Example: GunLevel2 = 3 gives a heal of 150; a level of 0 gives no heal.
        int hpIncrease = PlayerPrefs.GetInt("GunLevel"+gunType)*50;

        // Overheal clamps to maxHealth and reports currentHealth-maxHealth, the negative of the
        // amount actually restored: at 80 of 100 with a heal of 50 it reports -20.
        if (currentHealth+hpIncrease > maxHealth)
        {
            LevelManager.THIS.CaculatorHealthPlayer(currentHealth-maxHealth);
            currentHealth = maxHealth;
            break1 = false;
            break2 = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteNomals[towerType];
        }
        else
        {
            currentHealth += hpIncrease;
            LevelManager.THIS.CaculatorHealthPlayer(-hpIncrease);
            // Sprite follows the new health: strictly between the thresholds shows the first
            // crack, at or above healthBreak1 the intact sprite; at or below healthBreak2 the
            // sprite and flags stay as they are.
            if (currentHealth < healthBreak1 && currentHealth > healthBreak2)
            {
                break2 = false;
                gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteHit1s[towerType];
            }
            else if (currentHealth >= healthBreak1)
            {
                break1 = false;
                break2 = false;
                gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteNomals[towerType];
            }
            
        }
        
        
    }
    
    /// <summary>
    /// Each enemy bullet tag maps to an index 0 to 6 into LevelManager.dameEnemyGuns. A shielded
    /// hit only plays the shield sound and shows pooled effect 5; laser and Tesla bullets are not
    /// deactivated in that case. An unshielded hit adds a random upward impulse, shows pooled
    /// effects, deactivates the bullet and calls TakeDame.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.tag == "EnemyBulletMachine")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.2f, 0.2f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                other.gameObject.SetActive(false);
                
            }
            else
            {
                // Machine-gun hits play the crack sound and break effect only on every third hit
                // (3, 6, 9 and so on).
                numberMachineBulletShoot += 1;
                m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(1f,2f)),ForceMode2D.Impulse);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(0);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.5f, 0.5f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                // The pooled hit effect still shows on every hit; only the heavier flourish is
                // throttled.
                if (numberMachineBulletShoot % 3 == 0)
                {
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                    var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                    effectBreakTower.transform.position = objPosition;
                    effectBreakTower.SetActive(true);
                }
            
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[0]);
            }
            
        }
        else if (other.tag == "EnemyBulletCanon")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.2f, 0.2f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                other.gameObject.SetActive(false);
            }
            else
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(1f,3f)),ForceMode2D.Impulse);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(0);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.5f, 0.5f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                effectBreakTower.transform.position = objPosition;
                effectBreakTower.SetActive(true);
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[1]);  
            }
            
        }
        else if (other.tag == "EnemyBulletFlame")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.2f, 0.2f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                other.gameObject.SetActive(false);
            }
            else
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(2f,3f)),ForceMode2D.Impulse);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(0);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.5f, 0.5f), 0f);
                effect.transform.position =objPosition;
                effect.SetActive(true);
                var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                effectBreakTower.transform.position = objPosition;
                effectBreakTower.SetActive(true);
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[2]);
            }
            
        }
        else if (other.tag == "EnemyBulletRocket")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.2f, 0.2f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                // The rocket's smoke child (index 1) is detached before the rocket is deactivated
                // so it is not hidden with the rocket, then reattached to its recorded parent
                // after 0.5 seconds.
                smokeEffectObj = other.transform.GetChild(1).gameObject;
                smokeEffectObj.transform.parent = null;
                other.gameObject.SetActive(false);
                StartCoroutine(AttachSmokeToParentLater(smokeEffectObj));
            }
            else
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                    // Rocket and plasma hits use the largest upward impulses, 3 to 5 and 4 to 8,
                    // against 1 to 3 for most other bullets.
                    m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(3f,5f)),ForceMode2D.Impulse);
                smokeEffectObj = other.transform.GetChild(1).gameObject;
                smokeEffectObj.transform.parent = null;
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.6f, 0.6f), 0f);
                var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                effectBreakTower.transform.position = objPosition;
                effectBreakTower.SetActive(true);
                other.gameObject.SetActive(false);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(1);
                effect.transform.position =objPosition;
                effect.SetActive(true);
                StartCoroutine(AttachSmokeToParentLater(smokeEffectObj));
                TakeDame(LevelManager.THIS.dameEnemyGuns[3]);

            }
          
        }
        else if (other.tag == "EnemyBulletLaser")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                effect.transform.position = other.transform.position;
                effect.SetActive(true);
            }
            else
            {
                m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(1f,3f)),ForceMode2D.Impulse);
                numberLaserBulletShoot += 1;
                // Laser flourish plays on hits 1, 6, 11 and so on, so the first hit always shows
                // it.
                if (numberLaserBulletShoot % 5 == 1)
                {
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                    var effect = LoadData.THIS.GetObjectPollingEffectShoot(2);
                    effect.transform.position = other.transform.position;
                    effect.SetActive(true);
                    var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                    effectBreakTower.transform.position = other.transform.position;
                    effectBreakTower.SetActive(true);
                }
            
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[4]);
            }

           
            

        }
        else if (other.tag == "EnemyBulletTesla")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                effect.transform.position = other.transform.position;
                effect.SetActive(true);
            }
            else
            {
                m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(1f,3f)),ForceMode2D.Impulse);
                numberTeslaBulletShoot += 1;
                // Tesla flourish plays on hits 1, 7, 13 and so on.
                if (numberTeslaBulletShoot % 6 == 1)
                {
                    FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                    var effect = LoadData.THIS.GetObjectPollingEffectShoot(3);
                    effect.transform.position = other.transform.position;
                    effect.SetActive(true);
                    var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                    effectBreakTower.transform.position = other.transform.position;
                    effectBreakTower.SetActive(true);
                }
            
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[5]);
            }
            
        }
        else if (other.tag == "EnemyBulletPlasma")
        {
            if (isShield)
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.shieldHit);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(5);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.2f, 0.2f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                other.gameObject.SetActive(false);
            }
            else
            {
                FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerFloorHits[towerType]);
                    m_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(4f,8f)),ForceMode2D.Impulse);
                var effect = LoadData.THIS.GetObjectPollingEffectShoot(4);
                var objPosition = other.transform.position + new Vector3(Random.Range(-1f, 0f), Random.Range(-0.5f, 0.5f), 0f);
                effect.transform.position = objPosition;
                effect.SetActive(true);
                var effectBreakTower = LoadData.THIS.GetobjectPoolingBreakEffect(towerType);
                effectBreakTower.transform.position =objPosition;
                effectBreakTower.SetActive(true);
                other.gameObject.SetActive(false);
                TakeDame(LevelManager.THIS.dameEnemyGuns[6]);
            }
          
        }
    }

    /// <summary>
    /// Shooting is driven from Update, so it waits until isCanShoot has been set to true.
    /// </summary>
    void Update()
    {
        Shoot();
    }

    /// <summary>
    /// Reattaches any held smoke so it is not left detached once this tower goes inactive.
    /// </summary>
    void OnDisable()
    {
        AttachSmokeToParent(smokeEffectObj);
        // When there are exactly ten children, child index 9 is destroyed, which is where an item
        // effect parented to the tower would sit after the prefab's own children.
        if (transform.childCount == 10)
        {
            Destroy(transform.GetChild(9).gameObject);
        }
        
        // Restores the intact sprite so the next enable starts undamaged.
        gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteNomals[LoadData.THIS.towerTypes[int.Parse(gameObject.name)]];
        // The gun break effect appears only on death and only for towers with a gun; isDead is set
        // in TakeDame before deactivation.
        if (isDead)
        {
            if (gunType != 0)
            {
                GameObject breakEffect = LoadData.THIS.GetGunBreakEffect(gunType);
                breakEffect.transform.position = this.transform.position;
                breakEffect.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// Damage is forwarded to LevelManager and the shake count before thresholds are checked. Both
    /// thresholds are tested on every call, so one large hit can pass both and end on the second
    /// crack sprite: from 100 health, a hit of 70 shows Hit1 and then Hit2.
    /// </summary>
    public void TakeDame(int damage)
    {
        LevelManager.THIS.numberShake += 1;
        animFlickerTower.Play("FlickerTower");
        currentHealth -= damage;
        LevelManager.THIS.animPlayerCharacter.SetInteger("State",3);
        LevelManager.THIS.CaculatorHealthPlayer(damage);
        
        if (currentHealth<healthBreak1 && break1 == false)
        {
            break1 = true;
            gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteHit1s[towerType];
        }
        if (currentHealth<healthBreak2 && break2 == false)
        {
            break2 = true;
            gameObject.GetComponent<SpriteRenderer>().sprite = LoadData.THIS.towerSpriteHit2s[towerType];
        }
        
        // Order matters: isDead is set before SetActive(false) so OnDisable shows the break
        // effect, and the index leaves listPlayersLiving before the tower goes inactive.
        if (currentHealth<=0)
        {
            this.isDead = true;
            FXSounds.THIS.fxSound.PlayOneShot(FXSounds.THIS.towerBreaks[towerType]);
            LevelManager.THIS.listPlayersLiving.Remove(int.Parse(gameObject.name));
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clears isCanShoot before playing the animation, so each time it is set yields one shoot
    /// animation.
    /// </summary>
    public void Shoot()
    {
        if (isCanShoot == true && gunType != 0 && LevelManager.THIS.gameState == GameState.BEGIN)
        {
            isCanShoot = false;

            animGun.Play("Shoot" + gunType);
        }
    }

    /// <summary>
    /// Needs a ControllerEffectSmoke component holding the original parent; after 0.5 seconds the
    /// smoke returns to it at local offset (-1, 0, 0).
    /// </summary>
    IEnumerator AttachSmokeToParentLater(GameObject smoke)
    {
        ControllerEffectSmoke ctlEffect = smoke.GetComponent<ControllerEffectSmoke>();
        
        yield return new WaitForSeconds(0.5f);
        smoke.transform.parent = ctlEffect.parent;
        smoke.transform.localPosition = new Vector3(-1.0f, 0.0f, 0.0f);
           
    }

    /// <summary>
    /// Immediate form used by OnDisable, because the delayed coroutine stops when this tower is
    /// deactivated; null until a rocket has hit this tower.
    /// </summary>
    void AttachSmokeToParent(GameObject smoke)
    {
        if (smoke != null)
        {
            ControllerEffectSmoke ctlEffect = smoke.GetComponent<ControllerEffectSmoke>();
            smoke.transform.parent = ctlEffect.parent;
            smoke.transform.localPosition = new Vector3(-1.0f, 0.0f, 0.0f);
        }
        
           
    }

}
