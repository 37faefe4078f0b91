/*
 * Handles what a character's trigger collider touches, branching on the other object's tag. Item
 * and weapon pickups go into the first free inventory slot, and scene tags raise flags that the
 * dialogue script polls. Map triggers activate enemy spawns or the drop-weapon tutorial, and the
 * sea turns on an ambient sound for one character. A GameObject has exactly one tag, so at most
 * one branch runs per contact. Hint messages share one HintBox, which timed coroutines hide again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharCollider : MonoBehaviour
{
    [SerializeField] GameObject collectedItem;
    public GameObject SeaSound;
    public Item ItemObject;
    public GameObject InventoryObject;
    /// <summary>
    /// Assigned only inside takeItem, so every branch calls takeItem before it reads invFull.
    /// </summary>
    Inventory accessInventory;
    ItemHolder accessItem;

    UnitAI accessUnitAI;

    public GameObject HintBox;
    public Text HintText;
    /// <summary>
    /// Makes the drop tutorial show once per component; nothing here resets it.
    /// </summary>
    bool DropWeaponShown;

    /// <summary>
    /// Raised here and never cleared; DialogueFirstUndead polls them and keeps its own played flags
    /// so each scene plays once.
    /// </summary>
    public bool Scene1;
    public bool Scene2;   
    public bool DarkChar;
    
    //enemy spawn
    [SerializeField] GameObject EnemySpawn1; 
    [SerializeField] GameObject EnemySpawn2; 
    [SerializeField] GameObject EnemySpawn3; 
    [SerializeField] GameObject EnemySpawn4; 
    [SerializeField] GameObject EnemySpawn5; 
    [SerializeField] GameObject EnemySpawn6; 
    [SerializeField] GameObject EnemySpawn7; 
    [SerializeField] GameObject EnemySpawn8; 
    [SerializeField] GameObject EnemySpawn9; 
    [SerializeField] GameObject EnemySpawn10; 
    [SerializeField] GameObject EnemySpawn11; 
    [SerializeField] GameObject EnemySpawn12; 
    [SerializeField] GameObject EnemySpawn13; 
    [SerializeField] GameObject EnemySpawn14; 
    [SerializeField] GameObject EnemySpawn15; 
    //drop tutorial
    public GameObject DropTutorial1;
    public GameObject DropTutorial2;
    public GameObject DropTutorial3;
    public GameObject DropTutorial4;
    public GameObject DropTutorial5;
    public GameObject DropTutorial6;
    public GameObject DropTutorial7;
    public GameObject DropTutorial8;
    public GameObject DropTutorial9;
    public GameObject DropTutorial10;
    void OnTriggerEnter(Collider other) {
        //collect inventory items
        if(other.gameObject.tag == "SelectableItem") {
            
            collectedItem = other.gameObject;
            accessItem = collectedItem.GetComponent<ItemHolder>(); 
            ItemObject = accessItem.Item;
            takeItem();
            // The pickup is destroyed only if invFull reads false after the insert; otherwise it
            // stays in the world.
            if(accessInventory.invFull == false) { 
                Destroy(other.gameObject);
            }
        }
        
        //scene texts triggers
        if(other.gameObject.tag == "Scene1") {
            Scene1 = true;
        }

        if(other.gameObject.tag == "Scene2") {            
            Scene2 = true;
        }

        //collect weapon main
        if(other.gameObject.tag == "WeaponMain") {
            // Looked up on this object or a parent, so the collider must sit on or under the unit
            // carrying UnitAI.
            accessUnitAI = gameObject.GetComponentInParent<UnitAI>();
            
            // An occupied main hand blocks the pickup entirely and shows a six-second hint
            // instead.
            if(accessUnitAI.MainhandFull == false) { 
                collectedItem = other.gameObject;
                accessItem = collectedItem.GetComponent<ItemHolder>(); 
                ItemObject = accessItem.Item;
                takeItem();
                if(accessInventory.invFull == false) { 
                    Destroy(other.gameObject);
                }
            } 
            else {
                HintBox.SetActive(true);
                HintText.text = "Main hand already is eqiped";
                StartCoroutine("DeactivateHintbox");
            }      
        }

        //collect weapon off
        if(other.gameObject.tag == "WeaponOff") {
            accessUnitAI = gameObject.GetComponentInParent<UnitAI>();
            
            // Same flow as the main hand, checked against OffhandFull.
            if(accessUnitAI.OffhandFull == false) { 
                collectedItem = other.gameObject;
                accessItem = collectedItem.GetComponent<ItemHolder>(); 
                ItemObject = accessItem.Item;
                takeItem();
                if(accessInventory.invFull == false) { 
                    Destroy(other.gameObject);
                }
            } 
            else {
                HintBox.SetActive(true);
                HintText.text = "Off hand already is equiped";
                StartCoroutine("DeactivateHintbox");
            }      
        }

        //spawn enemies
        if(other.gameObject.tag == "TriggerMap1") {
            // All fifteen spawn objects are activated every time a TriggerMap1 collider is
            // entered; activating an already active object has no further effect.
            EnemySpawn1.SetActive(true);
            EnemySpawn2.SetActive(true);
            EnemySpawn3.SetActive(true);
            EnemySpawn4.SetActive(true);
            EnemySpawn5.SetActive(true);
            EnemySpawn6.SetActive(true);
            EnemySpawn7.SetActive(true);
            EnemySpawn8.SetActive(true);
            EnemySpawn9.SetActive(true);
            EnemySpawn10.SetActive(true);
            EnemySpawn11.SetActive(true);
            EnemySpawn12.SetActive(true);
            EnemySpawn13.SetActive(true);
            EnemySpawn14.SetActive(true);
            EnemySpawn15.SetActive(true);
        }

        //trigger drop tutorial
        if(other.gameObject.tag == "TriggerMap2" && DropWeaponShown == false) {
            HintBox.SetActive(true);
            HintText.text = "Oh, look! A better Weapon. Lets drop your old one to collect it.";
            // The long coroutine hides the box after 25 seconds. Any shorter timer still running
            // from an earlier hint can hide it sooner, since starting a coroutine does not stop
            // older ones.
            StartCoroutine("DeactivateHintboxLong");   
            DropTutorial1.SetActive(true);     
            DropTutorial2.SetActive(true);     
            DropTutorial3.SetActive(true);     
            DropTutorial4.SetActive(true);     
            DropTutorial5.SetActive(true);     
            DropTutorial6.SetActive(true);     
            DropTutorial7.SetActive(true);     
            DropTutorial8.SetActive(true);     
            DropTutorial9.SetActive(true);     
            DropTutorial10.SetActive(true);                                                
            DropWeaponShown = true;       
        }
        
        //activate sea sound
        if(other.gameObject.tag == "Sea" && DarkChar == true) {
            // Reached only for the character flagged DarkChar.
            Sea();
        }
    }

    /// <summary>
    /// Puts ItemObject into the lowest-numbered empty slot among indices 0 to 8; for example, with
    /// slots 0 and 1 taken it goes to slot 2. With all nine filled the item is not stored anywhere.
    /// The method fetches the Inventory on each call and leaves it in accessInventory for the
    /// caller.
    /// </summary>
    public void takeItem() {
        accessInventory = InventoryObject.GetComponent<Inventory>();
        
        if(accessInventory.items[0] == null) {
            accessInventory.items[0] = ItemObject;
        }
        else if (accessInventory.items[1] == null) {
            accessInventory.items[1] = ItemObject;
        }
        else if(accessInventory.items[2] == null) {
            accessInventory.items[2] = ItemObject;
        }
        else if(accessInventory.items[3] == null) {
            accessInventory.items[3] = ItemObject;
        }
        else if(accessInventory.items[4] == null) {
            accessInventory.items[4] = ItemObject;
        }
        else if(accessInventory.items[5] == null) {
            accessInventory.items[5] = ItemObject;
        }
        else if(accessInventory.items[6] == null) {
            accessInventory.items[6] = ItemObject;
        }
        else if(accessInventory.items[7] == null) {
            accessInventory.items[7] = ItemObject;
        }
        else if(accessInventory.items[8] == null) {
            accessInventory.items[8] = ItemObject;
        }
    }

    void Sea() {
        // Only activates the object; once active it stays on.
        SeaSound.SetActive(true);
    }

    
    /// <summary>
    /// Started by its name as a string, so a rename must also change the strings passed to
    /// StartCoroutine.
    /// </summary>
    IEnumerator DeactivateHintbox() {
            yield return new WaitForSeconds(6);
            HintBox.SetActive(false);
    }

    IEnumerator DeactivateHintboxLong() {
            yield return new WaitForSeconds(25);
            HintBox.SetActive(false);
    }

}
