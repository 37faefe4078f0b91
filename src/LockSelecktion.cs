/*
 * Toggles whether the mouse may change the selected hero, and shows an open or closed lock icon to
 * match. Each click flips selectionLocked on every MouseManager in the scene, then stops the
 * selected hero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LockSelecktion : MonoBehaviour
{
    GameObject selectedUnit;
    public GameObject MouseManagerObjectLockSelektionScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;

    [SerializeField]
    private GameObject LockOpen;
    [SerializeField]
    private GameObject LockClosed;



    /// <summary>
    /// Starts by showing the open lock; selectionLocked itself is left as it is.
    /// </summary>
    void Start()
    {
        LockOpen.SetActive(true);
        LockClosed.SetActive(false);

    }

    public void lockTarget() {

        // Each manager is flipped from its own state, and the icons follow the last manager
        // visited, so with a single manager they match it.
        MouseManager[] allMouseManagers = FindObjectsOfType<MouseManager>();
        foreach (MouseManager x in allMouseManagers) { 
            if(x.selectionLocked == false)
            {
                x.selectionLocked = true;
                LockOpen.SetActive(false);
                LockClosed.SetActive(true);
            }

            else if (x.selectionLocked == true) { 
                x.selectionLocked = false;
                LockOpen.SetActive(true);
                LockClosed.SetActive(false);
            }
        }



        accessMouseManager = MouseManagerObjectLockSelektionScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        // Stops the hero held by the manager after the toggle, 0.01 seconds later.
        StartCoroutine("StopMove");

    }

    IEnumerator StopMove()
    {

        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }

    
}
