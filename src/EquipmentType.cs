/// <summary>
/// Members take implicit values 0 through 3 in declaration order.
/// </summary>
public enum EquipmentType
{
    Armor,
    MainHand,
    OffHand,
    Accessory,
}
