/*
 * Attaches an Item to a scene object; CharCollider reads it on pickup.
 */
using UnityEngine;

public class ItemHolder : MonoBehaviour
{
    public Item Item;
}
