/*
 * Checks how taps and buttons steer the heroes, read back through the MouseManager, UnitAI,
 * FollowMain, Main and SwitchCharButton fields and the positions of scene objects. Taps name a
 * world x and z; buttons are pressed, held or released by name. Carr starts as leader with Maer,
 * Sveinn and Ingvi following, and distances are compared with Flat.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Selecting and leading the heroes: taps, following, the leader switch, the lock, the stop-follow
/// and ignore buttons, the camera.
/// </summary>
public class HeroTests : Play
{
    /// <summary>
    /// Every hero has a MouseManager; Carr's is read as the one holding the selection.
    /// </summary>
    MouseManager Mouse { get { return Get<MouseManager>("Carr"); } }

    [Fact]
    public void TappingAHeroSelectsItAndShowsItsHexField()
    {
        // 1.5, -1 is where Maer stands at the start; 0, 24 is the bear.
        string screen = Do("tap 1.5 -1");

        Assert.Equal(Find("Maer"), Mouse.selectedObject);
        Assert.Contains("selected Maer", screen);
        Assert.True(Find("Maer/Hex").activeSelf);
        Assert.False(Find("Carr/Hex").activeSelf);

        Do("tap 0 24");

        Assert.Equal(Find("Bear"), Mouse.selectedEnemy);
        Assert.True(Find("Bear/Hex").activeSelf);
    }

    [Fact]
    public void TappingTheGroundSendsTheSelectedHeroThereAndItStopsWithinOneUnit()
    {
        Do("tap 0 6", "wait 1");

        // MoveAnim is set while walking and cleared once Carr stops, after which his z no longer
        // changes.
        Assert.True(Get<Animator>("Carr").GetBool("MoveAnim"));

        Do("wait 3");
        Vector3 stopped = Position("Carr");
        Do("wait 1");

        // The camera follows Carr while the finger is down, so the touch lands a little beyond z 6.
        Assert.InRange(Flat(stopped, new Vector3(0, 0, 6)), 0.9f, 1.01f);
        Assert.Equal(stopped.z, Position("Carr").z);
        Assert.False(Get<Animator>("Carr").GetBool("MoveAnim"));
    }

    [Fact]
    public void CompanionsFollowTheLeaderAndOneFarBehindIsPutBesideIt()
    {
        WalkTo("Carr", 8, 0);
        Do("wait 3");

        foreach (string companion in new[] { "Maer", "Sveinn", "Ingvi" })
        {
            // Followers settle between 1 and 3.6 units from the leader.
            Assert.InRange(Flat(Position(companion), Position("Carr")), 1, 3.6f);
        }

        Do("press stopfollow");
        WalkTo("Carr", 18, 0);
        WalkTo("Carr", 28, 0);
        // With following off the gap grows past 16; turning it on again puts each companion at a
        // fixed x, z offset from Carr: Maer at (1, -1), Sveinn at (1, 1), Ingvi at (-1, -1).
        Assert.True(Flat(Position("Maer"), Position("Carr")) > 16);
        Do("press stopfollow");

        Vector3 carr = Position("Carr");
        Assert.InRange(Flat(Position("Maer"), carr + new Vector3(1, 0, -1)), 0, 0.05f);
        Assert.InRange(Flat(Position("Sveinn"), carr + new Vector3(1, 0, 1)), 0, 0.05f);
        Assert.InRange(Flat(Position("Ingvi"), carr + new Vector3(-1, 0, -1)), 0, 0.05f);
    }

    [Fact]
    public void ACompanionSentFarAwayIsPutBesideTheWalkingLeaderAndStaysWithHim()
    {
        // Maer is selected and sent to 18, 9, then Carr is selected and sent to -2, 10; Maer ends
        // up beside the walking leader and still follows six seconds later.
        Do("wait 2.5", "tap 1.5 -1", "tap 18 9", "wait 4.5", "tap 0 3", "tap -2 10", "wait 6");

        Assert.InRange(Flat(Position("Carr"), new Vector3(-2, 0, 10)), 0, 1.2f);
        Assert.InRange(Flat(Position("Maer"), Position("Carr")), 1, 3.6f);
        Do("wait 6");
        Assert.InRange(Flat(Position("Maer"), Position("Carr")), 1, 3.6f);
    }

    [Fact]
    public void SwitchMakesTheNextHeroInSlotOrderTheLeaderAndSkipsARemovedOne()
    {
        Do("press switch", "wait 1");

        // Only the new leader's Main stays enabled, and the camera sits 10 behind it on z with no
        // x offset.
        Assert.Equal(Find("Maer"), Get<SwitchCharButton>("Canvas/SwitchButton").CurrentMain);
        Assert.Equal(new[] { "Maer" }, Object.FindObjectsOfType<Main>().Where(m => m.enabled).Select(m => m.name));
        Vector3 offset = Position("Main Camera") - Position("Maer");
        Assert.Equal(-10, offset.z, 2);
        Assert.Equal(0, offset.x, 2);

        // The 5.1 second wait lets unitDie take Sveinn out, so the next switch skips him for Ingvi
        // and the one after comes back to Carr.
        Get<UnitAI>("Sveinn").unitDie();
        string screen = Do("wait 5.1", "press switch", "wait 0.1");

        // The trailing space keeps longer names such as SveinnPanel from matching.
        Assert.DoesNotContain("Sveinn ", screen);
        Assert.Contains("leader Ingvi", screen);
        Do("press switch", "wait 0.1");
        Assert.Equal(Find("Carr"), Get<SwitchCharButton>("Canvas/SwitchButton").CurrentMain);
    }

    [Fact]
    public void LockKeepsTheSelectionAndSwapsTheLockIcons()
    {
        string screen = Do("wait 2", "press lock", "tap 1.5 -1");

        // The lock reaches every hero's MouseManager, so a tap on Maer leaves Carr selected until
        // the lock is pressed again.
        Assert.All(Object.FindObjectsOfType<MouseManager>(), m => Assert.True(m.selectionLocked));
        Assert.Equal(Find("Carr"), Mouse.selectedObject);
        Assert.Contains("ui LockClosed", screen);
        Assert.DoesNotContain("ui LockOpen", screen);

        screen = Do("press lock", "tap 1.5 -1");

        Assert.Equal(Find("Maer"), Mouse.selectedObject);
        Assert.Contains("ui LockOpen", screen);
    }

    [Fact]
    public void StopFollowKeepsTheCompanionsWhereTheyAreUntilPressedAgain()
    {
        Vector3 maer = Position("Maer");
        string screen = Do("press stopfollow");

        // Stop follow disables each FollowMain; Maer's z stays fixed while Carr walks, and grows
        // by more than 3 once it is pressed again.
        Assert.All(Object.FindObjectsOfType<FollowMain>(), f => Assert.False(f.enabled));
        Assert.Contains("ui StopFollowX", screen);

        WalkTo("Carr", 0, 8);
        Assert.Equal(maer.z, Position("Maer").z);

        screen = Do("press stopfollow", "wait 3");

        Assert.DoesNotContain("ui StopFollowX", screen);
        Assert.True(Position("Maer").z > maer.z + 3);
    }

    [Fact]
    public void IgnoreLeavesAnEnemyInRangeAloneUntilPressedAgain()
    {
        EnemyHealth bear = Get<EnemyHealth>("Bear/BarCanvas/Bar/HealthBar");
        string screen = Do("press ignore");
        Assert.Contains("ui IgnoreX", screen);

        WalkTo("Carr", 0, 18);
        Do("wait 6");

        // With ignore on, Carr comes within 6 of the bear and takes hits but deals none.
        Assert.True(Flat(Position("Carr"), Position("Bear")) < 6);
        Assert.True(Get<Health>("Carr/BarCanvas/Bar/HealthBar").health < 1100);
        Assert.Equal(2200, bear.enemyHealth);

        screen = Do("press ignore", "wait 4");

        Assert.DoesNotContain("ui IgnoreX", screen);
        Assert.True(bear.enemyHealth < 2200);
    }

    [Fact]
    public void PressingARotateButtonRightAfterATapLeavesTheHeroStanding()
    {
        // A rotate press right after the tap cancels the walk before Carr passes z 0.5.
        Do("tap 0 6", "press left");
        Vector3 standing = Position("Carr");
        Do("wait 1");

        Assert.False(Get<UnitAI>("Carr").isMoving);
        Assert.Equal(standing.z, Position("Carr").z);
        Assert.True(standing.z < 0.5f);
    }

    [Fact]
    public void TheCameraFollowsTheLeaderAndTurnsRoundIt()
    {
        WalkTo("Carr", 0, 6);
        Do("wait 1");
        Vector3 offset = Position("Main Camera") - Position("Carr");
        // The offset starts at (0, 8, -10); one left press turns it 30 degrees round Carr: x = -10
        // × sin 30° = -5, z = -10 × cos 30° = -8.66, height unchanged.
        Assert.Equal(new Vector3(0, 8, -10).ToString(), offset.ToString());

        Do("press left", "wait 1");
        offset = Position("Main Camera") - Position("Carr");
        Assert.Equal(new Vector3(-5, 8, -8.66f).ToString(), offset.ToString());

        // Holding keeps turning; after release the camera no longer moves.
        Do("hold left", "wait 0.1");
        Assert.NotEqual(offset.ToString(), (Position("Main Camera") - Position("Carr")).ToString());
        Do("release left", "wait 1");
        Vector3 turned = Position("Main Camera");
        Do("wait 1");
        Assert.Equal(turned.ToString(), Position("Main Camera").ToString());

        // Up and down change the camera's height and undo each other, compared to two decimals.
        Do("hold up", "release up", "wait 1");
        Assert.NotEqual(turned.y.ToString("F2"), Position("Main Camera").y.ToString("F2"));
        Do("hold down", "release down", "wait 1");
        Assert.Equal(turned.y.ToString("F2"), Position("Main Camera").y.ToString("F2"));
    }
}
