/*
 * Runs one unit, either player-controlled or an NPC, every frame. It applies stat bonuses from
 * gear in an inventory, walks the unit to touched points, chases and fights the nearest living
 * enemy, and fills the name and stats panel. Awake sets base stats by role. Each Update then runs
 * the gear checks (non-NPC only), reads the selection from MouseManager, sets a move target on
 * touch, moves, and runs FindClosestEnemy then attackEnemy. The gear methods change
 * MinAttackDamage, MaxAttackDamage, UnitMaxHealth and UnitHealthRegen, and attackEnemy and
 * showDefaultText read those totals. Attack timing runs in coroutines: Attack re-arms
 * UnitAttackReady after attackSpeed, and handleDMG applies the rolled damage after 1.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start reads Selected and MouseManager, and for non-NPCs FollowMain, from getObjectSelected, so
/// that object must carry those components before the first Update.
/// </summary>
public class UnitAI : MonoBehaviour
{
    [Header ("UnitBools")]
    public bool MainCharDarkBrother;
    public bool SideCharBrightBrother;
    public bool SideCharBrownBrother;
    public bool MainCharWoman;
    public bool Soldier;
    public bool Shieldmaid;
    public bool Berserker;

    /// <summary>
    /// Set by Awake. The shield and the amulet raise it while equipped and lower it again when they
    /// leave the inventory.
    /// </summary>
    public float UnitMaxHealth;
    public float UnitHealthRegen;

    [Space]
    [Header ("GearAndWeapons")]
    private Inventory accessInventory;
    //Gear--------------------------------------------
    public bool MainhandFull;
    public bool OffhandFull;
    [SerializeField] GameObject Inventory;

    public Item Swordof1000Truths;
    /// <summary>
    /// Added to both MinAttackDamage and MaxAttackDamage, so the whole damage range shifts by this
    /// amount.
    /// </summary>
    int Swordof1000TruthsDamage = 362;
    /// <summary>
    /// Keeps the bonus from being added again every frame while the item stays in the inventory.
    /// </summary>
    bool setnewDamageSword1000;
    /// <summary>
    /// Gates the removal branch, so the bonus is subtracted only if this item actually added it.
    /// </summary>
    bool isEquipedSword1000;
    [SerializeField] GameObject SwordOf1000TruthsSkin;
    //
    [SerializeField] GameObject NormalAxeMainSkin;
    public Item NormalAxeMain;
    int NormalAxeMainDamage = 15;
    bool setNewDamageNormalAxeMain;
    bool isEquipedNormalAxeMain;

    [SerializeField] GameObject NormalAxeOffSkin;
    public Item NormalAxeOff;
    int NormalAxeOffDamage = 12;
    bool setNewDamageNormalAxeOff;
    bool isEquipedNormalAxeOff;

    [SerializeField] GameObject NormalSwordMainSkin;
    public Item NormalSwordMain;
    int NormalSwordMainDamage = 14;
    bool setNewDamageNormalSwordMain;
    bool isEquipedNormalSwordMain;

    [SerializeField] GameObject NormalSwordOffSkin;
    public Item NormalSwordOff;
    int NormalSwordOffDamage = 11;
    bool setNewDamageNormalSwordOff;
    bool isEquipedNormalSwordOff;
    //
    [SerializeField] GameObject OldShieldOfAKnightSkin;
    public Item OldShieldOfAKnight;
    /// <summary>
    /// Added to UnitMaxHealth, not to damage.
    /// </summary>
    int OldShieldOfaKnightDef = 180;
    bool setNewDefOldShieldOfAKnight;
    bool isEquipedOldShieldOfAKnight;
    //
    [SerializeField] GameObject RichardsDeathSkin;
    public Item RichardsDeath;
    int RichardsDeathDamage = 21;
    bool setNewDamageRichardsDeath;
    bool isEquipedRichardsDeath;
    //
    [SerializeField] GameObject AxeOfDecaySkin;
    public Item AxeOfDecay;
    int AxeOfDecayDamage = 23;
    bool setNewDamageAxeOfDecay;
    bool isEquipedAxeOfDecay;
    //
    public Item RomansAmulet;
    /// <summary>
    /// The amulet has no slot, so it stacks with any weapon or shield. It adds 60 health and 1
    /// regeneration.
    /// </summary>
    int RomansAmuletDef = 60;
    int RomansAmuletregen = 1;
    bool setNewStatsRomansAmulet;
    bool isEquipedRomansAmulet;
    //Pots
    public Item HealPot;

    public Item StrenghtPot;
    //


    [Header("Selection")]
    private Selected accessSelection;
    private MouseManager accessMouseManager;
    /// <summary>
    /// Source of the Selected, MouseManager and FollowMain components. attackEnemy also uses its
    /// position as the fallback move target when in attack range.
    /// </summary>
    public GameObject getObjectSelected;
    /// <summary>
    /// Overwritten each frame from MouseManager.selectedObject.
    /// </summary>
    [SerializeField] public GameObject tabedObject;
    /// <summary>
    /// While one of these is the selected object, touches do not set a new move target for this
    /// unit.
    /// </summary>
    public GameObject OtherBrother, BrotherOther, Woman;

    [Header ("SetTarget")]
    public Vector3 targetPosition;
    private Vector3 lookAtTarget;
    private float range;

    private Transform target;
    /// <summary>
    /// Holds a squared distance (sqrMagnitude) but is compared directly with attackRange and
    /// aggroRange. A range of 7.5 therefore reaches about 2.74 world units and 50 about 7.07. It
    /// stays at Infinity when no living enemy exists, so every range check fails.
    /// </summary>
    private float distanceToClosestUnit;
    private float distanceToUnit;
    private EnemyHealth closestUnit;
    private EnemyHealth[] allUnits;

    [Header("Movement")]
    private Quaternion playerRot;
    public bool isMoving;
    /// <summary>
    /// Point that move() walks toward while the daWay detour branch is active.
    /// </summary>
    [SerializeField] Transform Kattotte;
    FollowMain accessFollowMain;

    [Header("Combat and Health")]
    public GameObject attackedEnemy;
    EnemyHealth accessEnemyHealth;
    EnemyAI accessEnemyAI;

    /// <summary>
    /// Rolled when an attack starts. handleDMG subtracts it from the enemy 1.1 s later.
    /// </summary>
    int attackDamage;

    [SerializeField]
    private Image AttackCD;

    public bool escapingCombat;
    /// <summary>
    /// Cleared when an attack starts. The Attack coroutine sets it back after attackSpeed, and a
    /// kill or ignoringEnemys also resets it.
    /// </summary>
    public bool UnitAttackReady = true;
    public int MinAttackDamage = 10;
    public int MaxAttackDamage = 15;
    private float attackRange = 7.5f;
    private float aggroRange = 50f;
    /// <summary>
    /// One full attack cycle in seconds. handleDMG splits it into 1.1 s before the hit and 0.95 s
    /// after.
    /// </summary>
    private float attackSpeed = 2.05f;
    /// <summary>
    /// Makes sure the endless EnergyRegeneration loop is started only once.
    /// </summary>
    bool atkCDbool = true;
    public bool isChasing = true;
    bool isAttacking;
    /// <summary>
    /// Lets only one handleDMG per attack cycle apply damage. It is cleared at the hit and set
    /// again at the end of the cycle.
    /// </summary>
    bool AtkAnimHandler = true;
    int AttackNumber;
    public bool ignoBadGuys;
    bool isDead;

    [Header("Pathfinding")]
    bool daWay;
    bool daWayBoolTwo = true;
    int rndWay;
    /// <summary>
    /// Counted up by GivUpWay. While it is below tryinDaWay (1), move() can use the detour branch.
    /// Attacks and new move orders reset it to 0.
    /// </summary>
    public float givUpDaWay;
    bool daWayBool;
    float avoidMultiplier;
    int randomDirection;
    float minDistance = 1f;
    float rotSpeed = 10f;
    float speed = 2f;
    float tryinDaWay = 1f;
    [Header("Sensors")]
    private float sensorLenght = 0.2f;
    public Vector3 frontSensorPosition = new Vector3(0, 0.2f, 0.5f);
    public float sideSensorPosition = 0.2f;
    public float angleSensorPosition = 30;
    public float sensorDegrees = 120;


    [Header("Animations")]
    public Animator anim;
    int IdleNumber;

    [Header("NPC")]
    [SerializeField] bool isNPC;
    /// <summary>
    /// Patrol waypoints, indexed by randomSpot, which only counts upward in patrolNPC.
    /// </summary>
    public Transform[] MoveSpots;
    [SerializeField] int randomSpot;
    float waitTime;
    /// <summary>
    /// Pause at each patrol point. Start picks a value between 25.5 and 27 s.
    /// </summary>
    float startWaitTime;
    //-------------------------------
    [Header("Texts")]
    public Text NameText;
    public Text StatsText;
    public string CharName;
    //-------------------------------
    public bool defaultText = true;


    //---------------------------------------------------------------------------------------Void Start


    void Start()
    {
        // Start runs after every Awake, so the role stats set there are already in place when
        // these components are read.
        accessSelection = getObjectSelected.GetComponent<Selected>();
        accessMouseManager = getObjectSelected.GetComponent<MouseManager>();

        // NPCs skip FollowMain. Code that touches accessFollowMain is mostly guarded by !isNPC for
        // this reason.
        if (!isNPC)
        {
            accessFollowMain = getObjectSelected.GetComponent<FollowMain>();
        }

        anim = GetComponent<Animator>();

        // RandomIdles restarts itself at its end, so this single call keeps idle variations going
        // for the object's life.
        StartCoroutine("RandomIdles");

        startWaitTime = Random.Range(25.5f, 27f);
    }
    //-------------------------------
    void Awake()
    {
        // Unity calls Awake before the first Update, so gear bonuses added in Update stack on
        // these base values. For example, base damage 28–40 plus the main-hand axe (15) gives
        // 43–55.
        if (MainCharDarkBrother)
        {
            speed = 2f;
            UnitMaxHealth = 1100;
            UnitHealthRegen = 3;

            MaxAttackDamage = 28 + 12;
            MinAttackDamage = 28;

            aggroRange = 50f;

            CharName = "Carr";
        }
        //----
        if (SideCharBrightBrother)
        {
            speed = 3f;
            UnitMaxHealth = 790;
            MaxAttackDamage = 50 + 20;
            MinAttackDamage = 20;
            UnitHealthRegen = 2;
                       
            aggroRange = 50f;

            CharName = "Sveinn";
        }
        //----
        if (SideCharBrownBrother)
        {
            speed = 2f;
            UnitMaxHealth = 925;
            UnitHealthRegen = 2;
            
            MaxAttackDamage = 20 + 20;
            MinAttackDamage = 25;
            
            aggroRange = 50f;

            CharName = "Ingvi";
        }
        //----
        if (MainCharWoman)
        {
            speed = 2.5f;
            UnitMaxHealth = 770;
            UnitHealthRegen = 2;

            MaxAttackDamage =  30 + 10;
            MinAttackDamage =  25;

            aggroRange = 50f;

            CharName = "Maer";
        }
        //----
        if (Soldier)
        {
            speed = 1.3f;
            UnitMaxHealth = 485;
            UnitHealthRegen = 1;

            MaxAttackDamage = 20 + 8 ;
            MinAttackDamage = 20;

            aggroRange = 100f;
        }
    }


//----------------------------------------------------------Void Update

    void Update()
    {
        // Gear checks run before the isDead guard, so bonuses keep tracking the inventory even
        // after death.
        if (!isNPC)
        {
            //-----------------------------------------------------------Gear!!
            SwordOfTruthVoid();
            // The call order decides which item takes a shared slot. Main hand is tried as Sword
            // of Truth, normal sword, normal axe, then Axe of Decay. Off hand is tried as normal
            // sword, normal axe, Richards Death, then the shield.
            NormalSwordMainVoid();
            NormalSwordOffVoid();
            NormalAxeMainVoid();
            NormalAxeOffVoid();
            AxeOfDecayVoid();
            RichardsDeathVoid();
            RomansAmuletVoid();
            OldShieldOfAKnightVoid();
            //-----------------------------------------------------------
        }

        if (!isDead)
        {
            // Keeps the walk animation in sync while FollowMain is steering the unit.
            if (!isNPC && accessFollowMain.enabled == true)
            {
                FollowUnitsAnim();
            }

            tabedObject = accessMouseManager.selectedObject;

            // Pins the unit to height 0.05 every frame, whatever the movement code did to y.
            this.transform.position = new Vector3(transform.position.x, 0.05f, transform.position.z);

            if (daWay)
            {
                daWayBoolTwo = true;
            }

            // Any touch counts while this unit is selected. Touching the unit itself cancels
            // movement, and touching elsewhere sets a new target.
            if (accessSelection.selected == true && Input.touchCount > 0)
            {
                if (getObjectSelected == tabedObject)
                {
                    isMoving = false;

                    anim.SetBool("MoveAnim", false);
                }
                if (!isNPC && tabedObject != OtherBrother && tabedObject != BrotherOther && tabedObject != Woman)
                {
                    SetTargetPosition();
                }
            }

            if (isMoving)
            {
                move();
            }

            // escapingCombat is set for 3.5 s after a move order near an enemy. ignoBadGuys is
            // toggled by ignoringEnemys. Either one pauses targeting and fighting.
            if (!escapingCombat && !ignoBadGuys)
            {
                // Must run before attackEnemy, which reads target, distanceToClosestUnit and the
                // enemy components chosen here.
                FindClosestEnemy();
                attackEnemy();              
            }
        }

        if (!isNPC)
        {
            showDefaultText();
        }
    }

    public void unitDie()
    {


        // The integer Random.Range excludes its maximum, so a death variant from 0 to 4 is chosen.
        int rndDeathAnim = Random.Range(0, 5);

        anim.SetBool("HasDied", true);
        // Clears any running attack variant so the death animation is not mixed with it.
        anim.SetFloat("RndAttack", 0);

        anim.SetInteger("RandDeath", rndDeathAnim);

        // Stops movement and combat in Update. DestroySelf removes the object 5 s later.
        isDead = true;

        StartCoroutine("DestroySelf");
    }

    private void showDefaultText()
    {
        // The default text is written first and then overwritten in the same call by any selected
        // item's description, so a selected item's text wins even while defaultText is true.
        if (defaultText)
        {
            NameText.color = new Color32(0, 0, 0, 255);
            NameText.fontSize = 150;
            NameText.text = CharName;

            StatsText.text = "\n" +
                            "Damage: "       + MinAttackDamage                       +
                            " - "            + MaxAttackDamage                       +
                            "\n\n" + "Health: "         + UnitMaxHealth                         +
                            "\n\n" + "Healthregen/Sec: "+ UnitHealthRegen                      +
                            "\n\n" + "Move speed: "     + speed;
        }

        // Searches the scene on every call. Items are matched by reference against this unit's
        // Item fields.
        ItemSwap[] allItemSwap = FindObjectsOfType<ItemSwap>();

        foreach (ItemSwap item in allItemSwap)
        {
            if (item.selectedSwap)
            {
                // Each swap in the array sets defaultText, so the last one in the array decides
                // its value for the next frame.
                defaultText = false;

                if (item.swapObject == HealPot)
                {
                    NameText.fontSize = 130;
                    NameText.color = new Color32(0, 0, 0, 255);
                    NameText.text = "Heal Potion";

                    StatsText.text = "\n Heals unit for\n 350 health";
                }

                if (item.swapObject == Swordof1000Truths)
                {
                    NameText.fontSize = 105;
                    NameText.color = new Color32(245, 115, 0, 255);
                    NameText.text = "Sword of a\nThousand Truths";

                    StatsText.text = "\n\n" + "Main hand\n" + "Damagebonus: "     + Swordof1000TruthsDamage +
                    "\n\n" + "'The swords only destiny is slaying Jenkins.'";
                }

                // This block sets no colour, so the name keeps the colour written earlier in the
                // call.
                if (item.swapObject == NormalAxeMain)
                {
                    NameText.fontSize = 140;
                    NameText.text = "Normal Axe";

                    StatsText.text = "\n" + "Main hand\n" + "Damagebonus: " + NormalAxeMainDamage;
                }
                
                if (item.swapObject == NormalAxeOff)
                {
                    NameText.fontSize = 140;
                    NameText.text = "Normal Axe";

                    StatsText.text = "\n" + "Off hand\n" + "Damagebonus: " + NormalAxeOffDamage;
                }

                if (item.swapObject == NormalSwordMain)
                {
                    NameText.fontSize = 130;
                    NameText.text = "Normal Sword";

                    StatsText.text = "\n" + "Main hand\n" + "Damagebonus: " + NormalSwordMainDamage;
                }

                if (item.swapObject == NormalSwordOff)
                {
                    NameText.fontSize = 130;
                    NameText.text = "Normal Sword";

                    StatsText.text = "\n" + "Off hand\n" + "Damagebonus: " + NormalSwordOffDamage;
                }

                if (item.swapObject == NormalSwordOff)
                {
                    NameText.fontSize = 130;
                    NameText.text = "Normal Sword";

                    StatsText.text = "\n" + "Off hand\n" + "Damagebonus: " + NormalSwordOffDamage;
                }
                
                if (item.swapObject == StrenghtPot)
                {
                    NameText.fontSize = 130;
                    NameText.text = "Potion of Strenght";

                    StatsText.text = "\n\nIncreases damage permanently by 5";
                }

                if (item.swapObject == OldShieldOfAKnight)
                {
                    NameText.color = new Color32(79, 181, 49, 255);
                    NameText.fontSize = 130;
                    NameText.text = "Old Shield of a Knight";

                    StatsText.text = "\n" + "\n" + "Off hand\n" + "Healthbonus: " + OldShieldOfaKnightDef;
                }

                if (item.swapObject == RichardsDeath)
                {
                    NameText.color = new Color32(37, 38, 130, 255);
                    NameText.fontSize = 130;
                    NameText.text = "Richards Death";

                    StatsText.text = "\n" + "Off hand\n" + "Damagebonus: " + RichardsDeathDamage;
                }

                if (item.swapObject == RomansAmulet)
                {
                    NameText.color = new Color32(79, 181, 49, 255);
                    NameText.fontSize = 130;
                    NameText.text = "Romans Amulet";

                    StatsText.text = "\n" + "\n" + "Healthbonus: " + RomansAmuletDef +
                                     "\n" + "Regenerationbonus: " + RomansAmuletregen;
                }

                if (item.swapObject == AxeOfDecay)
                {
                    NameText.color = new Color32(97, 0, 174, 255);
                    NameText.fontSize = 130;
                    NameText.text = "Axe of Decay";

                    StatsText.text = "\n" + "Main hand\n" + "Damagebonus: " + AxeOfDecayDamage + 
                                     "\n" + "\n" + "Active: Increases damage by 57, drains 12HP/s";
                }
            }
            else
            {
                defaultText = true;
            }
        }
    }

    /// <summary>
    /// Every gear method follows the same cycle. While the item is in the inventory and its slot is
    /// free, the bonus is added once and the skin shown. Once the item leaves the inventory, the
    /// bonus is subtracted and the slot freed. Example: 28–40 becomes 390–402 with this sword.
    /// </summary>
    void SwordOfTruthVoid()
    {
        // The component is fetched again on every call. Inventory must carry one, or
        // items.Contains cannot be read.
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(Swordof1000Truths) && !MainhandFull)
        {
            if (!setnewDamageSword1000)
            {
                MinAttackDamage += Swordof1000TruthsDamage;
                MaxAttackDamage += Swordof1000TruthsDamage;
                setnewDamageSword1000 = true;
                isEquipedSword1000 = true;
                SwordOf1000TruthsSkin.SetActive(true);
                MainhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(Swordof1000Truths) && isEquipedSword1000)
        {
            MinAttackDamage -= Swordof1000TruthsDamage;
            MaxAttackDamage -= Swordof1000TruthsDamage;
            setnewDamageSword1000 = false;
            isEquipedSword1000 = false;
            SwordOf1000TruthsSkin.SetActive(false);
            MainhandFull = false;
        }
    }

    void NormalAxeMainVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(NormalAxeMain) && !MainhandFull)
        {
            if (!setNewDamageNormalAxeMain)
            {
                MinAttackDamage += NormalAxeMainDamage;
                MaxAttackDamage += NormalAxeMainDamage;
                setNewDamageNormalAxeMain = true;
                isEquipedNormalAxeMain = true;
                NormalAxeMainSkin.SetActive(true);
                MainhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(NormalAxeMain) && isEquipedNormalAxeMain)
        {
            MinAttackDamage -= NormalAxeMainDamage;
            MaxAttackDamage -= NormalAxeMainDamage;
            setNewDamageNormalAxeMain = false;
            isEquipedNormalAxeMain = false;
            NormalAxeMainSkin.SetActive(false);
            MainhandFull = false;
        }
    }

    void NormalAxeOffVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(NormalAxeOff) && !OffhandFull)
        {
            if (!setNewDamageNormalAxeOff)
            {
                OffhandFull = true;
                MinAttackDamage += NormalAxeOffDamage;
                MaxAttackDamage += NormalAxeOffDamage;
                setNewDamageNormalAxeOff = true;
                isEquipedNormalAxeOff = true;
                NormalAxeOffSkin.SetActive(true);
                OffhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(NormalAxeOff) && isEquipedNormalAxeOff)
        {
            MinAttackDamage -= NormalAxeOffDamage;
            MaxAttackDamage -= NormalAxeOffDamage;
            setNewDamageNormalAxeOff = false;
            isEquipedNormalAxeOff = false;
            NormalAxeOffSkin.SetActive(false);
            OffhandFull = false;
        }
    }

    void NormalSwordMainVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(NormalSwordMain) && !MainhandFull)
        {
            if (!setNewDamageNormalSwordMain)
            {
                MinAttackDamage += NormalSwordMainDamage;
                MaxAttackDamage += NormalSwordMainDamage;
                setNewDamageNormalSwordMain = true;
                isEquipedNormalSwordMain = true;
                NormalSwordMainSkin.SetActive(true);
                MainhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(NormalSwordMain) && isEquipedNormalSwordMain)
        {
            MinAttackDamage -= NormalSwordMainDamage;
            MaxAttackDamage -= NormalSwordMainDamage;
            setNewDamageNormalSwordMain = false;
            isEquipedNormalSwordMain = false;
            NormalSwordMainSkin.SetActive(false);
            MainhandFull = false;
        }
    }

    void NormalSwordOffVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(NormalSwordOff) && !OffhandFull)
        {
            if (!setNewDamageNormalSwordOff)
            {
                MinAttackDamage += NormalSwordOffDamage;
                MaxAttackDamage += NormalSwordOffDamage;
                setNewDamageNormalSwordOff = true;
                isEquipedNormalSwordOff = true;
                NormalSwordOffSkin.SetActive(true);
                OffhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(NormalSwordOff) && isEquipedNormalSwordOff)
        {
            MinAttackDamage -= NormalSwordOffDamage;
            MaxAttackDamage -= NormalSwordOffDamage;
            setNewDamageNormalSwordOff = false;
            isEquipedNormalSwordOff = false;
            NormalSwordOffSkin.SetActive(false);
            OffhandFull = false;
        }
    }

    /// <summary>
    /// The shield shares the off-hand slot with the off-hand weapons but raises UnitMaxHealth by
    /// 180 instead of damage.
    /// </summary>
    void OldShieldOfAKnightVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(OldShieldOfAKnight) && !OffhandFull)
        {
            if (!setNewDefOldShieldOfAKnight)
            {
                UnitMaxHealth += OldShieldOfaKnightDef;
                setNewDefOldShieldOfAKnight = true;
                isEquipedOldShieldOfAKnight = true;
                OldShieldOfAKnightSkin.SetActive(true);
                OffhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(OldShieldOfAKnight) && isEquipedOldShieldOfAKnight)
        {
            UnitMaxHealth -= OldShieldOfaKnightDef;
            setNewDefOldShieldOfAKnight = false;
            isEquipedOldShieldOfAKnight = false;
            OldShieldOfAKnightSkin.SetActive(false);
            OffhandFull = false;
        }
    }

    void RichardsDeathVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(RichardsDeath) && !OffhandFull)
        {
            if (!setNewDamageNormalSwordOff)
            {
                MinAttackDamage += RichardsDeathDamage;
                MaxAttackDamage += RichardsDeathDamage;
                setNewDamageRichardsDeath = true;
                isEquipedRichardsDeath = true;
                RichardsDeathSkin.SetActive(true);
                OffhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(RichardsDeath) && isEquipedRichardsDeath)
        {
            MinAttackDamage -= RichardsDeathDamage;
            MaxAttackDamage -= RichardsDeathDamage;
            setNewDamageRichardsDeath = false;
            isEquipedRichardsDeath = false;
            RichardsDeathSkin.SetActive(false);
            OffhandFull = false;
        }
    }

    void AxeOfDecayVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(AxeOfDecay) && !MainhandFull)
        {
            if (!setNewDamageAxeOfDecay)
            {
                MinAttackDamage += AxeOfDecayDamage;
                MaxAttackDamage += AxeOfDecayDamage;
                setNewDamageAxeOfDecay = true;
                isEquipedAxeOfDecay = true;
                AxeOfDecaySkin.SetActive(true);
                MainhandFull = true;
            }
        }
        else if (!accessInventory.items.Contains(AxeOfDecay) && isEquipedAxeOfDecay)
        {
            MinAttackDamage -= AxeOfDecayDamage;
            MaxAttackDamage -= AxeOfDecayDamage;
            setNewDamageAxeOfDecay = false;
            isEquipedAxeOfDecay = false;
            AxeOfDecaySkin.SetActive(false);
            MainhandFull = false;
        }
    }

    /// <summary>
    /// With no slot flag, the amulet applies whenever it is in the inventory, alongside any other
    /// gear.
    /// </summary>
    void RomansAmuletVoid()
    {
        accessInventory = Inventory.GetComponent<Inventory>();

        if (accessInventory.items.Contains(RomansAmulet))
        {
            if (!setNewStatsRomansAmulet)
            {
                UnitMaxHealth += RomansAmuletDef;
                UnitHealthRegen += RomansAmuletregen;
                setNewStatsRomansAmulet = true;
                isEquipedRomansAmulet = true;
            }
        }
        else if (!accessInventory.items.Contains(RomansAmulet) && isEquipedRomansAmulet)
        {
            UnitMaxHealth -= RomansAmuletDef;
            UnitHealthRegen -= RomansAmuletregen;
            setNewStatsRomansAmulet = false;
            isEquipedRomansAmulet = false;
        }
    }

    /// <summary>
    /// Each call flips ignoBadGuys. It also re-arms chasing and attacking and clears the FollowMain
    /// stop flags, so the unit goes back to following whichever way the toggle went.
    /// </summary>
    public void ignoringEnemys()
    {
        accessFollowMain = getObjectSelected.GetComponent<FollowMain>();

        isChasing = true;
        UnitAttackReady = true;
        accessFollowMain.stopFollow = false;
        accessFollowMain.movingElseWhere = false;

        if (!ignoBadGuys)
        {
            ignoBadGuys = true;
        }
        else if (ignoBadGuys)
        {
            ignoBadGuys = false;
        }
    }

    /// <summary>
    /// While regulateFollowing is true, this starts a StopMoveAnim every frame. The walk animation
    /// is switched off about 0.01 s after following stops.
    /// </summary>
    void FollowUnitsAnim()
    {
        if (accessFollowMain.regulateFollowing)
        {
            anim.SetBool("MoveAnim", true);

            StartCoroutine("StopMoveAnim");
        } 
    }

    /// <summary>
    /// Casts from the main camera through the first touch, with effectively unlimited length. Only
    /// a hit changes the target and starts NotMoving, which sets isMoving.
    /// </summary>
    void SetTargetPosition()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 1000000f))
        {
            targetPosition = hit.point;

            StartCoroutine("NotMoving");
            // Tells FollowMain that the unit is walking to its own target.
            accessFollowMain.movingElseWhere = true;
        }
    }

    /// <summary>
    /// Called each frame while isMoving. Speed 2 moves the unit 2 units per second.
    /// </summary>
    void move()
    {
        // Detour branch. It sets the yaw straight to avoidMultiplier and walks toward the Kattotte
        // point.
        if (daWay && !isChasing && givUpDaWay < tryinDaWay)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, avoidMultiplier, transform.eulerAngles.z);       
            transform.position = Vector3.MoveTowards(transform.position, Kattotte.position, speed * Time.deltaTime);

            anim.SetBool("MoveAnim", true);
        }
        else
        {
            // Normal branch. It turns smoothly toward playerRot, computed in NotMoving, and walks
            // to targetPosition.
            transform.rotation = Quaternion.Slerp(transform.rotation, playerRot, rotSpeed * Time.deltaTime);

            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

            anim.SetBool("MoveAnim", true);
        }

        // Arrival is always measured against targetPosition, even during a detour. Within 1 unit
        // the move ends and FollowMain is released.
        range = Vector3.Distance(transform.position, targetPosition);

        if (range < minDistance)
        {
            isMoving = false;
            anim.SetBool("MoveAnim", false);
            accessFollowMain.movingElseWhere = false;
        }
    }

    /// <summary>
    /// Picks the nearest enemy by squared distance, skipping enemies marked dead. On a tie the
    /// earlier one in the array is kept. With no living enemy, target and attackedEnemy keep their
    /// last values.
    /// </summary>
    void FindClosestEnemy()
    {
        distanceToClosestUnit = Mathf.Infinity;
        EnemyHealth closestUnit = null;

        EnemyHealth[] allUnits = FindObjectsOfType<EnemyHealth>();

        foreach (EnemyHealth currentUnit in allUnits)
        {                 
            distanceToUnit = (currentUnit.transform.position - transform.position).sqrMagnitude;
                     

                if (distanceToUnit < distanceToClosestUnit && currentUnit.isDeadEnemyHealth == false)
                {

                        distanceToClosestUnit = distanceToUnit;
                        closestUnit = currentUnit;
                        target = closestUnit.transform;

                        attackedEnemy = currentUnit.gameObject;

                        accessEnemyHealth = attackedEnemy.GetComponent<EnemyHealth>();
                        // EnemyAI is looked up on the enemy or its parents, because enemyDie is
                        // called on it when health reaches zero.
                        accessEnemyAI = attackedEnemy.GetComponentInParent<EnemyAI>();               
                    
                }          
        }
    }

    /// <summary>
    /// Walks toward the current waypoint while farther than 0.5. On arrival it waits, then
    /// advances. waitTime starts at 0, so the first arrival advances at once and later ones pause
    /// about 25.5–27 s.
    /// </summary>
    void patrolNPC()
    {
        if (Vector3.Distance(transform.position, MoveSpots[randomSpot].position) > 0.5f && randomSpot < 7)
        {
          
            transform.position = Vector3.MoveTowards(transform.position, MoveSpots[randomSpot].position, speed * Time.deltaTime);
            transform.LookAt(MoveSpots[randomSpot].position);
            anim.SetBool("MoveAnim", true);
        }

        if (Vector3.Distance(transform.position, MoveSpots[randomSpot].position) < 0.5f)
        {
            if (waitTime <= 0 && randomSpot < 15)
            {
                randomSpot++;
                transform.LookAt(MoveSpots[randomSpot].position);
                waitTime = startWaitTime;                
            }
            else
            {
                waitTime -= Time.deltaTime;

                anim.SetBool("MoveAnim", false);
            }
        }
    }

    /// <summary>
    /// This is the combat routine. Inside aggro range it chases. Inside attack range it stops and
    /// starts a timed attack whenever UnitAttackReady is set. It also handles the kill, falls back
    /// to following or patrolling, and relies on values from FindClosestEnemy.
    /// </summary>
    void attackEnemy()
    {
            if (distanceToClosestUnit < aggroRange && isChasing)
            {            
                transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

                // Faces the transform three parents above the target, so enemy hierarchies need at
                // least that depth.
                transform.LookAt(target.parent.parent.parent.position);
                anim.SetBool("MoveAnim", true);
                isAttacking = true;
                isMoving = false;

                if (!isNPC)
                {
                    accessFollowMain.stopFollow = true;
                }
            }
            if (distanceToClosestUnit < attackRange && isAttacking)
            {

                if (isChasing)
                {
                    isChasing = false;
                    anim.SetBool("MoveAnim", false);
                }

                if (UnitAttackReady)
                {
                    transform.LookAt(target.parent.parent.parent.position); //------------------Looking at target

                    // The integer Random.Range excludes its maximum. With 28 and 40 the roll is 28
                    // to 39.
                    attackDamage = Random.Range(MinAttackDamage, MaxAttackDamage);
                    UnitAttackReady = false;

                    if (!isNPC)
                    {
                        accessFollowMain.stopFollow = true;
                    }

                    anim.SetBool("MoveAnim", false);
                    // These three coroutines run side by side: Attack handles the cooldown,
                    // handleDMG applies the delayed hit, and RandomAttacks plays the animation
                    // variant.
                    StartCoroutine("Attack");
                    StartCoroutine("handleDMG");
                    givUpDaWay = 0;
                    StartCoroutine("RandomAttacks");
                }

                // Checked every frame while in attack range. Marking the enemy dead makes
                // FindClosestEnemy skip it from the next frame, so enemyDie is reached once per
                // kill.
                if (accessEnemyHealth.enemyHealth <= 0)
                {
                    accessEnemyAI.enemyDie();

                    accessEnemyHealth.isDeadEnemyHealth = true;
                    isChasing = true;
                    UnitAttackReady = true;
                    if (!isNPC)
                    {
                        accessFollowMain.stopFollow = false;
                        accessFollowMain.movingElseWhere = false;
                    }
                }

            }


        if (distanceToClosestUnit < attackRange)
        {
            // Resets the move target and stops walking, so a unit in melee range stays put.
            targetPosition = getObjectSelected.transform.position;
            isMoving = false;
            anim.SetBool("MoveAnim", false);
        }

        // Once out of attack range, chasing is re-armed and FollowMain is allowed to lead again.
        if (distanceToClosestUnit >= attackRange && daWay == false)
        {
            isChasing = true;

            if (!isNPC)
            {
               accessFollowMain.stopFollow = false;
            }
        }

        // NPCs patrol only when no living enemy is inside aggro range, including when none exist.
        if (distanceToClosestUnit > aggroRange &&  isNPC)
        {
            patrolNPC();
        }
    }

    /// <summary>
    /// Started by SetTargetPosition. The tiny wait defers the work to a later frame.
    /// </summary>
    IEnumerator NotMoving()
    {


        yield return new WaitForSeconds(0.00001f);

        isMoving = true;
        givUpDaWay = 0;

        // A move order given near an enemy turns combat off for 3.5 s, so the unit can walk away
        // instead of being pulled back.
        if (distanceToClosestUnit < aggroRange)
        {
            escapingCombat = true;
            isChasing = false;

            StartCoroutine("disableEscapingCombat");
        }

        if (daWay == false && isMoving == true)
        {
            // The direction from the unit to the target, used by move() as the rotation to turn
            // toward.
            lookAtTarget = new Vector3(targetPosition.x - this.transform.position.x,
                                                   this.transform.position.y,
                                                    targetPosition.z - this.transform.position.z);

            playerRot = Quaternion.LookRotation(lookAtTarget);
        }
    }

    /// <summary>
    /// Cooldown gate. No new attack can start until attackSpeed (2.05 s) has passed.
    /// </summary>
    IEnumerator Attack()
    {
        yield return new WaitForSeconds(attackSpeed);
        UnitAttackReady = true;
    }

    /// <summary>
    /// The hit lands 1.1 s into the attack. The cooldown image is emptied at that moment, and
    /// AtkAnimHandler is re-armed after the remaining 0.95 s.
    /// </summary>
    IEnumerator handleDMG()
    {
        yield return new WaitForSeconds(1.1f);
        if (AtkAnimHandler == true)
        {
            // Uses the damage rolled in attackEnemy and the enemy chosen most recently by
            // FindClosestEnemy.
            accessEnemyHealth.enemyHealth -= attackDamage;
            AtkAnimHandler = false;
            AttackCD.fillAmount = 0;

            if (atkCDbool)
            {
                StartCoroutine("EnergyRegeneration");
                atkCDbool = false;
            }
        }

        yield return new WaitForSeconds(attackSpeed - 1.1f);
        AtkAnimHandler = true;
    }
    /// <summary>
    /// Restarts itself forever. Every 1/32 s it adds 1/(2.05·20) ≈ 0.0244 to the fill, so an
    /// emptied bar refills in about 41 ticks, or 1.28 s. Unity's Image clamps fillAmount at 1.
    /// </summary>
    IEnumerator EnergyRegeneration()
    {
        yield return new WaitForSeconds(1f/32);
        AttackCD.fillAmount += 1f / attackSpeed / 20;

       StartCoroutine("EnergyRegeneration");
    }

    /// <summary>
    /// Ends the combat pause started by NotMoving.
    /// </summary>
    IEnumerator disableEscapingCombat()
    {
        yield return new WaitForSeconds(3.5f);
        escapingCombat = false;
    }

    /// <summary>
    /// After 0.4 s it clears the detour and its yaw. If a detour was still armed, it counts one
    /// give-up through GivUpWay.
    /// </summary>
    IEnumerator correctDaWay()
    {



        yield return new WaitForSeconds(0.4f);

        daWay = false;

        avoidMultiplier = 0;

        if (daWayBoolTwo == true)
        {
            daWayBool = true;
        }

        GivUpWay();
    }

    /// <summary>
    /// Waits 8–19 s (the integer maximum is excluded) and, while isChasing is set, plays idle
    /// variant 1–3 for 2 s before looping again.
    /// </summary>
    IEnumerator RandomIdles()
    {
        yield return new WaitForSeconds(Random.Range(8, 20));
        if (isChasing)
        {
            IdleNumber = Random.Range(1, 4);
            anim.SetFloat("RndIdle", IdleNumber);
            yield return new WaitForSeconds(2f);
            anim.SetFloat("RndIdle", 0);
        }
        StartCoroutine("RandomIdles");
    }

    /// <summary>
    /// Plays attack variant 1–9 for one attack cycle, then resets it to 0.
    /// </summary>
    IEnumerator RandomAttacks()
    {
        yield return new WaitForSeconds(0f);
        AttackNumber = Random.Range(1, 10);
        anim.SetBool("MoveAnim", false);
        anim.SetFloat("RndAttack", AttackNumber);
        yield return new WaitForSeconds(attackSpeed);
        anim.SetFloat("RndAttack", 0);
     }

    /// <summary>
    /// Started by FollowUnitsAnim. It switches off the walk animation only once FollowMain has
    /// stopped regulating the follow.
    /// </summary>
    IEnumerator StopMoveAnim()
    {
        yield return new WaitForSeconds(0.01f);

        if (!isNPC && accessFollowMain.regulateFollowing == false)
        {
            anim.SetBool("MoveAnim", false);
        }
    }


    /// <summary>
    /// Counts at most one give-up per arming of daWayBool. A count of 1 or more blocks move()'s
    /// detour branch until givUpDaWay is reset.
    /// </summary>
    void GivUpWay()
    {
        if (daWayBool == true)
        {
            givUpDaWay++; 
            daWayBool = false;
            daWayBoolTwo = false;
        }
    }

    /// <summary>
    /// The 5 s delay leaves time for the death animation before the object is removed.
    /// </summary>
    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
