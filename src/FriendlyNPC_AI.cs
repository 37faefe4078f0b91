/*
 * Runs an NPC that wanders between random MoveSpotsNPC points and fights the nearest Health in the
 * scene, with patrol, search and attack steps and no animation. A chase starts below squared
 * distance 10, about 3.16 units, and hits land below squared distance 4, about 2 units. A kill
 * destroys the victim's whole root object, and patrolling resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendlyNPC_AI : MonoBehaviour
{
    private int attackDamage;
    /// <summary>
    /// Must hold at least one point, because Start and the patrol code index it with
    /// Random.Range(0, Length).
    /// </summary>
    public Transform[] MoveSpotsNPC;
    private int randomSpot;
    private float waitTime;
    float speed = 0.5f;
    float attackRunSpeed = 1f;
    float attackSpeed = 4f;
    int MinAttackDamage = 22;
    /// <summary>
    /// Each hit deals 22 to 29 damage, because the int Random.Range excludes its maximum.
    /// </summary>
    int MaxAttackDamage = 30;
    float attackRange = 4f;
    [SerializeField] private Image AttackCD;

    /// <summary>
    /// Seconds spent at a reached point before another is chosen.
    /// </summary>
    float startWaitTime = 5f;

    private bool isMoving = true;
    private bool Patrolling = true;
    private bool isChasing = true;
    public bool NPCAttackReady = true;
    /// <summary>
    /// Ensures the self-restarting cooldown bar loop is started only once.
    /// </summary>
    private bool atkCDbool = true;

    private float distanceToClosestUnit;
    private float distanceToUnit;
    private Transform target;
    Health closestUnit;
    Health[] allUnits;

    public GameObject attackedEnemy;
    private Health accessHealth;

    private int randAttack;
    private int randIdle;
    void Start()
    {
        waitTime = startWaitTime;
        randomSpot = Random.Range(0, MoveSpotsNPC.Length);
        transform.LookAt(MoveSpotsNPC[randomSpot].position);
    }

    void Update()
    {
        // Runs patrol, then the target search, then the attack step, so attackUnit uses the target
        // and distance found in this frame.
        if (Patrolling)
        {
            PatrolEnemy();
        }
        FindClosestUnit();
        attackUnit();
    }

    /// <summary>
    /// Moves at 0.5 units per second toward the current point until within 0.5 units, waits 5 s,
    /// then picks a random point and draws randIdle.
    /// </summary>
    private void PatrolEnemy()
    {

        if (Vector3.Distance(transform.position, MoveSpotsNPC[randomSpot].position) > 0.5f)
        {
            transform.position = Vector3.MoveTowards(transform.position, MoveSpotsNPC[randomSpot].position, speed * Time.deltaTime);
        }
        if (Vector3.Distance(transform.position, MoveSpotsNPC[randomSpot].position) < 0.5f)
        {
            if (waitTime <= 0)
            {
                randomSpot = Random.Range(0, MoveSpotsNPC.Length);
                transform.LookAt(MoveSpotsNPC[randomSpot].position);
                waitTime = startWaitTime;
                randIdle = Random.Range(1, 10);

            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Keeps the nearest Health by squared distance. It does not skip units flagged dead.
    /// </summary>
    void FindClosestUnit()
    {
        distanceToClosestUnit = Mathf.Infinity;
        Health closestUnit = null;
        Health[] allUnits = GameObject.FindObjectsOfType<Health>();

        foreach (Health currentUnit in allUnits)
        {
            distanceToUnit = (currentUnit.transform.position - this.transform.position).sqrMagnitude;
            if (distanceToUnit < distanceToClosestUnit)
            {
                distanceToClosestUnit = distanceToUnit;
                closestUnit = currentUnit;
                target = closestUnit.transform;
                attackedEnemy = currentUnit.gameObject;
                accessHealth = attackedEnemy.GetComponent<Health>();
            }

        }
    }

    void attackUnit()
    {
        if (distanceToClosestUnit < 10f && isChasing == true)
        {
            Patrolling = false;
            // Chasing uses attackRunSpeed 1, which is double the patrol speed.
            transform.position = Vector3.MoveTowards(this.transform.position, target.position, attackRunSpeed * Time.deltaTime);
            transform.LookAt(target.parent.parent.parent.position);
        }
        if (distanceToClosestUnit < attackRange)
        {
            if (isChasing == true)
            {

                isChasing = false;
            }
            if (NPCAttackReady == true)
            {
                transform.LookAt(target.parent.parent.parent.position);
                // Damage is applied at once, and Attack re-arms NPCAttackReady 4 s later.
                attackDamage = Random.Range(MinAttackDamage, MaxAttackDamage);
                accessHealth.health -= attackDamage;
                NPCAttackReady = false;
                StartCoroutine("Attack");

                AttackCD.fillAmount = 0;


                if (atkCDbool == true)
                {
                    StartCoroutine("EnergyRegeneration");
                    atkCDbool = false;
                }

            }
            if (accessHealth.health <= 0)
            {
                // Destroying the root removes the victim, so the next search no longer finds it.
                Destroy(accessHealth.transform.root.gameObject);

                isChasing = true;
                Patrolling = true;
                transform.LookAt(MoveSpotsNPC[randomSpot].position);
            }
        }
        if (distanceToClosestUnit >= attackRange)
        {
            isChasing = true;
        }
        // Moving beyond the range of 10 while not patrolling ends the chase: the wait timer resets
        // and a new random point is chosen.
        if (Patrolling == false)
        {
            if (distanceToClosestUnit > 10f)
            {
                isChasing = true;
                Patrolling = true;
                waitTime = startWaitTime;
                randomSpot = Random.Range(0, MoveSpotsNPC.Length);
                transform.LookAt(MoveSpotsNPC[randomSpot].position);
            }

        }
    }

    /// <summary>
    /// After the 4 s cooldown the next hit is allowed, and one second later a new randIdle is
    /// drawn.
    /// </summary>
    IEnumerator Attack()
    {
        yield return new WaitForSeconds(attackSpeed);
        NPCAttackReady = true;
        yield return new WaitForSeconds(1f);
        randIdle = Random.Range(1, 10);
    }

    IEnumerator EnergyRegeneration()
    {
        yield return new WaitForSeconds(1f / 32);
        // Adds 1/(4*32) every 1/32 s, filling the bar in the 4 s of the cooldown.
        AttackCD.fillAmount += 1 / attackSpeed / 32;

        // Restarts itself, so the bar keeps filling for as long as the object exists.
        StartCoroutine("EnergyRegeneration");
    }


}
