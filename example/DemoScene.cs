/*
 * Builds a playable scene entirely in code and then wires its scripts the way the inspector would.
 * Build runs the steps in a fixed order: ground and camera, item assets, units, trigger zones,
 * world pickups, item prefabs, the UI canvas, and then two wiring passes. Every object is created
 * through Make, which records it in a path-to-object table; the wiring passes then look objects up
 * by those paths with Find and Get. Item assets live in a second table keyed by name, and the
 * prefab pickups live in a third. Wire sets public or private fields by name through reflection,
 * so each field name it is given must match the component's real field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The demo scene, built in code as Unity would load it: only the objects the scripts need, with
/// the scripts' fields wired as the inspector would (private [SerializeField] fields through
/// reflection). Objects are found by their path, such as "Canvas/CarrPanel/Slot0".
/// </summary>
public class DemoScene
{
    /// <summary>
    /// Hero order matters: the index picks each hero's start position, role flag and first weapon
    /// in BuildUnits and WireUnits, and it lines up with the role pairs in WireUI.
    /// </summary>
    public static readonly string[] Heroes = { "Carr", "Maer", "Sveinn", "Ingvi" };
    /// <summary>
    /// Each name becomes an inactive child of every hero, and UnitAI gets a field of that same name
    /// pointing to it.
    /// </summary>
    static readonly string[] Skins = { "SwordOf1000TruthsSkin", "NormalAxeMainSkin", "NormalAxeOffSkin", "NormalSwordMainSkin",
                                       "NormalSwordOffSkin", "OldShieldOfAKnightSkin", "RichardsDeathSkin", "AxeOfDecaySkin" };
    /// <summary>
    /// Each name becomes a hidden canvas object with a Text child, and both are wired into
    /// TutorialMessages under field names built from it.
    /// </summary>
    static readonly string[] Bubbles = { "DarkSpeech", "BrightSpeech", "BrownSpeech", "WomanSpeech", "DarkScream", "BrightScream", "RomanScream", "RomanTalk" };
    /// <summary>
    /// Keys are slash-joined paths from the root, such as "Carr/BarCanvas/Bar/HealthBar". A later
    /// object with the same path replaces the earlier entry.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Item assets are keyed by asset name, for example "Potion" or "NormalAxeMain".
    /// </summary>
    readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
    /// <summary>
    /// Pickups kept out of the level, keyed by item name, which InstantiateItem receives for
    /// dropping items.
    /// </summary>
    readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public GameObject Find(string path)
    {
        // Returns null for a path that was never registered.
        return named.TryGetValue(path, out GameObject go) ? go : null;
    }

    /// <summary>
    /// An unregistered path makes Find return null, so the GetComponent call then throws a
    /// NullReferenceException rather than returning null.
    /// </summary>
    T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Order matters here: pickups and hero wiring read from the items table, so BuildItems must
    /// run first, and the wiring passes look up canvas and unit paths, so they come after
    /// everything is made.
    /// </summary>
    public void Build()
    {
        // A 1-high box would be centred at y 0.5 by Box; moving the centre to -0.5 makes it span
        // -1 to 0, so its top is the plane where units stand.
        Box(Make("Ground", null, 0, 0), 400, 1, 400, false).center = new Vector3(0, -0.5f, 0);
        GameObject camera = Make("Main Camera", null, 0, -10);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 8, -10);
        camera.transform.LookAt(Vector3.zero);
        camera.AddComponent<Camera>();
        camera.AddComponent<PlayerFollow>();
        // SeaSound is an inactive child of the camera, so it is registered as "Main
        // Camera/SeaSound", which CharCollider is wired to later.
        camera.AddComponent<CameraAudio>().SeaSound = Make("SeaSound", camera, 0, 0, false).AddComponent<AudioSource>();
        BuildItems();
        BuildUnits();
        // Arguments are tag, x, z, width and depth; each zone's name and tag are the same.
        Zone("Scene1", 0, 12, 8, 2);
        Zone("Scene2", 20, 22, 8, 2);
        Zone("TriggerMap1", 14, -2, 6, 2);
        Zone("TriggerMap2", 10, 9.5f, 4, 1);
        Zone("Sea", 26, 0, 4, 24);
        // The first argument is the item key and the second is the unique object name, so several
        // pickups can share one item.
        Pickup("Potion", "Potion1", 3, 3);
        Pickup("Potion", "Potion2", 4, 3);
        Pickup("Potion", "Potion3", 5, 3);
        Pickup("Potion", "Potion4", 6, 3);
        Pickup("StrenghtPotion", "StrenghtPotion1", 3, 5);
        Pickup("StrenghtPotion", "StrenghtPotion2", 4, 5);
        Pickup("RomansAmulet", "RomansAmulet1", 5, 5);
        Pickup("NormalSwordOff", "NormalSwordOff1", 6, 5);
        Pickup("NormalAxeOff", "NormalAxeOff1", -3, 4);
        Pickup("OldShieldOfAKnight", "OldShieldOfAKnight1", -4, 4);
        Pickup("RichardsDeath", "RichardsDeath1", -5, 4);
        Pickup("NormalSwordMain", "NormalSwordMain1", -3, 6);
        Pickup("AxeOfDecay", "AxeOfDecay1", -4, 6);
        Pickup("Swordof1000Truths", "Swordof1000Truths1", 10, 12);
        // Ten prefabs result, one for each of the eleven items except StrenghtPotion. Each one is
        // a normal pickup at the origin, registered under the bare item name.
        foreach (string item in items.Keys.Where(i => i != "StrenghtPotion"))
        {
            // The assignment expression yields the new pickup, so it is stored in prefabs and
            // passed on in the same step.
            PlayerLoop.KeepAsPrefab(prefabs[item] = Pickup(item, item, 0, 0));
        }
        BuildUI();
        WireUnits();
        WireUI();
    }

    void BuildItems()
    {
        foreach (string name in new[] { "Potion", "StrenghtPotion", "RomansAmulet" })
        {
            Asset<Item>(name);
        }
        // Only the plain potion carries the heal flag; the strength potion and the amulet stay
        // plain items.
        items["Potion"].healthPotion = true;
        foreach (string name in new[] { "Swordof1000Truths", "NormalAxeMain", "NormalSwordMain", "AxeOfDecay" })
        {
            // Four main-hand and four off-hand items are made; Pickup later turns this slot into
            // the pickup's tag.
            Asset<EquipableItem>(name).EquipmentType = EquipmentType.MainHand;
        }
        foreach (string name in new[] { "NormalAxeOff", "NormalSwordOff", "OldShieldOfAKnight", "RichardsDeath" })
        {
            Asset<EquipableItem>(name).EquipmentType = EquipmentType.OffHand;
        }
    }

    /// <summary>
    /// Creates the asset, names it, gives it an icon sprite with the same name, and registers it in
    /// the items table; a repeated name would replace the earlier entry.
    /// </summary>
    T Asset<T>(string name) where T : Item
    {
        T item = ScriptableObject.CreateInstance<T>();
        item.name = name;
        item.Icon = new Sprite { name = name };
        items[name] = item;
        return item;
    }

    void BuildUnits()
    {
        // These are x, z pairs, one per hero: Carr (0, 0), Maer (1.5, -1), Sveinn (-1.5, -1),
        // Ingvi (0, -2). Adding a hero needs two more numbers here.
        float[] starts = { 0, 0, 1.5f, -1, -1.5f, -1, 0, -2 };
        for (int i = 0; i < Heroes.Length; i++)
        {
            GameObject hero = Make(Heroes[i], null, starts[2 * i], starts[2 * i + 1]);
            hero.tag = "Selectable";
            hero.AddComponent<Animator>();
            Box(hero, 0.6f, 2, 0.6f, false);
            hero.AddComponent<MouseManager>();
            hero.AddComponent<Selected>();
            hero.AddComponent<Main>();
            hero.AddComponent<FollowMain>();
            hero.AddComponent<UnitAI>();
            hero.AddComponent<CharCollider>();
            // Creates Hex, the eight skins, Swirl and FieryWeapon, all inactive and registered
            // under the hero's path, for example "Maer/Swirl".
            foreach (string child in new[] { "Hex" }.Concat(Skins).Concat(new[] { "Swirl", "FieryWeapon" }))
            {
                Make(child, hero, 0, 0, false);
            }
            // HealthBar returns the innermost bar object, so Health sits at
            // "<hero>/BarCanvas/Bar/HealthBar", the path the wiring uses.
            HealthBar(hero).AddComponent<Health>();
        }

        // Each coordinate pair becomes one top-level spot object, BearSpot0 to BearSpot2, at (0,
        // 24), (3, 26) and (-3, 26).
        Transform[] bearSpots = Spots("Bear", 0, 24, 3, 26, -3, 26);
        EnemyAI bear = Enemy("Bear", 0, 24, bearSpots, true);
        bear.BearBody = true;
        bear.gameObject.AddComponent<Animation>();
        bear.gameObject.AddComponent<MouseManager>();
        bear.gameObject.AddComponent<BearSelect>();
        Make("Hex", bear.gameObject, 0, 0, false);
        Enemy("Villager", -16, 12, Spots("Villager", -16, 12, -18, 14, -14, 14), true).Villager = true;
        Transform[] warchiefSpots = Spots("Warchief", 20, 32, 23, 34, 17, 34);
        Enemy("Warchief", 20, 32, warchiefSpots, true).VillageWarchief = true;
        // The flag is set on the Warchief's own health bar, whose Skeletton1 to Skeletton6 fields
        // are wired later in WireUnits.
        Get<EnemyHealth>("Warchief/BarCanvas/Bar/HealthBar").enemyWarchief = true;
        for (int i = 1; i <= 6; i++)
        {
            // Six inactive skeletons stand in a row at z 36, from x 15 when i is 1 to x 25 when i
            // is 6, and they share the Warchief's spots.
            Enemy("Skeleton" + i, 13 + 2 * i, 36, warchiefSpots, false).SkelettonNormal = true;
        }
        Transform[] spawnSpots = Spots("Spawn", 14, -16, 11, -18, 17, -18);
        for (int i = 1; i <= 15; i++)
        {
            // Fifteen inactive spawns sit in rows of five, spaced 3 apart. For example, i = 7
            // gives x = 8 + 3*1 = 11 and z = -14 - 3*1 = -17.
            Enemy("Spawn" + i, 8 + 3 * ((i - 1) % 5), -14 - 3 * ((i - 1) / 5), spawnSpots, false).SkelettonNormal = true;
        }

        GameObject soldier = Make("Soldier", null, -10, -4);
        soldier.tag = "Unit";
        soldier.AddComponent<Animator>();
        Box(soldier, 0.6f, 2, 0.6f, false);
        soldier.AddComponent<MouseManager>();
        soldier.AddComponent<Selected>();
        Make("Hex", soldier, 0, 0, false);
        // Wire returns the component, so the private isNPC field is set and the UnitAI is kept in
        // one expression. The soldier is tagged Unit, not Selectable like the heroes.
        UnitAI soldierAI = Wire(soldier.AddComponent<UnitAI>(), "isNPC", true);
        soldierAI.Soldier = true;
        // Thirty-two numbers give sixteen spots. The route starts at the soldier's own position
        // (-10, -4) and returns to it.
        soldierAI.MoveSpots = Spots("Soldier", -10, -4, -13, -4, -16, 4, -12, 4, -8, 2, -8, -2, -10, -4, -12, -6,
                                    -14, -4, -16, 0, -14, 4, -10, 6, -6, 4, -6, 0, -8, -4, -10, -4);
        HealthBar(soldier).AddComponent<Health>();
        Make("Creature", null, -14, -7).AddComponent<FollowUnits>();
        GameObject guard = Make("Guard", null, 26, 14);
        // Unlike enemies and heroes, the guard gets no health bar; its AttackCD image is a direct
        // child, and the AI returned by Wire receives the patrol spots.
        Wire(guard.AddComponent<FriendlyNPC_AI>(), "AttackCD", Make("AttackCD", guard, 0, 0).AddComponent<Image>())
            .MoveSpotsNPC = Spots("Guard", 26, 14, 28, 14, 26, 16);
    }

    /// <summary>
    /// An enemy of the given kind: its AI on itself and its health three levels down, as EnemyAI
    /// looks at target.parent.parent.parent.
    /// </summary>
    EnemyAI Enemy(string name, float x, float z, Transform[] spots, bool active)
    {
        // Inactive enemies are still registered, so they can be found and wired by path.
        GameObject enemy = Make(name, null, x, z, active);
        enemy.tag = "Enemy";
        Box(enemy, 1, 2, 1, false);
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.MoveSpots = spots;
        // Only the bear is non-humanoid, and only humanoids get an Animator.
        ai.Humanoid = name != "Bear";
        if (ai.Humanoid)
        {
            enemy.AddComponent<Animator>();
        }
        HealthBar(enemy).AddComponent<EnemyHealth>();
        return ai;
    }

    /// <summary>
    /// BarCanvas (turned to the camera) / Bar / HealthBar, with HpText and AttackCD beside it.
    /// </summary>
    GameObject HealthBar(GameObject unit)
    {
        GameObject canvas = Make("BarCanvas", unit, 0, 0);
        // Make always puts objects at y 0, so the bar is lifted to one unit above its owner
        // afterwards.
        canvas.transform.localPosition = new Vector3(0, 1, 0);
        canvas.AddComponent<BillBoardHealthbar>();
        GameObject bar = Make("Bar", canvas, 0, 0);
        GameObject healthBar = Make("HealthBar", bar, 0, 0);
        healthBar.AddComponent<Image>();
        Make("HpText", bar, 0, 0).AddComponent<Text>();
        // AttackCD sits under Bar, so its path is "<unit>/BarCanvas/Bar/AttackCD" for every unit
        // built here.
        Make("AttackCD", bar, 0, 0).AddComponent<Image>();
        return healthBar;
    }

    Transform[] Spots(string owner, params float[] xz)
    {
        // Integer division pairs the numbers, so a trailing odd number is ignored. Spots are
        // top-level objects named owner + "Spot" + index.
        return Enumerable.Range(0, xz.Length / 2).Select(i => Make(owner + "Spot" + i, null, xz[2 * i], xz[2 * i + 1]).transform).ToArray();
    }

    void Zone(string tag, float x, float z, float width, float depth)
    {
        GameObject zone = Make(tag, null, x, z);
        zone.tag = tag;
        // A thin 0.2-high trigger, so units pass through it rather than being blocked.
        Box(zone, width, 0.2f, depth, true);
    }

    /// <summary>
    /// An item lying in the world: a small trigger box with its ItemHolder, tagged as CharCollider
    /// expects.
    /// </summary>
    GameObject Pickup(string item, string name, float x, float z)
    {
        GameObject pickup = Make(name, null, x, z);
        var gear = items[item] as EquipableItem;
        // A plain Item gets SelectableItem, a main-hand item gets WeaponMain, and any other
        // equipable item gets WeaponOff. For example, Potion becomes SelectableItem and AxeOfDecay
        // becomes WeaponMain. An unknown item key throws KeyNotFoundException on the line above.
        pickup.tag = gear == null ? "SelectableItem" : gear.EquipmentType == EquipmentType.MainHand ? "WeaponMain" : "WeaponOff";
        Box(pickup, 0.4f, 0.4f, 0.4f, true);
        pickup.AddComponent<ItemHolder>().Item = items[item];
        return pickup;
    }

    void BuildUI()
    {
        GameObject canvas = Make("Canvas", null, 0, 0);
        Make("SwitchButton", canvas).AddComponent<SwitchCharButton>();
        GameObject lockButton = Make("LockButton", canvas);
        lockButton.AddComponent<LockSelecktion>();
        Make("LockOpen", lockButton);
        Make("LockClosed", lockButton);
        Make("StopFollowButton", canvas).AddComponent<StopFollowMainChar>();
        // Finds the button created on the line above by its registered path, so the X becomes its
        // child.
        Make("StopFollowX", Find("Canvas/StopFollowButton"));
        Make("IgnoreButton", canvas).AddComponent<IgnoreEnemysButton>();
        Make("IgnoreX", Find("Canvas/IgnoreButton"));
        Make("MenuButton", canvas).AddComponent<OpenCloseControlls>().isMainMenue = true;
        Make("InventoryButton", canvas).AddComponent<OpenCloseControlls>().isInventory = true;
        Make("InventoryFrame", canvas);
        foreach (string hero in Heroes)
        {
            Make(hero + "Inventory", canvas).AddComponent<Inventory>();
            GameObject panel = Make(hero + "Panel", canvas);
            // Twelve slots match the twelve-entry inventory list. Only slots 0 to 8 get ItemSwap,
            // and these are the slots Game's press command accepts.
            for (int i = 0; i < 12; i++)
            {
                GameObject slot = Make("Slot" + i, panel);
                slot.AddComponent<Image>();
                slot.AddComponent<ItemSlots>();
                if (i < 9)
                {
                    slot.AddComponent<ItemSwap>().elementNumber = i;
                }
            }
            Make("NameText", panel).AddComponent<Text>();
            Make("StatsText", panel).AddComponent<Text>();
            Make("CloseButton", panel).AddComponent<CloseInv>();
            GameObject drop = Make("DropButton", panel);
            drop.AddComponent<InstantiateItemButton>();
            drop.AddComponent<InstantiateItem>();
        }
        for (int i = 1; i <= 3; i++)
        {
            GameObject quick = Make("Quick" + i, canvas);
            quick.AddComponent<Image>();
            Wire(quick.AddComponent<QuickbarAction>(), "isQuickbar" + i, true);
        }
        foreach (string side in new[] { "Left", "Right", "Up", "Down" })
        {
            CameraRotate rotate = Make("Rotate" + side, canvas).AddComponent<CameraRotate>();
            rotate.UpRotator = side == "Up";
            rotate.DownRotator = side == "Down";
            if (side == "Left" || side == "Right")
            {
                rotate.gameObject.AddComponent<NotMoveToButton>();
            }
        }
        // The hint box starts inactive, which hides its active text child as well.
        Make("HintText", Make("HintBox", canvas, 0, 0, false)).AddComponent<Text>();
        GameObject tutorialHint = Make("TutorialHint", canvas);
        // Game's Show skips a leaf whose Image is disabled, so this box stays unlisted while its
        // text child is inactive.
        tutorialHint.AddComponent<Image>().enabled = false;
        Make("TutorialHintText", tutorialHint, 0, 0, false).AddComponent<Text>();
        Make("Marker", canvas, 0, 0, false);
        // Of the seventeen numbered markers, only Marker1 starts active.
        for (int i = 1; i <= 17; i++)
        {
            Make("Marker" + i, canvas, 0, 0, i == 1);
        }
        for (int i = 1; i <= 10; i++)
        {
            Make("DropTutorial" + i, canvas, 0, 0, false);
        }
        foreach (string bubble in Bubbles)
        {
            Make(bubble + "Text", Make(bubble, canvas, 0, 0, false)).AddComponent<Text>();
        }
        GameObject tutorial = Make("Tutorial", canvas);
        tutorial.AddComponent<TutorialMessages>();
        tutorial.AddComponent<TutorialVoids>();
        Make("Dialogue", canvas).AddComponent<DialogueFirstUndead>();
    }

    void WireUnits()
    {
        GameObject carr = Find("Carr");
        GameObject switchButton = Find("Canvas/SwitchButton");
        // The camera follows Carr and is given the switch button and the four rotate buttons.
        Wire(Get<PlayerFollow>("Main Camera"), "PlayerTransform", carr.transform, "SwitchCharObject", switchButton,
             "rotationObjectLeft", Find("Canvas/RotateLeft"), "rotationObjectRight", Find("Canvas/RotateRight"),
             "rotationObjectUp", Find("Canvas/RotateUp"), "rotationObjectDown", Find("Canvas/RotateDown"));
        // Each hero's starting weapon, by hero index; it goes into inventory slot 0.
        string[] firstWeapons = { "NormalAxeMain", "NormalSwordMain", "NormalSwordMain", "NormalAxeMain" };
        for (int i = 0; i < Heroes.Length; i++)
        {
            string name = Heroes[i];
            GameObject hero = Find(name);
            // The other three heroes in Heroes order. For Carr these are Maer, Sveinn and Ingvi,
            // which fill OtherBrother, BrotherOther and Woman in that order.
            GameObject[] others = Heroes.Where(h => h != name).Select(Find).ToArray();
            Wire(hero.GetComponent<MouseManager>(), "SwitchObject", switchButton, "selectedObject", carr);
            Wire(hero.GetComponent<Selected>(), "VikingObject", hero, "HexSelectionField", Find(name + "/Hex"));
            // mainRdyToEnable is set directly; it needs no reflection.
            hero.GetComponent<Main>().mainRdyToEnable = hero;
            Wire(hero.GetComponent<FollowMain>(), "selfObject", hero, "MainCharObject", switchButton);
            // Exactly one of the four role flags is true for each hero, chosen by its index.
            UnitAI ai = Wire(hero.GetComponent<UnitAI>(), "MainCharDarkBrother", i == 0, "MainCharWoman", i == 1, "SideCharBrightBrother", i == 2,
                             "SideCharBrownBrother", i == 3, "Inventory", Find("Canvas/" + name + "Inventory"), "getObjectSelected", hero,
                             "OtherBrother", others[0], "BrotherOther", others[1], "Woman", others[2], "HealPot", items["Potion"],
                             "StrenghtPot", items["StrenghtPotion"], "RomansAmulet", items["RomansAmulet"],
                             "AttackCD", Get<Image>(name + "/BarCanvas/Bar/AttackCD"),
                             "NameText", Get<Text>("Canvas/" + name + "Panel/NameText"), "StatsText", Get<Text>("Canvas/" + name + "Panel/StatsText"));
            // UnitAI has a field named after each equipable item.
            foreach (string gear in new[] { "Swordof1000Truths", "NormalAxeMain", "NormalAxeOff", "NormalSwordMain", "NormalSwordOff", "OldShieldOfAKnight", "RichardsDeath", "AxeOfDecay" })
            {
                Wire(ai, gear, items[gear]);
            }
            foreach (string skin in Skins)
            {
                Wire(ai, skin, Find(name + "/" + skin));
            }
            CharCollider charCollider = Wire(hero.GetComponent<CharCollider>(), "InventoryObject", Find("Canvas/" + name + "Inventory"),
                                             "SeaSound", Find("Main Camera/SeaSound"), "HintBox", Find("Canvas/HintBox"),
                                             "HintText", Get<Text>("Canvas/HintBox/HintText"), "DarkChar", i == 0);
            // Every hero's CharCollider receives all fifteen spawns and all ten drop-tutorial
            // objects.
            for (int n = 1; n <= 15; n++)
            {
                Wire(charCollider, "EnemySpawn" + n, Find("Spawn" + n));
            }
            for (int n = 1; n <= 10; n++)
            {
                Wire(charCollider, "DropTutorial" + n, Find("Canvas/DropTutorial" + n));
            }
            Wire(Get<Health>(name + "/BarCanvas/Bar/HealthBar"), "HpText", Get<Text>(name + "/BarCanvas/Bar/HpText"));
            // The list starts as twelve nulls, so slots 0 and 6 can be set by index and the count
            // matches the twelve ItemSlots.
            var inventory = new List<Item>(new Item[12]);
            inventory[0] = items[firstWeapons[i]];
            inventory[6] = items["Potion"];
            Wire(Get<Inventory>("Canvas/" + name + "Inventory"), "items", inventory,
                 "itemSlot", Enumerable.Range(0, 12).Select(n => Get<ItemSlots>("Canvas/" + name + "Panel/Slot" + n)).ToArray());
        }

        // FindObjectsOfType lists only active enemies (Bear, Villager, Warchief). The inactive
        // spawns and skeletons are appended by name so that each of them is wired too.
        foreach (EnemyAI enemy in Object.FindObjectsOfType<EnemyAI>().Concat(Enumerable.Range(1, 15).Select(n => Get<EnemyAI>("Spawn" + n)))
                                        .Concat(Enumerable.Range(1, 6).Select(n => Get<EnemyAI>("Skeleton" + n))))
        {
            string name = enemy.gameObject.name;
            Wire(enemy, "AttackCD", Get<Image>(name + "/BarCanvas/Bar/AttackCD"));
            Wire(Get<EnemyHealth>(name + "/BarCanvas/Bar/HealthBar"), "HpText", Get<Text>(name + "/BarCanvas/Bar/HpText"));
        }
        for (int n = 1; n <= 6; n++)
        {
            Wire(Get<EnemyHealth>("Warchief/BarCanvas/Bar/HealthBar"), "Skeletton" + n, Find("Skeleton" + n));
        }
        // The bear uses BearSelect in place of Selected, but it shares the heroes' switch and
        // selection wiring.
        Wire(Get<MouseManager>("Bear"), "SwitchObject", switchButton, "selectedObject", carr);
        Wire(Get<BearSelect>("Bear"), "BearObject", Find("Bear"), "HexSelectionField", Find("Bear/Hex"));

        GameObject soldier = Find("Soldier");
        Wire(soldier.GetComponent<MouseManager>(), "SwitchObject", switchButton, "selectedObject", carr);
        Wire(soldier.GetComponent<Selected>(), "VikingObject", soldier, "HexSelectionField", Find("Soldier/Hex"));
        Wire(soldier.GetComponent<UnitAI>(), "getObjectSelected", soldier, "AttackCD", Get<Image>("Soldier/BarCanvas/Bar/AttackCD"));
        Wire(Get<Health>("Soldier/BarCanvas/Bar/HealthBar"), "HpText", Get<Text>("Soldier/BarCanvas/Bar/HpText"));
    }

    void WireUI()
    {
        GameObject carr = Find("Carr");
        GameObject inventoryButton = Find("Canvas/InventoryButton");
        GameObject lockButton = Find("Canvas/LockButton");
        // Alternating role names and hero objects. It is reused as field pairs in two Wire calls
        // and read back by index 2i and 2i+1 further down, so its order must follow Heroes.
        object[] heroes = { "Dark", carr, "Woman", Find("Maer"), "Bright", Find("Sveinn"), "Brown", Find("Ingvi") };
        Wire(Get<SwitchCharButton>("Canvas/SwitchButton"), heroes.Concat(new object[] { "MouseManagerObjectSwitchCharButtonScript", carr,
             "CurrentMain", carr, "OpenCloseObject", inventoryButton, "LockObject", lockButton }).ToArray());
        Wire(lockButton.GetComponent<LockSelecktion>(), "MouseManagerObjectLockSelektionScript", carr,
             "LockOpen", Find("Canvas/LockButton/LockOpen"), "LockClosed", Find("Canvas/LockButton/LockClosed"));
        Wire(Get<StopFollowMainChar>("Canvas/StopFollowButton"), "MouseManagerObjectStopFollowScript", carr,
             "xImageStopFollowScript", Find("Canvas/StopFollowButton/StopFollowX"));
        Wire(Get<IgnoreEnemysButton>("Canvas/IgnoreButton"), "DarkIgnoreEnemys", carr, "WomanIgnoreEnemys", Find("Maer"),
             "BrightIgnoreEnemys", Find("Sveinn"), "BrownIgnoreEnemys", Find("Ingvi"), "MouseManagerObjectIgnoEnemyScript", carr,
             "xImage", Find("Canvas/IgnoreButton/IgnoreX"));
        Wire(Get<OpenCloseControlls>("Canvas/MenuButton"), "Button1", Find("Canvas/SwitchButton"), "Button2", lockButton,
             "Button3", Find("Canvas/StopFollowButton"), "Button4", Find("Canvas/IgnoreButton"), "Button5", inventoryButton,
             "MouseManagerObjectOpenCloseScript", carr);
        // The inventory button opens the panels in the order Carr, Sveinn, Ingvi, Maer, then the
        // frame.
        Wire(inventoryButton.GetComponent<OpenCloseControlls>(), heroes.Concat(new object[] { "Button1", Find("Canvas/CarrPanel"),
             "Button2", Find("Canvas/SveinnPanel"), "Button3", Find("Canvas/IngviPanel"), "Button4", Find("Canvas/MaerPanel"),
             "Button5", Find("Canvas/InventoryFrame"), "MouseManagerObjectOpenCloseScript", carr, "LockObject", lockButton }).ToArray());

        foreach (string hero in Heroes)
        {
            string panel = "Canvas/" + hero + "Panel/";
            for (int i = 0; i < 12; i++)
            {
                // Each ItemSlots gets the Image on its own slot object.
                Wire(Get<ItemSlots>(panel + "Slot" + i), "Image", Get<Image>(panel + "Slot" + i));
                if (i < 9)
                {
                    Wire(Get<ItemSwap>(panel + "Slot" + i), "MouseManagerObjectItemSwapScript", carr, "InventoryObject", Find("Canvas/" + hero + "Inventory"));
                }
            }
            Wire(Get<CloseInv>(panel + "CloseButton"), "OpenCloseObject", inventoryButton);
            Wire(Get<InstantiateItemButton>(panel + "DropButton"), "InstantiateItemObject", Find(panel + "DropButton"));
            // Drops appear at the hero's transform, and each item asset is paired with its prefab
            // under matching field names.
            Wire(Get<InstantiateItem>(panel + "DropButton"), "MouseManagerObjectInstantiateScript", carr, "TransformPos", Find(hero).transform,
                 "Potion", items["Potion"], "PotionObj", prefabs["Potion"], "SwordOfTruth", items["Swordof1000Truths"], "SwordOfTruthObj", prefabs["Swordof1000Truths"],
                 "MainhandSword", items["NormalSwordMain"], "MainhandSwordObj", prefabs["NormalSwordMain"],
                 "OffhandSword", items["NormalSwordOff"], "OffhandSwordObj", prefabs["NormalSwordOff"],
                 "MainhandAxe", items["NormalAxeMain"], "MainhandAxeObj", prefabs["NormalAxeMain"],
                 "OffhandAxe", items["NormalAxeOff"], "OffhandAxeObj", prefabs["NormalAxeOff"],
                 "RomansAmulet", items["RomansAmulet"], "RomansAmuletObj", prefabs["RomansAmulet"],
                 "RichardsDeath", items["RichardsDeath"], "RichardsDeathObj", prefabs["RichardsDeath"],
                 "OldShieldOfAKnight", items["OldShieldOfAKnight"], "OldShieldOfAKnightObj", prefabs["OldShieldOfAKnight"],
                 "AxeOfDecay", items["AxeOfDecay"], "AxeOfDecayObj", prefabs["AxeOfDecay"]);
        }

        // A single list of fields is shared by the three quick buttons; the role entries are
        // appended once below.
        var quickFields = new List<object> { "MouseManagerObjectQuickbarActionScript", carr, "DefaultImage", new Sprite { name = "EmptySlot" },
                                             "Healpotion", items["Potion"], "StrenghtPotion", items["StrenghtPotion"], "AxeOfDecay", items["AxeOfDecay"] };
        for (int i = 0; i < Heroes.Length; i++)
        {
            // For example, i = 1 gives role "Woman" and hero "Maer", which yields the fields
            // Woman, WomanHealth, WomanSwirl, WomanInventary and WomanFieryWeapon.
            string role = (string)heroes[2 * i], hero = ((GameObject)heroes[2 * i + 1]).name;
            quickFields.AddRange(new object[] { role, Find(hero), role + "Health", Find(hero + "/BarCanvas/Bar/HealthBar"), role + "Swirl", Find(hero + "/Swirl"),
                                                role + "Inventary", Find("Canvas/" + hero + "Inventory"), role + "FieryWeapon", Find(hero + "/FieryWeapon") });
        }
        for (int i = 1; i <= 3; i++)
        {
            // ToArray makes a new array on each call, but all three buttons receive the same
            // objects.
            Wire(Get<QuickbarAction>("Canvas/Quick" + i), quickFields.ToArray());
        }
        Wire(Get<NotMoveToButton>("Canvas/RotateLeft"), "MouseManagerObject", carr);
        Wire(Get<NotMoveToButton>("Canvas/RotateRight"), "MouseManagerObject", carr);

        var tutorialFields = new List<object> { "HintBoxTutorialScript", Find("Canvas/TutorialHint"), "HintBoxTutorialScriptText", Find("Canvas/TutorialHint/TutorialHintText"),
                                                "HintTextTutorialScript", Get<Text>("Canvas/TutorialHint/TutorialHintText"), "Marker", Find("Canvas/Marker") };
        for (int i = 1; i <= 17; i++)
        {
            tutorialFields.AddRange(new object[] { "Marker" + i, Find("Canvas/Marker" + i) });
        }
        foreach (string bubble in Bubbles)
        {
            // Each bubble contributes its object and the Text on its child, for example DarkSpeech
            // and DarkSpeechText.
            tutorialFields.AddRange(new object[] { bubble, Find("Canvas/" + bubble), bubble + "Text", Get<Text>("Canvas/" + bubble + "/" + bubble + "Text") });
        }
        Wire(Get<TutorialMessages>("Canvas/Tutorial"), tutorialFields.ToArray());
        Wire(Get<TutorialVoids>("Canvas/Tutorial"), "TutorialObj", Find("Canvas/Tutorial"));
        // The dialogue is linked to the Tutorial object and to the Warchief's health bar.
        Wire(Get<DialogueFirstUndead>("Canvas/Dialogue"), "BubblesObj", Find("Canvas/Tutorial"), "WarchievHealthObj", Find("Warchief/BarCanvas/Bar/HealthBar"));
    }

    GameObject Make(string name, GameObject parent, float x = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the local position set below relative to the parent.
            go.transform.SetParent(parent.transform, false);
        }
        // y is always 0 here; callers that need height set it afterwards.
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        // The key is built from the real transform chain, so it matches the parent's own key
        // whenever the parent was also made here.
        named[parent == null ? name : Path(parent) + "/" + name] = go;
        return go;
    }

    static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        // Walks up recursively; for example, Bar under BarCanvas under Carr gives
        // "Carr/BarCanvas/Bar".
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }

    static BoxCollider Box(GameObject go, float width, float height, float depth, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // Centring at half height makes the box run from the pivot upward. A height of 2 gives a
        // centre at y 1 and a span from 0 to 2.
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Sets the named fields, public or private, as Unity's inspector does: name, value, name, value...
    /// </summary>
    static T Wire<T>(T component, params object[] fields)
    {
        // Arguments come in name-value pairs. An odd count throws IndexOutOfRangeException on the
        // last name, and a non-string name fails the cast.
        for (int i = 0; i < fields.Length; i += 2)
        {
            // The lookup uses the component's runtime type. A name it doesn't find returns null,
            // so SetValue throws; a value of the wrong type makes SetValue throw
            // ArgumentException.
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                     .SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
