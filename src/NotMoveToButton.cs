/*
 * Stops the currently selected unit's movement and move animation when dontRunToButton is called,
 * a short delay after the call.
 */
using System.Collections;
using UnityEngine;

public class NotMoveToButton : MonoBehaviour
{
    private GameObject selectedUnit;
    public GameObject MouseManagerObject; 
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;
    // Update is called once per frame
    void Update()
    {
        accessMouseManager = MouseManagerObject.GetComponent<MouseManager>(); 
        selectedUnit = accessMouseManager.selectedObject;
    }

    public void dontRunToButton() {
        StartCoroutine("StopMove");
    }

    /// <summary>
    /// The wait pushes the stop past the current frame; selectedUnit is whatever Update last read
    /// from MouseManager.
    /// </summary>
    IEnumerator StopMove() {
        yield return new WaitForSeconds(0.01f);
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }
}
