/*
 * UI slot that shows an Item's icon: setting Item updates the Image sprite, or hides the Image
 * when given null. Inventory.refreshUI pushes items into these slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlots : MonoBehaviour {
    [SerializeField]
    private Image Image;

    private Item _Item;

    public Item Item {
        get
        {
            return _Item;
        }

        set
        {
            _Item = value;

            if (_Item == null) { 
                Image.enabled = false;

            }

            else { 
                Image.sprite = _Item.Icon;
                Image.enabled = true;
            }
        }
    }

    /// <summary>
    /// Editor-time fallback that takes the Image from this object's own component when none is
    /// assigned.
    /// </summary>
    private void OnValidate() {
        if(Image == null) { 
            Image = GetComponent<Image>();
        }
    }
}
