// Test helper: a fresh start of the host, as a person starts the game, and their commands.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    /// <summary>The scripts' statics as they are at the program's start; each test starts from them.</summary>
    static readonly Lazy<Dictionary<FieldInfo, object>> Statics = new Lazy<Dictionary<FieldInfo, object>>(() =>
        typeof(Gamecontrol).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
            .ToDictionary(f => f, f => f.GetValue(null)));

    protected Play()
    {
        Console.SetError(TextWriter.Null);
        PlayerPrefs.DeleteAll();
        foreach (var field in Statics.Value) field.Key.SetValue(null, field.Value);
        Time.timeScale = 1;
        Time.time = 0;
        AudioListener.volume = 1;
        Input.acceleration = Vector3.zero;
        UnityEngine.Random.InitState(7);
        Engine.Errors.Clear();
        Commands.Start();
    }

    /// <summary>Runs the commands; any exception a script threw fails the test.</summary>
    protected string Do(params string[] lines)
    {
        string said = string.Join("\n", lines.Select(Commands.Run).Where(s => s.Length > 0));
        Assert.Empty(Engine.Errors);
        return said;
    }

    protected string Screen() => Do("show");

    /// <summary>Whether that page is open: a line of its own right under the Canvas.</summary>
    protected bool Open(string page) => Screen().Contains("\n  " + page + "\n");

    protected void Endless() => Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.EndLessClick", "wait 1", "tap Upgradepage.Startrace", "wait 0.04");

    protected void Challenge(int number) => Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.ShowChallengeselection", "wait 1",
        "tap Missionselectionpage.Challengeclicked " + number, "wait 1", "tap Upgradepage.Startrace", "wait 0.04");

    /// <summary>Runs the game until the condition holds, at most the given seconds.</summary>
    protected void Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 50 && !condition(); i++) Engine.Frame();
        Assert.Empty(Engine.Errors);
        Assert.True(condition());
    }

    protected static Gamecontrol Player => Gamecontrol.Obj;
    protected static UIcontrol Ui => UIcontrol.Obj;

    protected static AIcontrol Enemy(bool basic) =>
        GameManager.Instance.AIList.Select(e => e.GetComponent<AIcontrol>()).Single(e => e.IsBasicEnemy == basic);

    public void Dispose() { }
}
