using System.Globalization;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

/// <summary>Drives the example's host as a user would, for the tests.</summary>
static class Play
{
    /// <summary>Starts on the menu, with the save folder in a new temporary folder.</summary>
    public static void Menu()
    {
        Menu(Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName()));
    }

    /// <summary>Starts on the menu with the save folder given.</summary>
    public static void Menu(string folder)
    {
        Application.persistentDataPath = folder;
        Host.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Do(c);
    }

    /// <summary>From the menu through character selection into the village, sc.</summary>
    public static MovementController NewGame(string name = "Arin")
    {
        Menu();
        Do("wait 3.1", "up TAP", "click NEW_GAME", "wait 2.2", "type Filed " + name, "click DONE", "wait 1.2");
        return Player;
    }

    public static MovementController Player { get { return Find<MovementController>("Player1"); } }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static Vector3 Scale(string name) { return GameObject.Find(name).transform.localScale; }

    public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>A finger held on the named screen object's point.</summary>
    public static void TouchAt(string name)
    {
        Vector3 p = Position(name);
        Host.Do(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", p.x, p.y));
    }

    /// <summary>Holds the joystick on the named joint (UP, LEFT, RIGHTUP, ...) for the seconds given: the player turns that way and walks.</summary>
    public static void Walk(string joint, float seconds)
    {
        TouchAt("JOINT_" + joint);
        Do("down SENSETIVE_PAD", "wait " + seconds.ToString(CultureInfo.InvariantCulture), "up SENSETIVE_PAD", "touch");
    }

    /// <summary>From the village's spawn point through the north gate (its panel's yes) to Mt0.</summary>
    public static void ToMountain()
    {
        Walk("DOWN", 0.59f);
        Walk("LEFT", 3.29f);
        Do("wait 0.1", "click DYES", "wait 1.5");
    }

    public static void SameAngle(float expected, float actual)
    {
        float d = (actual - expected) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        Assert.InRange(d, -0.01f, 0.01f);
    }

    /// <summary>Runs frames of 1/60 s until the condition holds, for at most the seconds given.</summary>
    public static void Until(System.Func<bool> done, float seconds = 5f)
    {
        for (float t = 0f; t < seconds && !done(); t += 1f / 60f) Engine.Step(1f / 60f);
        Assert.True(done());
    }

    /// <summary>No script threw since the start.</summary>
    public static void NoErrors() { Assert.Equal(0, Engine.ErrorCount); }
}
