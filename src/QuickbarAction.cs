/*
 * One of three quickbar buttons for the selected hero's consumables and axe. Each frame Update
 * finds which of the four heroes is selected and points its health, swirl, UnitAI, inventory and
 * fiery weapon fields at that hero's objects. It then copies inventory slots 6–8 into 9–11 and
 * shows this button's icon. Action, called by the button, uses the shown item: potions heal or add
 * damage and empty their slot, while the axe toggles a damage bonus with a life drain each second.
 * isQuickbar1, 2 or 3 pick which slot this button uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class QuickbarAction : MonoBehaviour {

    /// <summary>
    /// Each hero group holds the hero object compared with the selection, then its health object,
    /// swirl effect, inventory object and fiery weapon.
    /// </summary>
    [Header("DarkSlots")]
    [SerializeField]
    private GameObject Dark;
    [SerializeField]
    private GameObject DarkHealth;
    [SerializeField]
    private GameObject DarkSwirl;
    [SerializeField]
    private GameObject DarkInventary;
    [SerializeField]
    private GameObject DarkFieryWeapon;

    [Header("BrightSlots")]
    [SerializeField]
    private GameObject Bright;
    [SerializeField]
    private GameObject BrightHealth;
    [SerializeField]
    private GameObject BrightSwirl;
    [SerializeField]
    private GameObject BrightInventary;
    [SerializeField]
    private GameObject BrightFieryWeapon;

    [Header("BrownSlots")]
    [SerializeField]
    private GameObject Brown;
    [SerializeField]
    private GameObject BrownHealth;
    [SerializeField]
    private GameObject BrownSwirl;
    [SerializeField]
    private GameObject BrownInventary;
    [SerializeField]
    private GameObject BrownFieryWeapon;

    [Header("WomanSlots")]
    [SerializeField]
    private GameObject Woman;
    [SerializeField]
    private GameObject WomanHealth;
    [SerializeField]
    private GameObject WomanSwirl;
    [SerializeField]
    private GameObject WomanInventary;
    [SerializeField]
    private GameObject WomanFieryWeapon;

    [Header("StopRunning")]
    private GameObject selectedUnit;
    public GameObject MouseManagerObjectQuickbarActionScript;
    private MouseManager accessMouseManager;
    private UnitAI accessUnitAI;
    private FollowMain accessFollowMain;

    [Header("InventaryReverence")]
    private Inventory accessInventory;

    [Header("Display Item")]
    [SerializeField]
    private Item displayedItem;

    /// <summary>
    /// seperateQuickbarIcon checks these in the order 1, 2, 3 and uses the first that is set;
    /// useConsumables empties the slot of every flag that is set.
    /// </summary>
    public bool isQuickbar1;
    public bool isQuickbar2;
    public bool isQuickbar3;

    public Sprite DefaultImage;

    /// <summary>
    /// Item shown on this button, set each frame by seperateQuickbarIcon; null when its slot is
    /// empty.
    /// </summary>
    public Item QuickbarItem;

    [Header("Items")]

    [Header("Healpot")]
    [SerializeField]
    private Item Healpotion;

    [SerializeField]
    private Item StrenghtPotion;

    private Health accessHealth;
    [SerializeField]
    private GameObject HealthObject;
    [SerializeField]
    private GameObject Swirl;


    [Header("AxeOfDecay")]
    [SerializeField]
    private Item AxeOfDecay;
    /// <summary>
    /// The axe state belongs to this button instance. AxeOfDecayUnit, AxeOfDecayUnitHealth and
    /// AxeOfDecayUnitFiery remember the hero the bonus went to, so switching off and the drain act
    /// on that hero.
    /// </summary>
    private bool AxeOfDecayActive;
    private GameObject FieryAxeOfDecay;
    private UnitAI AxeOfDecayUnit;
    private GameObject AxeOfDecayUnitHealth;
    private GameObject AxeOfDecayUnitFiery;



    void Start() {

    }


    /// <summary>
    /// Runs every frame and overwrites the per-hero fields; if the selection matches none of the
    /// four heroes, they keep the last hero's values.
    /// </summary>
    void Update() {

        accessMouseManager = MouseManagerObjectQuickbarActionScript.GetComponent<MouseManager>();
        if (accessMouseManager.selectedObject == Dark) {

            HealthObject = DarkHealth;
            Swirl = DarkSwirl;

            accessUnitAI = Dark.GetComponent<UnitAI>();

            accessInventory = DarkInventary.GetComponent<Inventory>();


            setItemToQuickbar();
          
            seperateQuickbarIcon();


            FieryAxeOfDecay = DarkFieryWeapon;
        }

        if (accessMouseManager.selectedObject == Bright) 
        { 
            HealthObject = BrightHealth;
            Swirl = BrightSwirl;

            accessUnitAI = Bright.GetComponent<UnitAI>();

            accessInventory = BrightInventary.GetComponent<Inventory>();


            setItemToQuickbar();
           
            seperateQuickbarIcon();



            FieryAxeOfDecay = BrightFieryWeapon;
        }

        if (accessMouseManager.selectedObject == Brown) { 
            HealthObject = BrownHealth;
            Swirl = BrownSwirl;
            accessUnitAI = Brown.GetComponent<UnitAI>();

            accessInventory = BrownInventary.GetComponent<Inventory>();


            setItemToQuickbar();
            
            seperateQuickbarIcon();



            FieryAxeOfDecay = BrownFieryWeapon;
        }

        if (accessMouseManager.selectedObject == Woman) { 
            HealthObject = WomanHealth;
            Swirl = WomanSwirl;
            accessUnitAI = Woman.GetComponent<UnitAI>();

            accessInventory = WomanInventary.GetComponent<Inventory>();


            setItemToQuickbar();
            
            seperateQuickbarIcon();



            FieryAxeOfDecay = WomanFieryWeapon;
        }

     
    }

    /// <summary>
    /// Acts on QuickbarItem as set by the last Update, and does nothing when it matches none of the
    /// handled items.
    /// </summary>
    void useConsumables() {
        // For either potion, the cached items of swap slots 6, 7 and 8 are cleared on every
        // ItemSwap found, whichever button was used, so a later swap has no stale potion to write
        // back.
        ItemSwap[] allInventoryItems = FindObjectsOfType<ItemSwap>();
        foreach (ItemSwap x in allInventoryItems)
        {
            if (QuickbarItem == Healpotion || QuickbarItem == StrenghtPotion)
            {
                if (x.elementNumber == 6)
                {
                    x.swapObject = null;
                    x.swapPlaceHolder = null;
                    
                }
                else if (x.elementNumber == 7)
                {
                    x.swapObject = null;
                    x.swapPlaceHolder = null;
                   
                }
                if (x.elementNumber == 8)
                {
                    x.swapObject = null;
                    x.swapPlaceHolder = null;
                    
                }
            }
        }
        if (QuickbarItem == Healpotion) { 
            accessHealth = HealthObject.GetComponent<Health>();
            // Heals only a hero below max; e.g. health 900 of 1000 becomes 1250, as the 350 is not
            // capped here. At full health the potion is kept.
            if(accessHealth.maxHealth > accessHealth.health) { 
                Swirl.SetActive(true);
                // The swirl is passed in so StopSwirl hides this hero's effect even if Swirl
                // points at another hero three seconds later.
                StartCoroutine("StopSwirl", Swirl);
                accessHealth.health += 350;

                // Each set flag empties its source slot, 6, 7 or 8; the mirrored slot 9, 10 or 11
                // catches up on the next Update.
                if (isQuickbar1) { 
                    accessInventory.items[6] = null;
                }
                if (isQuickbar2) {
                    accessInventory.items[7] = null;
                }
                if (isQuickbar3) {
                    accessInventory.items[8] = null;
                }
            }

        }

        else if (QuickbarItem == AxeOfDecay) {
            // Each use toggles: on adds 57 to both damage bounds, off takes 57 away, keeping min
            // and max in step. The hero it is turned on for keeps the bonus, fire and drain until it
            // is turned off, whichever hero is selected by then.
            if (AxeOfDecayActive == false)
            {
                AxeOfDecayActive = true;
                AxeOfDecayUnit = accessUnitAI;
                AxeOfDecayUnitHealth = HealthObject;
                AxeOfDecayUnitFiery = FieryAxeOfDecay;

                FieryAxeOfDecay.SetActive(true);

                accessUnitAI.MinAttackDamage += 57;
                accessUnitAI.MaxAttackDamage += 57;
            }
            else if (AxeOfDecay) { 
                AxeOfDecayActive = false;
                AxeOfDecayUnitFiery.SetActive(false);

                AxeOfDecayUnit.MinAttackDamage -= 57;
                AxeOfDecayUnit.MaxAttackDamage -= 57;
            }

          
            // Ends the running drain, so toggling within a second leaves one; then starts it on both
            // toggles, and the coroutine exits when the axe is off.
            StopCoroutine("AxeOfDecayDrainLife");
            StartCoroutine("AxeOfDecayDrainLife");
        }

        else if(QuickbarItem == StrenghtPotion) {
            // Adds 5 to both damage bounds of the hero from the last Update, with nothing here
            // taking it back, and empties its slot as the heal does.
            accessUnitAI.MinAttackDamage += 5;
            accessUnitAI.MaxAttackDamage += 5;


            if (isQuickbar1)
            {
                accessInventory.items[6] = null;
            }
            if (isQuickbar2)
            {
                accessInventory.items[7] = null;
            }
            if (isQuickbar3)
            {
                accessInventory.items[8] = null;
            }
        }

    }

    /// <summary>
    /// Mirrors slots 6, 7 and 8 into 9, 10 and 11, which the quickbar reads, so the items list
    /// needs at least 12 entries.
    /// </summary>
    void setItemToQuickbar() {

        accessInventory.items[9] = accessInventory.items[6];
        accessInventory.items[10] = accessInventory.items[7];
        accessInventory.items[11] = accessInventory.items[8];

        accessInventory.refreshUI();

    }

    /// <summary>
    /// Shows the item of this button's mirrored slot, or DefaultImage with a null QuickbarItem when
    /// the slot is empty.
    /// </summary>
    void seperateQuickbarIcon() {
        if (isQuickbar1)
        {
            if (accessInventory.items[9] != null)
            {
                gameObject.GetComponent<Image>().sprite = accessInventory.items[9].Icon;
                QuickbarItem = accessInventory.items[9];
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = DefaultImage;
                QuickbarItem = null;
            }
        }

        else if (isQuickbar2)
        {
            if (accessInventory.items[10] != null)
            {
                gameObject.GetComponent<Image>().sprite = accessInventory.items[10].Icon;
                QuickbarItem = accessInventory.items[10];
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = DefaultImage;
                QuickbarItem = null;
            }
        }

        else if (isQuickbar3)
        {
            if (accessInventory.items[11] != null)
            {
                gameObject.GetComponent<Image>().sprite = accessInventory.items[11].Icon;
                QuickbarItem = accessInventory.items[11];

            }
            else
            {
                gameObject.GetComponent<Image>().sprite = DefaultImage;
                QuickbarItem = null;
            }
        }

        accessInventory.refreshUI();
    }
     
    /// <summary>
    /// useConsumables runs first, using the UnitAI from the last Update; only afterwards is
    /// accessUnitAI read again from the selection for StopMove.
    /// </summary>
    public void Action() {
        useConsumables();
        accessMouseManager = MouseManagerObjectQuickbarActionScript.GetComponent<MouseManager>();
        selectedUnit = accessMouseManager.selectedObject;
        accessUnitAI = selectedUnit.GetComponent<UnitAI>();

        StartCoroutine("StopMove");


    }

    /// <summary>
    /// After the usual 0.01 second stop of the selected hero, also clears isMoving on every UnitAI
    /// in the scene.
    /// </summary>
    IEnumerator StopMove() {

        yield return new WaitForSeconds(0.01f);
        accessUnitAI.isMoving = false;
        accessUnitAI.anim.SetBool("MoveAnim", false);

        UnitAI[] allUnits = FindObjectsOfType<UnitAI>();
        foreach (UnitAI x in allUnits) { 
            x.isMoving = false;
        }

    }

    /// <summary>
    /// Hides the given swirl after 3 seconds.
    /// </summary>
    IEnumerator StopSwirl(GameObject swirl) {

        yield return new WaitForSeconds(3f);
        swirl.SetActive(false);
    }

    /// <summary>
    /// Takes 12 health each second from the hero holding the axe: it waits 1 second, and while the
    /// axe is on it drains and restarts itself by name, which lets the name-based StopCoroutine end
    /// the chain. E.g. ten seconds with the axe on cost 120 health.
    /// </summary>
    IEnumerator AxeOfDecayDrainLife() {

        yield return new WaitForSeconds(1f);
        if (AxeOfDecayActive == true){ 
            accessHealth = AxeOfDecayUnitHealth.GetComponent<Health>();
            accessHealth.health -= 12f;
            StartCoroutine("AxeOfDecayDrainLife");
        }
    }
}
