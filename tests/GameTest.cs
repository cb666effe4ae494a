using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, from the menu, and ends the player after.</summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter standardError = Console.Error;
    private readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        // The game's statics outlive a scene, as in the player; each test begins from launch.
        MusicController.normalMode = true;
        MusicController.getLevel = 0;
        MusicController.getTempo = 0;
        EventSystemChecker.menuEventSystem = null;
        Console.SetError(log);
        Scenes.Start();
    }

    public void Dispose()
    {
        Host.Stop();
        Console.SetError(standardError);
    }

    protected static void StartFarm()
    {
        Scenes.startOptions.StartButtonClicked();
        Host.Run(1);
        Assert.Equal(1, Host.scene);
    }

    /// <summary>The programs the ChucK VM has sporked, as its log names them.</summary>
    protected int ProgramsInVm()
    {
        lock (Console.Error) { return Regex.Matches(log.ToString(), @"sporking incoming shred: \d+ \(program\d+\.ck\)").Count; }
    }

    /// <summary>Runs frames until the condition holds; the VM answers in its own time.</summary>
    protected static void FramesUntil(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out");
            Host.Frame();
            Thread.Sleep(10);
        }
    }
}
