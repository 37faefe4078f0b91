/*
 * Keeps a companion near the nearest enabled Main. Each frame it finds that Main, walks toward it
 * while following is allowed, and teleports beside it when it is far away. The public flags
 * regulateFollowing, stopFollow and movingElseWhere gate the walking, and every distance is a
 * squared magnitude.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowMain : MonoBehaviour
{
    UnitAI accessUnitAI;
    [SerializeField] GameObject selfObject;
    [SerializeField] GameObject MainCharObject;
    private SwitchCharButton accessSwitchCharButton;

    Vector3 targetPosition;
    Vector3 lookAtTarget;
    float range;
    float minDistance = 0.5f;
    bool correctPosTwo = true;
   float speed = 2f;

    Transform targetFollowMain;
    private float distanceToClosestUnit;
    private float distanceToUnit;
    Main closestUnit;
    Main[] allUnits;

    Transform closestTarget;
    FollowMain closest;
    FollowMain[] allclosestUnits;
    Vector3 closestPosition;
    float distanceToClosestClosest;
    float distanceToClosest;
    public bool regulateFollowing;
    public bool stopFollow;
    public bool movingElseWhere;
    bool correctPos;

    int randTime;

    Vector3 MainPos;
    bool MovingToSide;

    Animator anim;
    

    void Start()
    {
        accessSwitchCharButton = MainCharObject.GetComponent<SwitchCharButton>();
    }

    void Update()
    {
        findMain();
        follow();
        Teleport();
    }

    void Teleport()
    {
        // A squared distance of 250 is about 15.8 units. Beyond that, the companion is placed one
        // unit diagonally off the Main, with each brother on his own corner.
        MainPos = targetFollowMain.transform.position;
        if (distanceToClosestUnit > 250)
        {
            accessUnitAI = selfObject.GetComponent<UnitAI>();
            if (accessUnitAI.SideCharBrightBrother)
            {
                transform.position = new Vector3(MainPos.x + 1, MainPos.y, MainPos.z + 1);
            }
            else if (accessUnitAI.SideCharBrownBrother)
            {
                transform.position = new Vector3(MainPos.x - 1, MainPos.y, MainPos.z - 1);
            }
            else
            {
                transform.position = new Vector3(MainPos.x + 1, MainPos.y, MainPos.z - 1);
            }

            // After a teleport, following is turned back on and the other two gates are cleared.
            regulateFollowing = true;
            movingElseWhere = false;
            stopFollow = false;
            // Fetched from selfObject, this companion, so its own walk order ends where it lands.
            accessUnitAI.targetPosition = selfObject.transform.position;
        }
    }
    /// <summary>
    /// Only enabled Main components count. If none qualify, targetFollowMain keeps its old value.
    /// </summary>
    void findMain()
    {
        distanceToClosestUnit = Mathf.Infinity;
        Main closestUnit = null;
        Main[] allUnits = GameObject.FindObjectsOfType<Main>();

        foreach (Main currentUnit in allUnits)
        {
            if (currentUnit.enabled == true)
            {
                distanceToUnit = (currentUnit.transform.position - this.transform.position).sqrMagnitude;
                if (distanceToUnit < distanceToClosestUnit)
                {
                    distanceToClosestUnit = distanceToUnit;
                    closestUnit = currentUnit;
                    targetFollowMain = closestUnit.transform;
                }
            }
        }
    }
    void follow()
    {

        // A squared 2.5 is about 1.58 units and stops the walk, while 12.5, about 3.54 units,
        // restarts it. Between the two, the current state is kept.
        if (distanceToClosestUnit < 2.5f)
        {
            regulateFollowing = false;
        }

        if (regulateFollowing == true && stopFollow == false && movingElseWhere == false)
        {
            transform.position = Vector3.MoveTowards(this.transform.position, targetFollowMain.position, speed * Time.deltaTime);
            transform.LookAt(targetFollowMain.position);
        }

        if (distanceToClosestUnit > 12.5f && stopFollow == false && movingElseWhere == false)
        {
            accessUnitAI = selfObject.GetComponent<UnitAI>();
            // A companion that is not the current main has its UnitAI walk cancelled, so its own
            // move order does not run alongside the follow.
            if (selfObject != accessSwitchCharButton.CurrentMain)
            {
                accessUnitAI.isMoving = false;
            }

            regulateFollowing = true;

        }
    }
    IEnumerator SetRandTime()
    {
        yield return new WaitForSeconds(0.1f);
        randTime = Random.Range(1, 4);
     
        StartCoroutine("SetRandTime");

    }
}
