/*
 * Tracks what the mouse points at and which hero is selected. Each frame, unless selectionLocked
 * is set, it raycasts from the main camera through the cursor and stores the root of the hit
 * object in selectableSelectedObject. A hit tagged Selectable becomes selectedObject and one
 * tagged Enemy becomes selectedEnemy. setTargetMain forces the selection to SwitchCharButton's
 * CurrentMain for two seconds, and other scripts read selectedObject to know which hero to act on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseManager : MonoBehaviour {
    /// <summary>
    /// Other scripts call GetComponent&lt;UnitAI&gt; on this directly.
    /// </summary>
    public GameObject selectedObject;
    public GameObject selectableSelectedObject;
    public GameObject selectedEnemy;
    /// <summary>
    /// When true, Update skips all picking, so every selection field keeps its value.
    /// </summary>
    public bool selectionLocked;

    private SwitchCharButton accessSwitch;
    [SerializeField] private GameObject SwitchObject;
    public bool selectNew;

    void Update() {


        if (selectionLocked == false) { 
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // While selectNew is set, CurrentMain is forced in each frame before the raycast. The
            // raycast may replace the hover target, but selectedObject stays CurrentMain unless
            // the hit is tagged Selectable.
            if (selectNew == true) {
                selectNewMain();

            }

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit)) {
                // The hit's root is used, so clicking any child part targets the whole character.
                GameObject objectHit = hit.transform.root.gameObject;
                SelectObject(objectHit);
            }
               

            // Nothing is picked when the ray hits nothing. Only objects tagged Selectable become
            // selectedObject, so clicking the ground keeps the current hero.
            if (selectableSelectedObject != null && selectableSelectedObject.tag == "Selectable") {
                selectedObject = selectableSelectedObject;
            }

            // Any hover target not tagged Enemy is cleared right after the Selectable check, so
            // between frames selectableSelectedObject holds only enemies; a hero is picked again
            // each frame by the raycast.
            if (selectableSelectedObject != null && selectableSelectedObject.tag == "Enemy") {
                selectedEnemy = selectableSelectedObject;
            }

            else {
                ClearSelection();
            }

        }
        
        }

    /// <summary>
    /// Opens the two-second window. Calling it again starts a second coroutine, and whichever
    /// finishes first clears selectNew.
    /// </summary>
    public void setTargetMain() {

        selectNew = true;
        StartCoroutine("SelectNewMainFewSec");

        
        
    }

    void selectNewMain() {
        accessSwitch = SwitchObject.GetComponent<SwitchCharButton>();
        selectableSelectedObject = accessSwitch.CurrentMain;
        selectedObject = accessSwitch.CurrentMain;

        
    }

    /// <summary>
    /// Returns early if the same object is still targeted; otherwise clears the old target before
    /// storing the new one.
    /// </summary>
    void SelectObject(GameObject obj) {
        if (selectableSelectedObject != null) {
            if (obj == selectableSelectedObject) { 
                return;
            }

            ClearSelection();
        }

        selectableSelectedObject = obj;
        Renderer[] r = selectableSelectedObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer x in r) { 
            Material m = x.material;
        }
    }

    /// <summary>
    /// Does nothing when no target is held.
    /// </summary>
    public void ClearSelection() {
        if (selectableSelectedObject == null) { 
            return;
        }
        Renderer[] r = selectableSelectedObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer x in r) { 
            Material m = x.material;
        }
        selectableSelectedObject = null;
    }

    /// <summary>
    /// Ends the forced selection after 2 seconds of game time.
    /// </summary>
    IEnumerator SelectNewMainFewSec()
    {
        yield return new WaitForSeconds(2f);
        selectNew = false;
  
    }
}
