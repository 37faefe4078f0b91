/*
 * Cycles which of four hero objects is the current main character. switchMainVoid, run once at
 * Start and public for other callers, advances mainSelectorInt, halts the selected unit, retargets
 * every MouseManager and lets the heroes follow again. Each frame, Update lets chooseCurrentMain
 * settle the index on an active hero, then enables only the Main components whose mainRdyToEnable
 * is CurrentMain. newMainSelected is raised by switchMainVoid and lowered by the StopMove
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SwitchCharButton : MonoBehaviour
{

//Selection coding

    GameObject selectedUnit;
    public GameObject MouseManagerObjectSwitchCharButtonScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;
    FollowMain accessFollowMain;
    public GameObject CurrentMain;
    [SerializeField] GameObject Woman;
    [SerializeField] GameObject Dark;
    [SerializeField] GameObject Bright;
    [SerializeField] GameObject Brown;
    public int mainSelectorInt;
    private bool newMainSelected;
    OpenCloseControlls accessOpenCloseInv;
    [SerializeField] GameObject OpenCloseObject;
    LockSelecktion accessLockSelection;
    [SerializeField] GameObject LockObject;
    /// <summary>
    /// Stays false during the first switchMainVoid call, so the menu is not toggled when the scene
    /// starts.
    /// </summary>
    bool pausAtStart;
    void Start()
    {
        switchMainVoid();
    }
    void Update()
    {
        chooseCurrentMain();
    
        // Every Main whose mainRdyToEnable is not CurrentMain is disabled, so a switch takes
        // effect in the frame CurrentMain changes.
        Main[] allUnits = FindObjectsOfType<Main>();
        foreach(Main x in allUnits)
        {
          if(x.mainRdyToEnable == CurrentMain)
            {
                x.enabled = true;
            }
            else
            {
                x.enabled = false;
            }  
        }    
    }

    /// <summary>
    /// Slots are 1 Dark, 2 Woman, 3 Bright and 4 Brown; 5 or more wraps to 1, and anything below 1
    /// steps up. A missing or inactive hero moves the index one slot per frame and leaves
    /// CurrentMain unchanged, so with Woman inactive, index 2 becomes 3 and Bright is checked on
    /// the next frame.
    /// </summary>
    void chooseCurrentMain()
    {
        if(mainSelectorInt == 2){
            if(Woman != null && Woman.activeSelf == true)
            {
                CurrentMain = Woman;
            }else{
                mainSelectorInt++;
            }
            
        }else if(mainSelectorInt == 1){
            if(Dark != null && Dark.activeSelf == true)
            {
         		CurrentMain = Dark;
         	}else{
                mainSelectorInt++;
            }
        }
        else if(mainSelectorInt == 3){
             if(Bright != null && Bright.activeSelf == true)
            {
         	    CurrentMain = Bright;
            }else{
                mainSelectorInt++;
            }
        }else if(mainSelectorInt == 4){
            if(Brown != null && Brown.activeSelf == true)
            {
         		CurrentMain = Brown;
            }else{
                mainSelectorInt++;
            }
        }else if (mainSelectorInt >= 5)
        {
            mainSelectorInt = 1;
        }
        else{
            mainSelectorInt++;
        }
    }


        public void switchMainVoid()
    {
            accessOpenCloseInv = OpenCloseObject.GetComponent<OpenCloseControlls>();

            	// Calls openClose while MenueOpen is true, but not on the very first call from
            	// Start.
            	if(accessOpenCloseInv.MenueOpen == true && pausAtStart == true)
            	{
                	accessOpenCloseInv.openClose();

            	}
                pausAtStart = true;

        // With the default of 0, this first step lands on slot 1; chooseCurrentMain then resolves
        // the new index in Update.
        mainSelectorInt ++;
        newMainSelected = true;
        accessMouseManager = MouseManagerObjectSwitchCharButtonScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();
        
        // StopMove only runs after a 0.01 second wait, whereas voidToFollowNewMain below runs now
        // and still sees newMainSelected as true.
        StartCoroutine("StopMove");
        MouseManager[] allMouseManager = FindObjectsOfType<MouseManager>();
        foreach(MouseManager mouseManager in allMouseManager)
        {
            mouseManager.setTargetMain();
        }
        voidToFollowNewMain();
    }


//Switch behaviour

    void voidToFollowNewMain()
    {
        // Clearing movingElseWhere on the heroes still there lets the followers resume following
        // the new leader; a missing hero is skipped, as chooseCurrentMain skips it.
        if(newMainSelected == true)
        {
            if(Brown != null)
            {
                accessFollowMain = Brown.GetComponent<FollowMain>();
                accessFollowMain.movingElseWhere = false;
            }

            if(Dark != null)
            {
                accessFollowMain = Dark.GetComponent<FollowMain>();
                accessFollowMain.movingElseWhere = false;
            }

            if(Woman != null)
            {
                accessFollowMain = Woman.GetComponent<FollowMain>();
                accessFollowMain.movingElseWhere = false;
            }

            if(Bright != null)
            {
                accessFollowMain = Bright.GetComponent<FollowMain>();
                accessFollowMain.movingElseWhere = false;
            }

            UnitAI[] allUnits = FindObjectsOfType<UnitAI>();
            foreach(UnitAI x in allUnits)
            {
                x.isMoving = false;
            }
        }
    }

    IEnumerator StopMove()
    {
        yield return new WaitForSeconds(0.01f);

        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);

        // Lowering the flag here means voidToFollowNewMain only acts during the call that raised
        // it.
        newMainSelected = false;

        UnitAI[] allUnits = FindObjectsOfType<UnitAI>();
        foreach(UnitAI x in allUnits)
        {
            x.isMoving = false;
        }
    }
}
