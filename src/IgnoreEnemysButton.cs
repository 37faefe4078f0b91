/*
 * Button handler that toggles enemy ignoring on up to four assigned units, flips an on/off marker,
 * and stops the selected unit shortly afterwards. The activated flag starts false and flips on
 * every click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IgnoreEnemysButton : MonoBehaviour
{
    public GameObject WomanIgnoreEnemys;
    public GameObject DarkIgnoreEnemys;
    public GameObject BrightIgnoreEnemys;
    public GameObject BrownIgnoreEnemys;

    UnitAI accessUnitAIWoman;
    UnitAI accessUnitAIDark;
    UnitAI accessUnitAIBright;
    UnitAI accessUnitAIBrown;

    GameObject selectedUnit;
    public GameObject MouseManagerObjectIgnoEnemyScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;

    bool activated;
    public GameObject xImage;
    void Start()
    {
        changeColour();
    }
    public void EnemyIgnoring()
    {
        // Slots left unassigned are skipped, so fewer than four units may be wired.
        if (WomanIgnoreEnemys != null)
        {
            accessUnitAIWoman = WomanIgnoreEnemys.GetComponent<UnitAI>();
            accessUnitAIWoman.ignoringEnemys();
        }
        if(DarkIgnoreEnemys != null)
        {
            accessUnitAIDark = DarkIgnoreEnemys.GetComponent<UnitAI>();
            accessUnitAIDark.ignoringEnemys();
        }
        if (BrightIgnoreEnemys != null)
        {
            accessUnitAIBright = BrightIgnoreEnemys.GetComponent<UnitAI>();
            accessUnitAIBright.ignoringEnemys();
        }
        if (BrownIgnoreEnemys != null)
        {
            accessUnitAIBrown = BrownIgnoreEnemys.GetComponent<UnitAI>();
            accessUnitAIBrown.ignoringEnemys();
        }


        if (!activated)
        {
            activated = true;
        }
        else if (activated)
        {
            activated = false;
        }

        changeColour();

        // MouseManager.selectedObject must hold a unit here, because its UnitAI is used by
        // StopMove.
        accessMouseManager = MouseManagerObjectIgnoEnemyScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        StartCoroutine("StopMove");
    }

    /// <summary>
    /// Waits 0.01 s, so isMoving and the move animation are cleared on a later frame than the
    /// click.
    /// </summary>
    IEnumerator StopMove()
    {
        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }

    /// <summary>
    /// Shows xImage while activated and hides it otherwise. Start calls this so the image matches
    /// the initial false state.
    /// </summary>
    void changeColour()
    {
        if (activated == true)
        {
            xImage.SetActive(true);
        }
        else if (activated == false)
        {
            xImage.SetActive(false);
        }


    }
}
