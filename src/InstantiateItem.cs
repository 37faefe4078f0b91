/*
 * Drops the item in the selected inventory slot into the world as a prefab near a reference
 * transform, and stops the selected hero from walking on. InstantiateSelected reads the hero from
 * the MouseManager and finds each ItemSwap flagged selectedSwap. calculateItem maps that slot's
 * Item asset to its prefab, which is spawned at a random offset; the inventory entry and the
 * swap's state are then emptied. Items and prefabs come in Inspector pairs, and only
 * calculateItem's chain of comparisons ties each pair together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstantiateItem : MonoBehaviour {
    private GameObject selectedUnit;
    public GameObject MouseManagerObjectInstantiateScript;
    private MouseManager accessMouseManager;
    private UnitAI accessUnitAI;

    /// <summary>
    /// Prefab chosen by calculateItem for ItemToTransform; both are cleared after each spawn so one
    /// slot's choice cannot carry into the next.
    /// </summary>
    private GameObject ItemInstantiate;
    public Item ItemToTransform;

    private Vector3 whereToSpawn;

    public Transform TransformPos;

    [Header("ITEMS")]

    [SerializeField]
    private Item Potion;

    [SerializeField]
    private Item SwordOfTruth;

    [SerializeField]
    private Item MainhandSword;

    [SerializeField]
    private Item OffhandSword;

    [SerializeField]
    private Item MainhandAxe;

    [SerializeField]
    private Item OffhandAxe;

    [SerializeField]
    private Item RomansAmulet;

    [SerializeField]
    private Item RichardsDeath;

    [SerializeField]
    private Item OldShieldOfAKnight;

    [SerializeField]
    private Item AxeOfDecay;

    [Header("ITEMOBJECTS")]

    [SerializeField]
    private GameObject PotionObj;

    [SerializeField]
    private GameObject SwordOfTruthObj;

    [SerializeField]
    private GameObject MainhandSwordObj;

    [SerializeField]
    private GameObject OffhandSwordObj;

    [SerializeField]
    private GameObject MainhandAxeObj;

    [SerializeField]
    private GameObject OffhandAxeObj;

    [SerializeField]
    private GameObject RomansAmuletObj;

    [SerializeField]
    private GameObject RichardsDeathObj;

    [SerializeField]
    private GameObject OldShieldOfAKnightObj;

    [SerializeField]
    private GameObject AxeOfDecayObj;


    /// <summary>
    /// Called from InstantiateItemButton. The MouseManager's selectedObject must be set and carry a
    /// UnitAI, as GetComponent is used on it straight away.
    /// </summary>
    public void InstantiateSelected() {
        accessMouseManager = MouseManagerObjectInstantiateScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        StartCoroutine("StopMove");

        // The offset is drawn once per call, so if several slots were flagged they would all land
        // on the same point.
        float spawnRangeX = Random.Range(0.5f, 1.5f);
        float spawnRangeZ = Random.Range(0.2f, 1.5f);

        ItemSwap[] allItemSwap = FindObjectsOfType<ItemSwap>();
        foreach (ItemSwap x in allItemSwap) {
            if (x.selectedSwap) {

                Debug.Log(x.elementNumber);
                ItemToTransform = x.accessInventory.items[x.elementNumber];

                calculateItem();

                // Y is fixed at 0 whatever the reference's height; e.g. reference at (4, 2, 7)
                // with offsets 1.0 and 0.5 gives (5, 0, 7.5).
                whereToSpawn = new Vector3(TransformPos.transform.position.x + spawnRangeX, 0, TransformPos.transform.position.z + spawnRangeZ);

                Instantiate(ItemInstantiate, whereToSpawn, Quaternion.identity);

                x.accessInventory.items[x.elementNumber] = null;

                ItemToTransform = null;
                ItemInstantiate = null;
                // Swap state and selection are cleared too, so a later swap cannot copy the dropped
                // item back into the inventory and the next drop finds the slot no longer selected.
                x.swapPlaceHolder = null;
                x.swapObject = null;
                x.selectedSwap = false;
            }
        }

    }

    /// <summary>
    /// Compares by reference against the Inspector assets. An item matching none leaves
    /// ItemInstantiate unchanged, which after an earlier drop is null.
    /// </summary>
    void calculateItem() {
        if (ItemToTransform == Potion) {
            ItemInstantiate = PotionObj;
        }

        else if (ItemToTransform == SwordOfTruth) {
            ItemInstantiate = SwordOfTruthObj;
        }

        else if (ItemToTransform == MainhandSword) {
            ItemInstantiate = MainhandSwordObj;
        }

        else if (ItemToTransform == OffhandSword) {
            ItemInstantiate = OffhandSwordObj;
        }

        else if (ItemToTransform == MainhandAxe) {
            ItemInstantiate = MainhandAxeObj;
        }

        else if (ItemToTransform == OffhandAxe) {
            ItemInstantiate = OffhandAxeObj;
        }

        else if (ItemToTransform == RomansAmulet) {
            ItemInstantiate = RomansAmuletObj;
        }

        else if (ItemToTransform == AxeOfDecay) {
            ItemInstantiate = AxeOfDecayObj;
        }

        else if (ItemToTransform == RichardsDeath) {
            ItemInstantiate = RichardsDeathObj;
        }

        else if (ItemToTransform == OldShieldOfAKnight) {
            ItemInstantiate = OldShieldOfAKnightObj;
        }

    }

    /// <summary>
    /// Resumes on a later frame after the 0.01 second wait, then clears the hero's isMoving and the
    /// MoveAnim animator flag. A move started in the same frame as the click is therefore
    /// overridden.
    /// </summary>
    IEnumerator StopMove() {

        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);
    }


}
