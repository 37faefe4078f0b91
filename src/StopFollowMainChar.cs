/*
 * Click handler that flips every FollowMain component on or off, shows the X image while following
 * is off, and stops the selected unit's movement and move animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StopFollowMainChar : MonoBehaviour
{
    //Feedback
    GameObject selectedUnit;
    public GameObject MouseManagerObjectStopFollowScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;

    //Button stuff
    public GameObject xImageStopFollowScript;
    void Start()
    {
        xImageStopFollowScript.SetActive(false);
    }

    public void disableFollowMain()

    {
        // Each component is flipped on its own, so mixed states stay mixed, and the X image ends
        // up matching whichever one came last.
        FollowMain[] allFollowMain = FindObjectsOfType<FollowMain>();
        foreach(FollowMain followMain in allFollowMain)
        {
            if (followMain.enabled == false)
            {
                followMain.enabled = true;
                xImageStopFollowScript.SetActive(false);
            }
            else if(followMain.enabled == true)
            {
                followMain.enabled = false;
                xImageStopFollowScript.SetActive(true);

            }
        }
        UnitAI[] allUnits = FindObjectsOfType<UnitAI>();
                foreach (UnitAI x in allUnits)
                {
                    // MoveAnim is cleared on every unit, whichever way the toggle went.
                    x.anim.SetBool("MoveAnim", false);
                }

        accessMouseManager = MouseManagerObjectStopFollowScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();
        
        // StopMove clears isMoving and MoveAnim on the selected unit after a 0.01 second wait, so
        // on a later frame than the click.
        StartCoroutine("StopMove");
    }
    IEnumerator StopMove()
    {
        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }

}
