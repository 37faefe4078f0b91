/*
 * Checks the inventory through Carr's Inventory component, whose items array holds an Item or null
 * per slot, together with the UI text Do returns and the objects left in the scene. Slot presses
 * select, swap or move items; drop puts the selected item back into the world as a clone; quick
 * presses use slots 6 to 8. Carr starts with NormalAxeMain in slot 0 and a Potion in slot 6, and
 * pickups lie at fixed x, z spots reached with WalkTo and WalkOver.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, the inventory panel, pickups, swapping, dropping, gear, the info panel and the quick
/// bar, and the inventory rules they rest on.
/// </summary>
public class InventoryTests : Play
{
    /// <summary>
    /// The inventory lives on the canvas, not on Carr.
    /// </summary>
    Inventory Carrs { get { return Get<Inventory>("Canvas/CarrInventory"); } }

    static string Name(Item item)
    {
        // An empty slot yields null, so comparisons with a name simply fail.
        return item == null ? null : item.name;
    }

    [Fact]
    public void MenuHidesAndShowsTheButtonsAndInventoryOpensOnlyTheSelectedHerosPanel()
    {
        string[] buttons = { "SwitchButton", "LockButton", "StopFollowButton", "IgnoreButton", "InventoryButton" };
        // Hiding the menu hides all five buttons, and the inventory press then reports that it is
        // not shown.
        string screen = Do("press menu");

        Assert.All(buttons, b => Assert.False(Find("Canvas/" + b).activeSelf));
        Assert.Contains("inventory is not shown", Do("press inventory"));

        Do("press menu");
        Assert.All(buttons, b => Assert.True(Find("Canvas/" + b).activeSelf));

        // -1.5, -1 selects Sveinn; only his panel opens, and the open inventory locks the
        // selection until close.
        Do("wait 2", "tap -1.5 -1", "press inventory");

        Assert.Equal(new[] { "SveinnPanel" }, DemoScene.Heroes.Select(h => Find("Canvas/" + h + "Panel")).Where(p => p.activeSelf).Select(p => p.name));
        Assert.True(Get<MouseManager>("Carr").selectionLocked);

        Do("press close");

        Assert.All(DemoScene.Heroes, h => Assert.False(Find("Canvas/" + h + "Panel").activeSelf));
        Assert.False(Get<MouseManager>("Carr").selectionLocked);
    }

    [Fact]
    public void WalkingOntoAPotionStoresItButAFullMainHandLeavesTheWeapon()
    {
        Do("press stopfollow");
        WalkOver("Carr", 3, 3);

        // The potion goes into slot 1, next to the axe in slot 0, and its world object is removed.
        Assert.Equal("Potion", Name(Carrs.items[1]));
        Assert.True(Find("Potion1") == null);

        // The sword at -3, 6 needs the main hand, which the axe holds, so it stays in the world
        // with a hint.
        string screen = WalkOver("Carr", -3, 6);

        Assert.Contains("ui HintText: Main hand already is eqiped", screen);
        Assert.False(Find("NormalSwordMain1") == null);
        Assert.DoesNotContain(Carrs.items, i => Name(i) == "NormalSwordMain");
    }

    [Fact]
    public void AnOffHandWeaponWithTheOffHandFullIsLeftWithAHint()
    {
        Do("press stopfollow");
        WalkOver("Carr", -3, 4);
        // The item at -3, 4 fills the off hand, so the shield at -4, 4 is refused; its hint still
        // shows after 5 seconds and is gone by 6.
        Assert.True(Get<UnitAI>("Carr").OffhandFull);

        string screen = WalkOver("Carr", -4, 4);

        Assert.Contains("ui HintText: Off hand already is equiped", screen);
        Assert.False(Find("OldShieldOfAKnight1") == null);
        Assert.Contains("ui HintText", Do("wait 5"));
        Assert.DoesNotContain("ui HintText", Do("wait 1"));
    }

    [Fact]
    public void AFullInventoryLeavesAPickupInTheWorldButOnceASlotIsFreeItIsTaken()
    {
        Do("press stopfollow");
        WalkTo("Carr", 1, 4);
        WalkTo("Carr", 9, 3);
        WalkTo("Carr", 2, 5);
        WalkTo("Carr", 9, 5);

        // These walks fill slots 0 to 8, so NormalSwordOff1 stays; dropping slot 1 frees a place
        // and the sword is taken into it.
        Assert.All(Carrs.items.Take(9), Assert.NotNull);
        Assert.False(Find("NormalSwordOff1") == null);

        Do("press inventory", "press slot 1", "press drop", "press close");
        WalkTo("Carr", 3, 5);

        Assert.Equal("NormalSwordOff", Name(Carrs.items[1]));
        Assert.True(Find("NormalSwordOff1") == null);
    }

    [Fact]
    public void TwoSlotPressesSwapItemsAndAnItemPressedOntoAnEmptySlotMoves()
    {
        // Slot 0 then 6 swaps the axe and the potion; after reopening, 6 then 3 moves the axe into
        // empty slot 3 and leaves 6 null.
        Do("press inventory", "press slot 0", "press slot 6");

        Assert.Equal("Potion", Name(Carrs.items[0]));
        Assert.Equal("NormalAxeMain", Name(Carrs.items[6]));

        Do("press close", "press inventory", "press slot 6", "press slot 3");

        Assert.Equal("NormalAxeMain", Name(Carrs.items[3]));
        Assert.Null(Carrs.items[6]);
    }

    [Fact]
    public void DropPutsTheItemBesideTheHeroEmptiesTheSlotAndHidesTheDropTutorial()
    {
        WalkTo("Carr", 0, 9);
        WalkTo("Carr", 11, 10);
        // Walking to 11, 10 shows the first drop tutorial; any drop hides all ten.
        Assert.True(Find("Canvas/DropTutorial1").activeSelf);
        Vector3 carr = Position("Carr");

        string screen = Do("press inventory", "press slot 0", "press drop");

        Transform axe = Object.FindObjectsOfType<ItemHolder>().Single(i => i.name == "NormalAxeMain(Clone)").transform;
        // The clone appears 0.5 to 1.5 along x and 0.2 to 1.5 along z from Carr.
        Assert.InRange(axe.position.x - carr.x, 0.5f, 1.5f);
        Assert.InRange(axe.position.z - carr.z, 0.2f, 1.5f);
        Assert.Null(Carrs.items[0]);
        Assert.DoesNotContain("ui Slot0 ", screen);
        Assert.All(Enumerable.Range(1, 10), i => Assert.False(Find("Canvas/DropTutorial" + i).activeSelf));

        // A drop with nothing selected does nothing; then the potion moves from 6 into the empty
        // slot 0, is selected again and dropped, with no errors logged.
        Do("press drop", "press slot 6", "press slot 0", "press slot 0", "press drop");

        Assert.Equal("", Errors);
        Assert.Null(Carrs.items[0]);
        Assert.Contains(Object.FindObjectsOfType<ItemHolder>(), i => i.name == "Potion(Clone)");
    }

    [Fact]
    public void DroppingAnItemTheDropButtonDoesNotKnowLeavesItInItsSlot()
    {
        // Dropping the strength potion picked up at 3, 5 logs the null-instantiate error, so the
        // error is expected; the potion stays in slot 1 and no clone appears.
        expectErrors = true;
        Do("press stopfollow");
        WalkOver("Carr", 3, 5);

        Do("press inventory", "press slot 1", "press drop");

        Assert.Contains("The Object you want to instantiate is null", Errors);
        Assert.Equal("StrenghtPotion", Name(Carrs.items[1]));
        Assert.DoesNotContain(Object.FindObjectsOfType<ItemHolder>(), i => i.name.Contains("Clone"));
    }

    [Fact]
    public void GearRaisesDamageOrHealthAndShowsItsSkinWhileCarried()
    {
        UnitAI carr = Get<UnitAI>("Carr");
        // The axe adds 15 to both bounds, 43 - 55 with it and 28 - 40 without, and its skin shows
        // only while carried.
        Assert.Equal((43, 55), (carr.MinAttackDamage, carr.MaxAttackDamage));
        Assert.True(Find("Carr/NormalAxeMainSkin").activeSelf);

        Do("press inventory", "press slot 0", "press drop", "press close");

        Assert.Equal((28, 40), (carr.MinAttackDamage, carr.MaxAttackDamage));
        Assert.False(Find("Carr/NormalAxeMainSkin").activeSelf);

        Do("press stopfollow");
        WalkOver("Carr", -4, 4);

        // The shield lifts max health from 1100 to 1280; the item at 5, 5 adds 60 more and one
        // point of regen, and the bar text follows.
        Assert.Equal(1280, carr.UnitMaxHealth);
        Assert.True(Find("Carr/OldShieldOfAKnightSkin").activeSelf);

        WalkTo("Carr", 5, 8);
        WalkOver("Carr", 5, 5);

        Assert.Equal(1340, carr.UnitMaxHealth);
        Assert.Equal(4, carr.UnitHealthRegen);
        Assert.Contains("/ 1340", Get<UnityEngine.UI.Text>("Carr/BarCanvas/Bar/HpText").text);
    }

    [Fact]
    public void TheInfoPanelShowsTheHeroOrTheSelectedItem()
    {
        string screen = Do("press inventory");

        Assert.Contains("ui NameText: Carr", screen);
        // The info panel shows Carr's stats until a slot is pressed, then that item's.
        Assert.Contains("ui StatsText: Damage: 43 - 55 / Health: 1100 / Healthregen/Sec: 3 / Move speed: 2", screen);

        screen = Do("press slot 6");

        Assert.Contains("ui NameText: Heal Potion", screen);
        Assert.Contains("ui StatsText: Heals unit for / 350 health", screen);
    }

    [Fact]
    public void TheQuickBarShowsSlotsSixToEightAndUsesTheirPotions()
    {
        Health health = Get<Health>("Carr/BarCanvas/Bar/HealthBar");
        UnitAI carr = Get<UnitAI>("Carr");
        // Quick 1 shows slot 6; its potion heals 350, from 500 to 850, empties the slot and shows
        // the swirl.
        Assert.Contains("ui Quick1 [Potion]", Do("wait 3"));
        health.health = 500;

        string screen = Do("press quick 1");

        Assert.Equal(850, health.health);
        Assert.Null(Carrs.items[6]);
        Assert.True(Find("Carr/Swirl").activeSelf);
        Assert.Contains("ui Quick1 [EmptySlot]", screen);
        // The swirl stays at least 2.78 seconds, even after the selection moves off Carr, and is
        // gone after 2.98.
        Do("tap 1.5 -1", "wait 2.78");
        Assert.NotEqual(Find("Carr"), Get<MouseManager>("Carr").selectedObject);
        Assert.True(Find("Carr/Swirl").activeSelf);
        Do("wait 0.2", "tap 0 1.5");
        Assert.False(Find("Carr/Swirl").activeSelf);

        Do("press stopfollow");
        WalkOver("Carr", 3, 5);
        // Moving the strength potion from slot 1 to 7 puts it on Quick 2; drinking it adds 5 to
        // both damage bounds.
        screen = Do("press inventory", "press slot 1", "press slot 7", "press close");
        Assert.Contains("ui Quick2 [StrenghtPotion]", screen);

        Do("press quick 2", "wait 1");

        Assert.Equal((48, 60), (carr.MinAttackDamage, carr.MaxAttackDamage));
        Assert.Null(Carrs.items[7]);
    }

    [Fact]
    public void AHealPotionAtFullHealthIsKept()
    {
        // At full health the heal potion stays in slot 6, health is unchanged and no swirl shows.
        Do("press quick 1");

        Assert.Equal("Potion", Name(Carrs.items[6]));
        Assert.Equal(1100, Get<Health>("Carr/BarCanvas/Bar/HealthBar").health);
        Assert.False(Find("Carr/Swirl").activeSelf);
    }

    [Fact]
    public void TheAxeOfDecaysActionAddsDamageAndDrainsHealthUntilPressedAgain()
    {
        UnitAI carr = Get<UnitAI>("Carr");
        Health health = Get<Health>("Carr/BarCanvas/Bar/HealthBar");
        Do("press stopfollow", "press inventory", "press slot 0", "press drop", "press close");
        WalkTo("Carr", 0, 9);
        WalkTo("Carr", -4, 9.5f);
        WalkOver("Carr", -4, 6);
        // With the axe dropped, the AxeOfDecay at -4, 6 adds 23 to the base 28; moving it to slot
        // 8 puts it on Quick 3.
        Assert.Equal(28 + 23, carr.MinAttackDamage);
        string screen = Do("press inventory", "press slot 0", "press slot 8", "press close");
        Assert.Contains("ui Quick3 [AxeOfDecay]", screen);

        float before = health.health;
        // Its action adds 57 more and drains health: 36 over 3 seconds, with the range allowing up
        // to 6 less. Pressing again takes the 57 off and stops the drain.
        Do("press quick 3");
        Assert.Equal(28 + 23 + 57, carr.MinAttackDamage);
        Assert.True(Find("Carr/FieryWeapon").activeSelf);
        Do("wait 3");
        Assert.InRange(before - health.health, 36 - 6, 36);

        Do("press quick 3", "wait 1");
        Assert.Equal(28 + 23, carr.MinAttackDamage);
        Assert.False(Find("Carr/FieryWeapon").activeSelf);
        float after = health.health;
        Do("wait 3");
        Assert.True(health.health >= after);

        before = health.health;
        // An odd number of presses leaves the action on, and selecting another hero does not move
        // it: the other stays full and Carr keeps draining.
        Do("press quick 3", "press quick 3", "press quick 3", "tap 1.5 -1", "wait 3");
        Health other = Get<Health>(Get<MouseManager>("Carr").selectedObject.name + "/BarCanvas/Bar/HealthBar");
        Assert.NotEqual(health, other);
        Assert.Equal(other.maxHealth, other.health);
        Assert.Equal(28 + 23 + 57, carr.MinAttackDamage);
        Assert.InRange(before - health.health, 36 - 6, 36);
    }
}
