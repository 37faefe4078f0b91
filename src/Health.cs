/*
 * Tracks a player unit's health. The maximum follows the parent UnitAI's UnitMaxHealth every
 * frame, and the image fill and text show current over max. A loop every 1.5 s adds
 * UnitHealthRegen while health is below max and not flagged dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public float maxHealth;

    private Image healthBar;
    public float health;

    [SerializeField] private Text HpText;
    private UnitAI accessUnitAI;

    public bool isDeadPlayerHealth;

    void Start()
    {
        healthBar = GetComponent<Image>();
        // The coroutine first reads accessUnitAI after its 1.5 s wait, and by then the lines below
        // have assigned it.
        StartCoroutine("Regeneration");
        accessUnitAI = GetComponentInParent<UnitAI>();
        maxHealth = accessUnitAI.UnitMaxHealth;
        health = maxHealth;


    }

    void Update()
    {
        healthBar.fillAmount = health / maxHealth;
        HpText.text = health + " / " + maxHealth;

        // Re-reading the maximum each frame lets changes to UnitMaxHealth take effect, and the
        // clamp lowers health if the cap drops.
        maxHealth = accessUnitAI.UnitMaxHealth;
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        if (health < 0)
        {
            health = 0;
        }
    }

    IEnumerator Regeneration()
    {
        yield return new WaitForSeconds(1.5f);

        if (health < maxHealth&&!isDeadPlayerHealth)
        {
            health += accessUnitAI.UnitHealthRegen;
        }

        StartCoroutine("Regeneration");
    }
}
