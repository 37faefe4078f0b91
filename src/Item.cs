/*
 * Item data asset holding the icon shown in inventory slots and a health-potion flag.
 */
using UnityEngine;

[CreateAssetMenu]
public class Item : ScriptableObject {

    public Sprite Icon;

    public bool healthPotion;
}
