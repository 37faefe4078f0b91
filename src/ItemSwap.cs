/*
 * Click handler for one inventory slot that lets items trade places between slots. Each instance
 * knows its index elementNumber and caches the item there in swapObject, while selectedSwap marks
 * a slot picked for a swap. swap() pairs this slot with another flagged slot that holds an item,
 * exchanges the two entries in the shared Inventory list and clears both flags; SwapCount clears
 * flags left without a partner. Update refreshes the inventory UI every frame, so list changes
 * made elsewhere show at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSwap : MonoBehaviour {
    GameObject selectedUnit;
    public GameObject MouseManagerObjectItemSwapScript;
    MouseManager accessMouseManager;
    UnitAI accessUnitAI;

    public bool selected;
    public int elementNumber;
    
    public Inventory accessInventory;

    [SerializeField]
    private GameObject InventoryObject;

    public bool selectedSwap;
    public Item swapPlaceHolder;
    public Item swapObject;
    public float SwapCount = 1;

    private bool stopAtStart = true;

    /// <summary>
    /// elementNumber must be a valid index into the inventory's items list.
    /// </summary>
    private void Start() {
        accessInventory = InventoryObject.GetComponent<Inventory>();
        swapObject = accessInventory.items[elementNumber];
    }

    private void Update() {
        accessInventory = InventoryObject.GetComponent<Inventory>();
        accessInventory.refreshUI();
    }

    public void swap() {
        accessMouseManager = MouseManagerObjectItemSwapScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        StartCoroutine("StopMove");

        accessInventory = InventoryObject.GetComponent<Inventory>();

        // Re-read so the cached item matches the list even if it changed since Start.
        swapObject = accessInventory.items[elementNumber];
         
        // The loop visits every ItemSwap, this one included, and adds one to each visited slot's
        // SwapCount.
        ItemSwap[] allInventoryItems = FindObjectsOfType<ItemSwap>();
        foreach (ItemSwap x in allInventoryItems)
        {
            // Set on each pass, so this slot counts as flagged for every check below.
            selectedSwap = true;



            if (selectedSwap)
            {
                x.SwapCount += 1;
            }

            // Swaps with any other slot already flagged that holds an item; an empty target slot
            // is never swapped into.
            if (x != this && x.selectedSwap && selectedSwap && x.swapObject != null) { 
                
                // Three-step exchange through swapPlaceHolder; both new values are then written
                // back to the list by index.
                swapPlaceHolder = x.swapObject;
                x.swapObject = swapObject;
                swapObject = swapPlaceHolder;

                accessInventory = InventoryObject.GetComponent<Inventory>();
                accessInventory.items[elementNumber] = swapObject;

                accessInventory.items[x.elementNumber] = x.swapObject;
                accessInventory.refreshUI();
                selectedSwap = false;
                x.selectedSwap = false;
            }

            // Each swap call adds one to every slot, so counts go 1, 2, 3: on the second press a
            // flag still without a partner is dropped and the count returns to 1.
            if (x.SwapCount >= 3) { 
                selectedSwap = false;
                x.selectedSwap = false;
                x.SwapCount = 1;
            }
        }

     

    }

    /// <summary>
    /// Flags this slot for a swap without counting or exchanging anything.
    /// </summary>
    public void setFuckingTrue() {
        selectedSwap = true;
    }

    /// <summary>
    /// After 0.01 seconds, clears the selected hero's isMoving and move animation.
    /// </summary>
    IEnumerator StopMove() {

        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }
}
