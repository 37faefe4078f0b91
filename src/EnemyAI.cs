/*
 * Drives a hostile unit that wanders between random MoveSpots, finds the nearest living Health
 * every frame, chases it inside noticePlayerRange and strikes it inside attackRange. Update runs
 * patrol, target search and attack in that order, and the Patrolling and isChasing flags carry the
 * state from one step to the next. Awake sets per-type stats before any Start runs. Cooldowns,
 * animation picks and destruction after death run as coroutines. Bears play legacy Animation
 * clips, while humanoids drive Animator parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{
    public bool BearBody;
    public bool Humanoid;

    public bool Villager;
    public bool VillageFemale;
    public bool VillageWarchief;
    public bool SkelettonNormal;

    private int AttackNumber;
    public Animator animEnemy;
    private int IdleNumber;
    private bool AtkAnimHandler = true;
    private int attackDamage;
    private float VampDamage;
    /// <summary>
    /// Life stolen by hits. Each attack adds VampDamage to it, and EnemyHealth adds it to the
    /// enemy's health each frame and sets it back to zero.
    /// </summary>
    public float VampHeal;
    /// <summary>
    /// Patrol waypoints. The array must hold at least one entry, because Start and the patrol code
    /// index it with Random.Range(0, Length).
    /// </summary>
    public Transform[] MoveSpots;
    private int randomSpot;
    private float waitTime;
    float patrolSpeed = 2f;
    float speed = 0.5f;
    float attackRunSpeed = 1f;
    float attackSpeed = 4f;
    float noticePlayerRange = 50;
    /// <summary>
    /// Each hit deals Random.Range(Min, Max) over ints, which excludes the maximum, so 22 and 30
    /// give damage from 22 to 29.
    /// </summary>
    int MinAttackDamage = 22;
    int MaxAttackDamage = 30;
    public float EnemyMaxHealth = 10;
    public float EnemyHealthRegen = 1;
    /// <summary>
    /// Both ranges are compared with a squared distance, so an attackRange of 4 means within 2
    /// units and a noticePlayerRange of 50 means within about 7.07 units.
    /// </summary>
    float attackRange = 4f;
    [SerializeField] private Image AttackCD;
    private bool isDead;

    UnitAI accessUnitAI;
    float startWaitTime = 15f;

    private bool isMoving = true;
    private bool Patrolling = true;
    private bool isChasing = true;
    public bool EnemyAttackReady = true;
    private bool atkCDbool = true;

    private float distanceToClosestUnit;
    private float distanceToUnit;
    private Transform target;
    Health closestUnit;
    Health[] allUnits;

    public GameObject attackedUnit;
    private Health accessHealth;

    private int randAttack;
    private int randIdle;
    void Start()
    {
        waitTime = startWaitTime;
        // Picks the first waypoint and faces it. Random.Range over ints excludes its upper bound,
        // so every index it returns is valid.
        randomSpot = Random.Range(0, MoveSpots.Length);
        transform.LookAt(MoveSpots[randomSpot].position);
      
        if (Humanoid)
        {
            animEnemy = GetComponent<Animator>();
            StartCoroutine("RandomIdles");
        }

    }

    /// <summary>
    /// Awake runs before any Start, so EnemyHealth.Start already reads the overridden
    /// EnemyMaxHealth. The humanoid chain uses the first true subtype flag. A humanoid with none of
    /// the four flags keeps the field defaults.
    /// </summary>
    void Awake()
    {
        if (BearBody)
        {
            patrolSpeed = 0.5f;
            speed = 2.5f;
            EnemyMaxHealth = 2200;
            EnemyHealthRegen = 2;
            MaxAttackDamage = 98;
            MinAttackDamage = 65;
            noticePlayerRange = 80;
            attackRange = 20;

        }

        //-----------------
        //ENEMY------------
        //-----------------

        if (Humanoid)
        {
            if (Villager)
            {
                patrolSpeed = 1;
                speed = 1.5f;
                EnemyMaxHealth = 470f;
                MaxAttackDamage = 35;
                MinAttackDamage = 28;
                attackSpeed = 2.05f;
                noticePlayerRange = 120;
                attackRange = 2.5f;
            }
            else if (VillageFemale)
            {
                patrolSpeed = 1;
                speed = 2f;
                EnemyMaxHealth = 420f;
                MaxAttackDamage = 40;
                MinAttackDamage = 28;
                attackSpeed = 2.05f;
                noticePlayerRange = 210;
                attackRange = 2.5f;
               
            }
            else if (VillageWarchief)
            {
                patrolSpeed = 1;
                speed = 2f;
                EnemyMaxHealth = 3885f;
                MaxAttackDamage = 98;
                MinAttackDamage = 40;
                attackSpeed = 2.05f;
                noticePlayerRange = 50;
                attackRange = 3f;
                // Only the warchief sets VampDamage, so the other types add 0 to VampHeal per hit.
                VampDamage = 63;
            }
            else if (SkelettonNormal)
            {
                patrolSpeed = 1;
                speed = 2.5f;
                EnemyMaxHealth = 268f;
                MaxAttackDamage = 50;
                MinAttackDamage = 35;
                attackSpeed = 2.05f;
                noticePlayerRange = 100;
                attackRange = 2.5f;
            }
           
        }
    }

    void Update()
    {
        if (!isDead)
        {
            // MoveTowards moves in 3D toward targets at any height, so the height is pinned to
            // 0.05 every frame.
            transform.position = new Vector3(transform.position.x, 0.05f, transform.position.z);

            if (Patrolling)
            {
                PatrolEnemy();
            }
            FindClosestUnit();
            attackUnit();
        }
    }

    /// <summary>
    /// Setting isDead stops everything Update does. Humanoids get a death animation from 0 to 4 and
    /// have RndAttack cleared, bears play their death clip, and then destruction is scheduled.
    /// </summary>
    public void enemyDie()
    {
        isDead = true;

        if (Humanoid)
        {
            int rndDeathAnim = Random.Range(0, 5);
            animEnemy.SetBool("HasDied", true);
            animEnemy.SetFloat("RndAttack", 0);
            animEnemy.SetInteger("RandDeath", rndDeathAnim);
        }
        else if (BearBody)
        {
            GetComponent<Animation>().Play("Arm_bear|dead_1");
        }
        StartCoroutine("DestroySelf");
    }

    void AttackAnimBear()
    {
        if (BearBody)
        {
            randAttack = Random.Range(1, 3);
            if (randAttack == 1)
            {
                GetComponent<Animation>().Play("Arm_bear|attack_1");
            }
            if (randAttack == 2)
            {
                GetComponent<Animation>().Play("Arm_bear|attack_2");
            }
        }
    }

    /// <summary>
    /// randIdle is drawn from 1 to 9 and is 0 before the first draw. Values up to 7 play idle_1, 8
    /// plays idle_2 and 9 plays the search idle.
    /// </summary>
    void IdleAnimBear()
    {
        if (BearBody) 
        {
            if (randIdle < 8)
            {
                GetComponent<Animation>().Play("Arm_bear|idle_1");
            }
            if (randIdle == 8)
            {
                GetComponent<Animation>().Play("Arm_bear|idle_2");
            }
            if (randIdle == 9)
            {
                GetComponent<Animation>().Play("Arm_bear|idle_search");
            }
        }
    }

    void MoveAnimBear()
    {
        if (BearBody)
        {
            GetComponent<Animation>().Play("Arm_bear|walk._1");
        }
    }

    void HateAnimBear()
    {
        if (BearBody)
        {
            GetComponent<Animation>().Play("Arm_bear|hate_2");
        }
    }

    /// <summary>
    /// Walks at patrolSpeed toward the current spot until within 0.5 units. It then counts waitTime
    /// down while idling, and at zero it picks a new random spot, resets the timer and draws a new
    /// idle variant.
    /// </summary>
    private void PatrolEnemy()
    {
        
            if (Vector3.Distance(transform.position, MoveSpots[randomSpot].position) > 0.5f)
            {
                transform.position = Vector3.MoveTowards(transform.position, MoveSpots[randomSpot].position, patrolSpeed * Time.deltaTime);
            MoveAnimBear();
            if (Humanoid)
            {
                animEnemy.SetBool("MoveAnim", true);
            }
            }
            if (Vector3.Distance(transform.position, MoveSpots[randomSpot].position) < 0.5f)
            {
                if (waitTime <= 0)
                {
                    randomSpot = Random.Range(0, MoveSpots.Length);
                    transform.LookAt(MoveSpots[randomSpot].position);
                    waitTime = startWaitTime;
                    randIdle = Random.Range(1, 10);
                }
                else
                {
                    waitTime -= Time.deltaTime;
                IdleAnimBear();
                if (Humanoid)
                {
                    animEnemy.SetBool("MoveAnim", false);
                }
                }
            }
        
    }

    /// <summary>
    /// Scans every Health in the scene and keeps the nearest one not flagged dead, comparing
    /// squared distances. If none qualify, distanceToClosestUnit stays Infinity, which fails the
    /// chase and attack tests, so a non-patrolling enemy goes back to patrolling.
    /// </summary>
    void FindClosestUnit()
    {
        distanceToClosestUnit = Mathf.Infinity;
        Health closestUnit = null;
        Health[] allUnits = GameObject.FindObjectsOfType<Health>();

        foreach (Health currentUnit in allUnits)
        {
            distanceToUnit = (currentUnit.transform.position - this.transform.position).sqrMagnitude;
            if (distanceToUnit < distanceToClosestUnit&&!currentUnit.isDeadPlayerHealth)
            {
                distanceToClosestUnit = distanceToUnit;
                closestUnit = currentUnit;
                target = closestUnit.transform;
                attackedUnit = currentUnit.gameObject;
                accessHealth = attackedUnit.GetComponent<Health>();
            }

        }
    }

    /// <summary>
    /// Works in three zones of squared distance. Inside noticePlayerRange the enemy chases. Inside
    /// attackRange it stops, hits on cooldown and handles the kill. Beyond noticePlayerRange, while
    /// not patrolling, it gives up.
    /// </summary>
    void attackUnit()
    {
        if (distanceToClosestUnit < noticePlayerRange && isChasing == true)
        {
            Patrolling = false;

            // Once a bear is aggroed its range widens to 150, and a kill or give-up resets it to
            // 80. A bear therefore notices targets under 80 but only gives up beyond 150.
            if (BearBody)
            {
                noticePlayerRange = 150;
            }

            transform.position = Vector3.MoveTowards(this.transform.position, target.position, speed * Time.deltaTime);
            transform.LookAt(target.parent.parent.parent.position);
            MoveAnimBear();
            if (Humanoid)
            {
                animEnemy.SetBool("MoveAnim", true);
            }
        }
        if (distanceToClosestUnit < attackRange)
        {
            if (isChasing == true)
            {
                // Setting isChasing to false stops the approach in the first block. It becomes
                // true again once the target is at or beyond attackRange.
                isChasing = false;
                IdleAnimBear();
                if (Humanoid)
                {
                    animEnemy.SetBool("MoveAnim", false);
                }
            }
            
            if (EnemyAttackReady == true)
            {
                transform.LookAt(target.parent.parent.parent.position);
                // Damage lands at once, and the Attack coroutine re-arms EnemyAttackReady after
                // attackSpeed seconds. A Villager, for example, deals 28 to 34 damage every 2.05
                // s.
                attackDamage = Random.Range(MinAttackDamage, MaxAttackDamage);
                accessHealth.health -= attackDamage;
                EnemyAttackReady = false;
                StartCoroutine("Attack");
                VampHeal += VampDamage;

                if (Humanoid)
                {
                    StartCoroutine("RandomAttacks");
                }
               
                AttackAnimBear();
                AttackCD.fillAmount = 0;
                
         
                if (atkCDbool == true)
                {
                    StartCoroutine("EnergyRegeneration");
                    atkCDbool = false;
                }
                
            }
            // On a kill, the victim's UnitAI runs its death and its Health is flagged dead, so the
            // next search skips it. Patrolling then resumes toward the current spot.
            if (accessHealth.health <= 0)
            {

                accessUnitAI = attackedUnit.GetComponentInParent<UnitAI>();
                accessUnitAI.unitDie();
                accessHealth.isDeadPlayerHealth = true;

                isChasing = true;
                Patrolling = true;
                transform.LookAt(MoveSpots[randomSpot].position);
                if (BearBody)
                {
                    noticePlayerRange = 80;
                }
            }
        }
        if (distanceToClosestUnit >= attackRange)
        {
            isChasing = true;
        }
        if (Patrolling == false)
        {
            if (distanceToClosestUnit > noticePlayerRange)
            {
                isChasing = true;
                Patrolling = true;
                waitTime = startWaitTime;
                randomSpot = Random.Range(0, MoveSpots.Length);
                transform.LookAt(MoveSpots[randomSpot].position);

                if (BearBody)
                {
                    noticePlayerRange = 80;
                }
            }

        }
    }

    /// <summary>
    /// Cooldown timer. After attackSpeed seconds the next hit is allowed, and one second later a
    /// new idle variant is drawn and, for bears, played.
    /// </summary>
    IEnumerator Attack()
    {
        yield return new WaitForSeconds(attackSpeed);
        EnemyAttackReady = true;
        yield return new WaitForSeconds(1f);
        randIdle = Random.Range(1, 10);
        IdleAnimBear();
    }

    IEnumerator EnergyRegeneration()
    {
        yield return new WaitForSeconds(1f / 32);
        // Ticks every 1/32 s adding 1/(attackSpeed*32), so the bar fills in attackSpeed seconds,
        // as the cooldown ends. fillAmount is clamped to 1 by Image.
        AttackCD.fillAmount += 1 / attackSpeed / 32;
       
        StartCoroutine("EnergyRegeneration");
    }

    /// <summary>
    /// Yields once, then sets RndAttack to a value from 1 to 9 for attackSpeed seconds before
    /// clearing it.
    /// </summary>
    IEnumerator RandomAttacks()
    {
        yield return new WaitForSeconds(0f);
        AttackNumber = Random.Range(1, 10);
        animEnemy.SetFloat("RndAttack", AttackNumber);
        yield return new WaitForSeconds(attackSpeed);
        animEnemy.SetFloat("RndAttack", 0);
    }

    /// <summary>
    /// Every 8 to 19 s, if the enemy is outside attack range, sets RndIdle to a value from 1 to 3
    /// for 2 s and then restarts itself.
    /// </summary>
    IEnumerator RandomIdles()
    {
        yield return new WaitForSeconds(Random.Range(8, 20));
        if (isChasing)
        {
            IdleNumber = Random.Range(1, 4);
            animEnemy.SetFloat("RndIdle", IdleNumber);
            yield return new WaitForSeconds(2f);
            animEnemy.SetFloat("RndIdle", 0);
        }
        StartCoroutine("RandomIdles");
    }

    /// <summary>
    /// Destroys a bear 1 s after death and a humanoid 5 s after death.
    /// </summary>
    IEnumerator DestroySelf()
    {
        if (BearBody)
        {
            yield return new WaitForSeconds(1f);
            Destroy(this.gameObject);
        }
        else if (Humanoid)
        {
            yield return new WaitForSeconds(5f);
            Destroy(this.gameObject);
        }
    }
}
