/*
 * Item that holds flat and percentage bonuses to four stats plus its EquipmentType slot;
 * CreateAssetMenu lets instances be created from the editor.
 */
using UnityEngine;


[CreateAssetMenu]
public class EquipableItem : Item
{
    public int StrenghtBonus;
    public int AgilityBonus;
    public int IntelligenceBonus;
    public int VitalityBonus;

    [Space]
    public float StrenghtPercentageBonus;
    public float AgilityPercentageBonus;
    public float IntelligencePercentageBonus;
    public float VitalityPercentageBonus;

    [Space]
    public EquipmentType EquipmentType;
}
