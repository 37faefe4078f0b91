/*
 * Plays the demo game through typed commands and checks the printed screen or the scene objects
 * for what the story zones, the map zones and the tutorial set off. Each test runs on a new game
 * from Play. Do returns the screen after its last command, and WalkTo taps the ground and waits
 * until the selected hero stops. The wait lengths place each check after the line or hint it looks
 * for appears.
 */
using System.Linq;
using Xunit;

/// <summary>
/// What walking into the story and map zones sets off, and the tutorial's steps.
/// </summary>
public class StoryTests : Play
{
    [Fact]
    public void Scene1AndScene2PlayTheirLinesInOrderEachOnce()
    {
        // Carr only starts walking after 16 s of play.
        Do("press stopfollow", "wait 16");
        string screen = WalkTo("Carr", 0, 13.5f);

        Assert.Contains("ui BrightSpeechText: Wait, is he .... dead?!", screen);
        Assert.Contains("ui DarkSpeechText: As you already said, this island is goddamn cursed.", Do("wait 5"));
        Assert.Contains("ui DarkSpeechText: The bear seems not to be alive aswell and they're probably not alone", Do("wait 6.5"));
        // Leaving the zone and entering it again must not replay the lines.
        WalkTo("Carr", 0, 8);
        WalkTo("Carr", 0, 13.5f);
        Assert.DoesNotContain("SpeechText", Do("wait 7"));

        // Carr reaches the Scene2 zone at (20, 23) by way of (10, 16).
        WalkTo("Carr", 10, 16);
        screen = WalkTo("Carr", 20, 23);

        Assert.Contains("ui RomanScreamText: Aaah, finally. i have waited for you.", screen);
        Assert.Contains("ui RomanScreamText: Carr, do you remember how you and your father invaded this island before?", Do("wait 10"));
        Assert.Contains("ui RomanScreamText: This time you won't return.", Do("wait 10"));
        Assert.Contains("ui DarkSpeechText: Ro..Roman, is that you?", Do("wait 8"));
        // Once the last line has passed, no speech or scream text is left on the screen.
        screen = Do("wait 8");
        Assert.DoesNotContain("ScreamText", screen);
        Assert.DoesNotContain("SpeechText", screen);
    }

    [Fact]
    public void MapTriggersWakeTheSpawnsShowTheDropHintOnceAndCarrTurnsOnTheSea()
    {
        // One switch selects Maer; WalkTo asserts that the walking hero is the selected one.
        Do("press stopfollow", "press switch", "wait 0.1");
        WalkTo("Maer", 12, 2);
        WalkTo("Maer", 19, 2);
        WalkTo("Maer", 26, 2);
        // Maer really got to the east side, so the sea sound staying off there is a real check.
        Assert.True(Position("Maer").x > 24);
        Assert.False(Find("Main Camera/SeaSound").activeSelf);

        // Three more switches select Carr again.
        Do("press switch", "press switch", "press switch", "wait 0.1");
        WalkTo("Carr", 8, 0);
        WalkTo("Carr", 15, -2);
        // Range(1, 15) covers Spawn1 to Spawn15.
        Assert.All(Enumerable.Range(1, 15), i => Assert.True(Find("Spawn" + i).activeSelf));

        WalkTo("Carr", 12, 6);
        string screen = WalkTo("Carr", 11, 10.5f);
        Assert.Contains("ui HintText: Oh, look! A better Weapon. Lets drop your old one to collect it.", screen);
        // Range(1, 10) covers DropTutorial1 to DropTutorial10.
        Assert.All(Enumerable.Range(1, 10), i => Assert.True(Find("Canvas/DropTutorial" + i).activeSelf));

        // After a drop, entering the zone again must not bring back the drop hint.
        Do("press inventory", "press drop", "press close");
        WalkTo("Carr", 11, 6);
        WalkTo("Carr", 11, 10.5f);
        Assert.False(Find("Canvas/DropTutorial1").activeSelf);

        WalkTo("Carr", 18, 7);
        Assert.Contains(" sound SeaSound", WalkTo("Carr", 26, 6));
    }

    [Fact]
    public void TheTutorialLeadsFromMovingToLockingPotionsAndSwapping()
    {
        // Do with no commands only shows the screen.
        Assert.Contains("ui BrightSpeechText: I hope you'll find what you are looking for on this cursed damn island.", Do());
        Assert.DoesNotContain("TutorialHintText", Do());

        string screen = Do("wait 8");
        Assert.Contains("ui DarkSpeechText: Be sure about that, brother.", screen);
        Assert.Contains("ui TutorialHintText: Tab marked character and tab again somewhere on the ground to move.", screen);
        // The newline matches Marker alone, not Marker2 or later.
        Assert.Contains("ui Marker\n", screen);

        screen = Do("wait 15");
        Assert.Contains("ui TutorialHintText: Lock your char to avoid unintentional deselection.", screen);
        Assert.Contains("ui Marker2", screen);
        // Only Marker1 must be gone; the newline keeps Marker10 to Marker17 from matching.
        Assert.DoesNotContain("ui Marker1\n", screen);

        screen = Do("press lock");
        Assert.Contains("ui TutorialHintText: For now you should unlock again.", screen);
        Assert.DoesNotContain("ui Marker2", screen);

        screen = Do("wait 5.1");
        Assert.Contains("ui TutorialHintText: Use 'Stop attack', 'Stop following' or 'Switch charackter' Buttons, to make tactical positioning.", screen);
        Assert.Contains("ui Marker5", screen);

        screen = Do("wait 25");
        Assert.Contains("ui TutorialHintText: Use heal potions from the quick action bar to heal the selected char.", screen);
        Assert.Contains("ui Marker6", screen);

        screen = Do("press quick 1");
        Assert.Contains("ui TutorialHintText: put some new potions to your quickslot's, by tabbing them and tabbing again to the correct position.", screen);
        // Range(7, 11) covers Marker7 to Marker17.
        Assert.All(Enumerable.Range(7, 11), i => Assert.True(Find("Canvas/Marker" + i).activeSelf));
        Assert.DoesNotContain("ui Marker6", screen);

        screen = Do("press inventory", "press slot 6", "wait 10");
        Assert.DoesNotContain("TutorialHintText", screen);
        // Range(2, 16) covers Marker2 to Marker17, all hidden at the end.
        Assert.All(Enumerable.Range(2, 16), i => Assert.False(Find("Canvas/Marker" + i).activeSelf));
    }
}
