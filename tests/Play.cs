using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new demo game with the player's typed commands and reads the real objects or
/// the printed screen. An exception that a script logs fails the test, unless it expects one.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly Game game;
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter standardError = Console.Error;
    protected bool expectErrors;

    protected Play()
    {
        Console.SetError(errors);
        game = new Game();
    }

    public void Dispose()
    {
        Console.SetError(standardError);
        if (!expectErrors)
        {
            Assert.Equal("", errors.ToString());
        }
    }

    protected string Errors { get { return errors.ToString(); } }

    /// <summary>
    /// Plays the commands and returns the last screen.
    /// </summary>
    protected string Do(params string[] commands)
    {
        string screen = game.Show();
        foreach (string command in commands)
        {
            screen = game.Run(command);
        }
        return screen;
    }

    protected GameObject Find(string path)
    {
        return game.Find(path);
    }

    protected T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected Vector3 Position(string path)
    {
        return Find(path).transform.position;
    }

    protected static float Flat(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, 0, a.z - b.z).magnitude;
    }

    /// <summary>
    /// Lets the game run in steps of 0.1 s until done holds, for at most that many seconds.
    /// </summary>
    protected void WaitUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10) && !done(); i++)
        {
            Do("wait 0.1");
        }
    }

    /// <summary>
    /// Taps the ground a little beyond (x, z), as seen from the hero, so the hero walks over that
    /// point, and waits until it stops.
    /// </summary>
    protected string WalkOver(string hero, float x, float z)
    {
        Vector3 from = Position(hero);
        var to = new Vector3(x - from.x, 0, z - from.z);
        Vector3 beyond = new Vector3(x, 0, z) + to.normalized * 1.2f;
        return WalkTo(hero, beyond.x, beyond.z);
    }

    /// <summary>
    /// Taps the ground at (x, z) and waits until the selected hero stops, within 1 unit of it.
    /// </summary>
    protected string WalkTo(string hero, float x, float z)
    {
        Assert.Equal(Find(hero), Get<MouseManager>(hero).selectedObject);
        string screen = Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", x, z));
        Assert.DoesNotContain("not on the screen", screen);
        UnitAI walker = Get<UnitAI>(hero);
        for (int i = 0; i < 60 && walker.isMoving; i++)
        {
            screen = Do("wait 0.5");
        }
        return screen;
    }
}
