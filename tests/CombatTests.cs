/*
 * Drives scripted fights in the demo scene and checks the numbers the scripts keep: enemy and hero
 * health, who attacks whom, cooldowns, the warchief's stages and dialogue, and the patrols. Each
 * test sends text commands to Do and searches the screen text it returns. Health fields are set
 * directly to skip long fights, so the frames that follow act on the new value. The assertion
 * after a WaitUntil rechecks its condition, so a limit that runs out fails there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Fights between heroes and enemies, health and its bars, the warchief's stages, and the soldier,
/// guard and creature that act on their own.
/// </summary>
public class CombatTests : Play
{
    /// <summary>
    /// Carr's health sits on the bar object under BarCanvas, not on Carr, so tests reach it by that
    /// path; HealthOf does the same for enemies.
    /// </summary>
    Health CarrsHealth { get { return Get<Health>("Carr/BarCanvas/Bar/HealthBar"); } }

    EnemyHealth HealthOf(string enemy)
    {
        return Get<EnemyHealth>(enemy + "/BarCanvas/Bar/HealthBar");
    }

    [Fact]
    public void AHeroInRangeHitsTheEnemyUntilItDiesAndIsRemoved()
    {
        EnemyHealth bear = HealthOf("Bear");
        Do("press stopfollow");
        WalkTo("Carr", 0, 18);
        Do("wait 4");

        // 2200 is the bear's full health, as its bar text shows in the bar test, so any hit lowers
        // it.
        Assert.True(bear.enemyHealth < 2200);
        Assert.Equal(bear.gameObject, Get<UnitAI>("Carr").attackedEnemy);

        // A low value shortens the fight, leaving 2.5 seconds for the remaining hits.
        bear.enemyHealth = 20;
        WaitUntil(() => bear.isDeadEnemyHealth, 2.5f);

        Assert.True(bear.isDeadEnemyHealth);
        Assert.True(Get<Animation>("Bear").IsPlaying("Arm_bear|dead_1"));
        // After death the bear plays its dead animation and is gone within one more second.
        Do("wait 1");
        Assert.True(Find("Bear") == null);
    }

    [Fact]
    public void AnEnemyChasesAndHitsAHeroThatDiesAndIsThenLeftAlone()
    {
        Do("press stopfollow");
        WalkTo("Carr", -11, 8.6f);
        Vector3 villager = Position("Villager");
        Do("wait 1");
        // The villager covers 1.4 to 1.5 units in the first second, then closes on Carr by more
        // than one unit compared with its start.
        Assert.InRange(Flat(Position("Villager"), villager), 1.4f, 1.5f);
        Do("wait 2");

        Assert.True(Flat(Position("Villager"), Position("Carr")) < Flat(villager, Position("Carr")) - 1);
        Do("wait 4");
        Assert.True(CarrsHealth.health < 1100);

        // Health 1 makes the next hit fatal; 2.1 seconds leaves room for it and for the HasDied
        // flag.
        CarrsHealth.health = 1;
        Do("wait 2.1");

        Assert.True(Get<Animator>("Carr").GetBool("HasDied"));
        // Once Carr is dead the villager's target moves off him, and five seconds later his object
        // is removed.
        Assert.NotEqual(CarrsHealth.gameObject, Get<EnemyAI>("Villager").attackedUnit);
        Do("wait 5");
        Assert.True(Find("Carr") == null);
    }

    [Fact]
    public void AfterAKillAnEnemyWaitsOutItsCooldownBeforeTheNextHit()
    {
        EnemyAI bear = Get<EnemyAI>("Bear");
        Do("press ignore", "tap 0 18");
        // EnemyAttackReady turning false marks the bear's first hit, so its cooldown is already
        // running when Carr is set to die.
        WaitUntil(() => !bear.EnemyAttackReady, 20);
        CarrsHealth.health = 1;
        WaitUntil(() => CarrsHealth.isDeadPlayerHealth, 5);
        Health[] others = { Get<Health>("Maer/BarCanvas/Bar/HealthBar"), Get<Health>("Sveinn/BarCanvas/Bar/HealthBar"), Get<Health>("Ingvi/BarCanvas/Bar/HealthBar") };

        // No companion is hurt 3.7 seconds after Carr's death but one is by 4.3, so the bear's
        // next hit must land in that window.
        Do("wait 3.7");
        Assert.All(others, h => Assert.Equal(h.maxHealth, h.health));
        Do("wait 0.6");
        Assert.Contains(others, h => h.health < h.maxHealth);
    }

    [Fact]
    public void AMoveOrderInAFightSuspendsItForThreeAndAHalfSeconds()
    {
        UnitAI carr = Get<UnitAI>("Carr");
        Do("press stopfollow");
        WalkTo("Carr", 0, 18);
        Do("wait 3");

        // A tap during the fight sets escapingCombat at once; it still holds at 3.3 seconds and is
        // gone by 3.5, while Carr has walked back below z 16.
        Do("tap 0 14");
        Assert.True(carr.escapingCombat);
        Do("wait 3.3");
        Assert.True(carr.escapingCombat);
        Assert.True(Position("Carr").z < 16);
        Do("wait 0.2");
        Assert.False(carr.escapingCombat);
    }

    [Fact]
    public void BarsShowHealthAndFillRegenerateAndFaceTheCamera()
    {
        Health carr = CarrsHealth;
        Assert.Equal("1100 / 1100", Get<Text>("Carr/BarCanvas/Bar/HpText").text);
        Assert.Equal("2200 / 2200", Get<Text>("Bear/BarCanvas/Bar/HpText").text);

        carr.health = 550;
        Do("wait 1.6");

        // Carr regains 3 per second by the info panel, yet after 1.6 seconds the text shows 553:
        // one step of 3 from 550. The bear's 1102 is likewise one step of 2 in 1.1 seconds.
        Assert.Equal("553 / 1100", Get<Text>("Carr/BarCanvas/Bar/HpText").text);
        Assert.Equal(553f / 1100, Get<Image>("Carr/BarCanvas/Bar/HealthBar").fillAmount, 3);
        // Equal forward vectors mean the bar canvas faces the way the camera looks.
        Assert.Equal(Find("Main Camera").transform.forward.ToString(), Find("Carr/BarCanvas").transform.forward.ToString());

        HealthOf("Bear").enemyHealth = 1100;
        Do("wait 1.1");
        Assert.Equal(1102f / 2200, Get<Image>("Bear/BarCanvas/Bar/HealthBar").fillAmount, 3);
    }

    [Fact]
    public void TheWarchiefsHitsHealIt()
    {
        EnemyHealth warchief = HealthOf("Warchief");
        Do("press ignore", "press stopfollow");
        WalkTo("Carr", 10, 14);
        WalkTo("Carr", 19, 28);
        // Health is set below full so healing can show; a hit on Carr should raise it by 63, and
        // the range allows up to 5 more.
        warchief.enemyHealth = 3500;
        WaitUntil(() => CarrsHealth.health < 1100, 4);

        Assert.True(CarrsHealth.health < 1100);
        Assert.InRange(warchief.enemyHealth - 3500, 63, 63 + 5);
    }

    [Fact]
    public void TheWarchiefRaisesSkeletonsAtEachStageAndDyingPlaysItsDialogueInOrder()
    {
        EnemyHealth warchief = HealthOf("Warchief");
        // 2900 crosses the first stage: skeletons 1 to 3 rise with the scream, while 4 stays
        // inactive until health falls to 1400.
        warchief.enemyHealth = 2900;
        string screen = Do("wait 0.1");

        Assert.All(new[] { 1, 2, 3 }, i => Assert.True(Find("Skeleton" + i).activeSelf));
        Assert.False(Find("Skeleton4").activeSelf);
        Assert.Contains("ui RomanScreamText: RISE, AND GET YOU'R REVENGE!!", screen);

        warchief.enemyHealth = 1400;
        screen = Do("wait 0.1");

        Assert.All(new[] { 4, 5, 6 }, i => Assert.True(Find("Skeleton" + i).activeSelf));
        Assert.Contains("ui RomanScreamText: VENGANCE!!!", screen);

        // 150 starts the death dialogue; each wait is the gap before the next line, and 8 seconds
        // after the last one no dark speech remains.
        warchief.enemyHealth = 150;
        Assert.Contains("ui RomanTalkText: The trade ... you ... you broke your .. prm .. mise .....  .", Do("wait 0.1"));
        Assert.Contains("ui BrownSpeechText: Damn Carr, you really pissed him off", Do("wait 10"));
        Assert.Contains("ui DarkSpeechText: Yes, when i first met him he was a weakling. He must have made a pact.", Do("wait 8"));
        Assert.Contains("ui BrightScreamText: A pact only th get his vengance? Brother, what happened here?", Do("wait 8"));
        Assert.Contains("ui DarkSpeechText: Our father and i .. we weren't the good guys back then. We have to go on, we don't have time for that.", Do("wait 10"));
        Assert.DoesNotContain("ui DarkSpeechText", Do("wait 8"));
    }

    [Fact]
    public void TheSoldierWalksItsSpotsInOrderAndFightsAnEnemyThatComesNear()
    {
        UnitAI soldier = Get<UnitAI>("Soldier");
        // The soldier stands at spot 1 after 3 seconds and is there again after 23.
        Do("wait 3");
        Assert.True(Flat(Position("Soldier"), soldier.MoveSpots[1].position) < 0.5f);

        Do("wait 20");
        Assert.True(Flat(Position("Soldier"), soldier.MoveSpots[1].position) < 0.5f);

        Do("wait 15");
        // By 38 seconds the soldier has crossed to positive z and targets the villager; 5 seconds
        // later the villager's health is below 470.
        Assert.True(Position("Soldier").z > 0);
        Assert.Equal(HealthOf("Villager").gameObject, soldier.attackedEnemy);
        Do("wait 5");
        Assert.True(HealthOf("Villager").enemyHealth < 470);
    }

    [Fact]
    public void TheGuardPatrolsAndRemovesAUnitItBeatsAndTheCreatureChasesTheSoldier()
    {
        Vector3 creature = Position("Creature");
        Vector3 guard = Position("Guard");
        Do("wait 0.5");
        // The creature stays put for half a second but is within one unit of the soldier at 3
        // seconds, while the guard has left its start.
        Assert.Equal(creature.ToString(), Position("Creature").ToString());
        Do("wait 2.5");
        Assert.True(Flat(Position("Creature"), Position("Soldier")) < 1);
        Assert.NotEqual(guard.ToString(), Position("Guard").ToString());

        Do("press stopfollow");
        WalkTo("Carr", 12, 4);
        // Walking onto the guard's current spot starts the fight; at health 20 the guard beats
        // Carr and he is removed within 4 seconds.
        WalkOver("Carr", Position("Guard").x, Position("Guard").z);
        Do("wait 2");
        Assert.True(CarrsHealth.health < 1100);

        CarrsHealth.health = 20;
        Do("wait 4");
        Assert.True(Find("Carr") == null);
    }
}
