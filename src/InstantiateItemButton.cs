/*
 * Button handler that drops the selected inventory item through InstantiateItem, then hides the
 * ten drop tutorial prompts on every CharCollider.
 */
using UnityEngine;

public class InstantiateItemButton : MonoBehaviour {
    InstantiateItem accessInstantiate;

    [SerializeField]
    private GameObject InstantiateItemObject;


    public void activateSpawner() {



        // In effect InstantiateSelected runs once: that call clears every swap flag, so later
        // slots in this loop no longer pass the check.
        ItemSwap[] allItemSwap = FindObjectsOfType<ItemSwap>();
        foreach (ItemSwap x in allItemSwap) {
            if (x.selectedSwap) {
                accessInstantiate = InstantiateItemObject.GetComponent<InstantiateItem>();
                accessInstantiate.InstantiateSelected();
            }
        }
        // The prompts are hidden on every click, whether or not anything was dropped.
        CharCollider[] allTuts = FindObjectsOfType<CharCollider>();
        foreach (CharCollider x in allTuts) {
            x.DropTutorial1.SetActive(false);
            x.DropTutorial2.SetActive(false);
            x.DropTutorial3.SetActive(false);
            x.DropTutorial4.SetActive(false);
            x.DropTutorial5.SetActive(false);
            x.DropTutorial6.SetActive(false);
            x.DropTutorial7.SetActive(false);
            x.DropTutorial8.SetActive(false);
            x.DropTutorial9.SetActive(false);
            x.DropTutorial10.SetActive(false);

        }

    }
}
