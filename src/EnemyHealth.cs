/*
 * Shows and maintains an enemy's health. The maximum comes from the parent EnemyAI, a one-second
 * loop adds regeneration, and each frame pending life steal is added and the value clamped to
 * 0..max. For a warchief, waves of skeletons are activated as health crosses thresholds. Other
 * enemies drop those references in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{
    private Image healthBar;
    public float enemyHealth;
    private float maxHealth = 400f;

    [SerializeField]  private Text HpText;

    private EnemyAI accessEnemyAI;

    public bool enemyWarchief;

    [SerializeField] private GameObject Skeletton1;
    [SerializeField] private GameObject Skeletton2;
    [SerializeField] private GameObject Skeletton3;
    [SerializeField] private GameObject Skeletton4;
    [SerializeField] private GameObject Skeletton5;
    [SerializeField] private GameObject Skeletton6;

    public bool isDeadEnemyHealth;

    public bool scream1;
    public bool scream2;
    public bool scream3;

    void Start()
    {
        healthBar = GetComponent<Image>();
        accessEnemyAI = GetComponentInParent<EnemyAI>();
        // Relies on EnemyAI.Awake having set EnemyMaxHealth, since every Awake runs before any
        // Start.
        maxHealth = accessEnemyAI.EnemyMaxHealth;
        enemyHealth = maxHealth;
        StartCoroutine("Regeneration");

        if (!enemyWarchief)
        {
            Skeletton1 = null;
            Skeletton2 = null;
            Skeletton3 = null;
            Skeletton4 = null;
            Skeletton5 = null;
            Skeletton6 = null;
        }
    }

    void Update()
    {
        healthBar.fillAmount = enemyHealth / maxHealth;
        HpText.text = enemyHealth + " / " + maxHealth;

        VampHealVoid();
        // The clamp comes after the vamp heal, so a large heal can never leave health above
        // maxHealth.
        if (enemyHealth > maxHealth)
        {
            enemyHealth = maxHealth;
        }
        if(enemyHealth < 0)
        {
            enemyHealth = 0;
        }
        if (enemyWarchief)
        {
            spawnUndead();
        }
    }
    void spawnUndead()
    {
        // With the warchief's maximum of 3885, dropping below 3000 activates three skeletons and
        // sets scream1, and dropping below 1500 activates the other three and sets scream2.
        // Nothing deactivates skeletons that are already active.
        if (enemyHealth < 3000 && enemyHealth > 1500)
        {
            Skeletton1.SetActive(true);
            Skeletton2.SetActive(true);
            Skeletton3.SetActive(true);

            scream1 = true;
        }
        else if (enemyHealth < 1500)
        {
            Skeletton4.SetActive(true);
            Skeletton5.SetActive(true);
            Skeletton6.SetActive(true);

            scream2 = true;
        }
        if (enemyHealth < 200)
        {
            scream3 = true;
        }
    }

    /// <summary>
    /// Takes the EnemyAI's pending life steal and zeroes it, so each stolen amount is added only
    /// once.
    /// </summary>
    void VampHealVoid()
    {
        accessEnemyAI = GetComponentInParent<EnemyAI>();
        enemyHealth += accessEnemyAI.VampHeal;
        accessEnemyAI.VampHeal = 0;
    }

    /// <summary>
    /// Adds EnemyHealthRegen once per second while health is below max and not flagged dead,
    /// restarting itself after each tick.
    /// </summary>
    IEnumerator Regeneration()
    {
        yield return new WaitForSeconds(1);
        if (enemyHealth < maxHealth&&!isDeadEnemyHealth)
        {
            enemyHealth += accessEnemyAI.EnemyHealthRegen;
        }
        
        StartCoroutine("Regeneration");
        
    }
}
