using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slots 0 to 8 are regular storage, 6 to 8 also feed the quick bar, and QuickbarAction mirrors
/// them into 9 to 11, so items needs at least 12 entries.
/// </summary>
public class Inventory : MonoBehaviour {
    [SerializeField]
    public List<Item> items;

    [SerializeField]
    private Transform itemsParent;

    [SerializeField]
    public ItemSlots[] itemSlot;

    public bool invFull;
  

    void Update() {
        invFull = items[0] != null && items[1] != null && items[2] != null && items[3] != null && items[4] != null && items[5] != null && items[6] != null && items[7] != null && items[8] != null;
    }

    private void OnValidate() {

        if (itemsParent != null) {
            itemSlot = itemsParent.GetComponentsInChildren<ItemSlots>();
        }

        refreshUI();

    }

    public void refreshUI() {
        int i = 0;
        // Items beyond the slot count are not shown, and slots beyond the item count are shown as
        // empty.
        for (; i < items.Count && i < itemSlot.Length; i++) {
            itemSlot[i].Item = items[i];
        }

        for (; i < itemSlot.Length; i++) {
            itemSlot[i].Item = null;
        }


    }

    public bool RemoveItem(Item item) {
        // Empties the item's slot and keeps the list's length, so the other items keep their slots.
        if (items.Contains(item)) {
            items[items.IndexOf(item)] = null;
            refreshUI();
            return true;
        }

        return false;
    }

    public bool isFull()
    {
        // Full when every slot has an entry and none of them is empty.
        return items.Count >= itemSlot.Length && !items.Contains(null);
    }

}
