/*
 * Opens and closes button panels, one instance per panel, set up by isMainMenue and isInventory. A
 * plain panel toggles its five buttons. The main menu also closes the panel on Button5's
 * OpenCloseControlls, and an inventory panel toggles the selection lock and, when opening, shows
 * only the buttons tied to the selected hero. Every toggle clears pending item-swap flags and
 * stops the selected hero, while MenueOpen holds each panel's state and alone decides whether the
 * next call opens or closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenCloseControlls : MonoBehaviour {

    /// <summary>
    /// The OpenCloseControlls found on Button5, whose buttons the main menu closes.
    /// </summary>
    OpenCloseControlls accessOpenClose;

    [SerializeField]
    private GameObject Button1;
    [SerializeField]
    private GameObject Button2;
    [SerializeField]
    private GameObject Button3;
    [SerializeField]
    private GameObject Button4;
    [SerializeField]
    private GameObject Button5;

    /// <summary>
    /// These flags choose the branches in openClose; with both false the panel is a plain toggle.
    /// </summary>
    public bool isMainMenue;
    public bool isInventory;

    [SerializeField]
    private GameObject Dark;
    [SerializeField]
    private GameObject Woman;
    [SerializeField]
    private GameObject Bright;
    [SerializeField]
    private GameObject Brown;

    GameObject selectedUnit;
    public GameObject MouseManagerObjectOpenCloseScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;

    private LockSelecktion accessLockSelection;
    [SerializeField]
    private GameObject LockObject;

    /// <summary>
    /// Starts true; inventory panels set it false in Start as they hide their buttons.
    /// </summary>
    public bool MenueOpen = true;

    void Start() {

 
        if (isInventory)
        {
            MenueOpen = false;
            Button1.SetActive(false);
            Button2.SetActive(false);
            Button3.SetActive(false);
            Button4.SetActive(false);
            Button5.SetActive(false);
        }


    }

    /// <summary>
    /// Bound to a UI button. The selected hero must have a UnitAI, since it is looked up at the end
    /// of every call.
    /// </summary>
    public void openClose() {

        

        // Closes Buttons 1 to 4 of the panel on Button5 only while this menu is open, leaving that
        // panel's own Button5 alone; this menu's toggle below then closes it as well.
        if (isMainMenue) { 
            accessOpenClose = Button5.GetComponent<OpenCloseControlls>();
           if (MenueOpen == true){
                accessOpenClose.Button1.SetActive(false);
                accessOpenClose.Button2.SetActive(false);
                accessOpenClose.Button3.SetActive(false);
                accessOpenClose.Button4.SetActive(false);

                accessOpenClose.MenueOpen = false;
            }
        }

        // Inverts the panel, setting all five buttons to the new MenueOpen.
        if (!isInventory) { 
            if (MenueOpen == true)
            {
                Button1.SetActive(false);
                Button2.SetActive(false);
                Button3.SetActive(false);
                Button4.SetActive(false);
                Button5.SetActive(false);

                MenueOpen = false;
            }
            else if (MenueOpen == false)
            {
                Button1.SetActive(true);
                Button2.SetActive(true);
                Button3.SetActive(true);
                Button4.SetActive(true);
                Button5.SetActive(true);

                MenueOpen = true;
            }
        }

        // Each inventory toggle also flips the selection lock, so when the two start in step,
        // opening locks the hero and closing unlocks it.
        if (isInventory) {
 
            accessLockSelection = LockObject.GetComponent<LockSelecktion>();
            accessLockSelection.lockTarget();


            if (MenueOpen == true)
            {
                Button1.SetActive(false);
                Button2.SetActive(false);
                Button3.SetActive(false);
                Button4.SetActive(false);
                Button5.SetActive(false);

                MenueOpen = false;
            }
            else if (MenueOpen == false)
            {

                // Opening shows only the selected hero's buttons: Dark gives Button1, Bright
                // Button2, Brown Button3, and Woman Buttons 4 and 5. With no match nothing shows,
                // yet the panel still counts as open.
                accessMouseManager = MouseManagerObjectOpenCloseScript.GetComponent<MouseManager>();
                
                if (accessMouseManager.selectedObject == Dark)
                { 
                    
                    Button1.SetActive(true);
                }
                if (accessMouseManager.selectedObject == Bright)
                {
                 
                    Button2.SetActive(true);
                }
                if (accessMouseManager.selectedObject == Brown)
                {
                 

                    Button3.SetActive(true);
                }
                if (accessMouseManager.selectedObject == Woman)
                {
                  

                    Button4.SetActive(true);
                }
                if (accessMouseManager.selectedObject == Woman)
                {
                 

                    Button5.SetActive(true);
                }

                
                MenueOpen = true;  
            }
        }

        // Closing or opening any menu cancels pending swap selections. SwapCount is reset to 1, as
        // the swap logic resets it, so the clear at 3 comes on the second press.
        ItemSwap[] allItemSwap = FindObjectsOfType<ItemSwap>();
        foreach (ItemSwap x in allItemSwap)
        {
            x.SwapCount = 1;
            x.selectedSwap = false;
        }

        accessMouseManager = MouseManagerObjectOpenCloseScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        StartCoroutine("StopMove");
    }

    /// <summary>
    /// After 0.01 seconds, clears the selected hero's isMoving and move animation.
    /// </summary>
    IEnumerator StopMove()
    {

        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }
}
