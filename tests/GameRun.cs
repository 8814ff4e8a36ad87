using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FlatRedBall.Graphics;
using HyperDodgeSpaceStuff;
using HyperDodgeSpaceStuff.NonGameObjects;
using SilverlightPlugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, through the plug-in stand-in, with Info's statics as a
/// fresh program has them; takes the example's commands and keeps what the game prints.
/// </summary>
public sealed class GameRun : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter consoleOut = Console.Out;
    readonly TextWriter consoleError = Console.Error;

    public GameRun()
    {
        Info.objFramerate = new Framerate();
        Info.objTimerController = new TimerController();
        Info.objMusicController = new MusicController();
        Info.dLastTime = Info.dBestTime = Info.dHyperTime = 0;
        Info.bSoundFX = Info.bMusic = Info.bSplashScreenFirstTime = true;
        Console.SetOut(output);
        Console.SetError(errors);
        Plugin = new Plugin(typeof(App));
    }

    public Plugin Plugin { get; private set; }

    public GameRun Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(Plugin, command);
        return this;
    }

    public GameRun ToTitle()
    {
        return Do("wait 4.5");
    }

    /// <summary>From the title, a click on an empty spot opens the game screen's menu.</summary>
    public GameRun ToMenu()
    {
        return ToTitle().Do("move 300 100", "click", "wait 0.1");
    }

    public List<string> Scene()
    {
        return Renderer.DescribeScene();
    }

    public bool Shows(string what)
    {
        return Scene().Any(line => line.Contains(what));
    }

    /// <summary>What was printed since the last call.</summary>
    public string Output()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    public string Errors()
    {
        return errors.ToString();
    }

    public void Dispose()
    {
        Console.SetOut(consoleOut);
        Console.SetError(consoleError);
    }
}
