using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FlatRedBall.Graphics;
using HyperDodgeSpaceStuff;
using HyperDodgeSpaceStuff.GameObjects;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;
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
        Info.bDisplayFrameRate = false;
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

    /// <summary>From the menu, a click on Start starts play; then the mouse goes to the pixel given.</summary>
    public GameRun Play(int x, int y)
    {
        return Do("move 235 275", "wait 0.1", "click", "move " + x + " " + y);
    }

    /// <summary>
    /// Plays on for the given time; after each frame (and what it asks), each rock that came near
    /// the ship is moved off the bottom, where the game takes it back.
    /// </summary>
    public GameRun PlaySafely(double seconds, Action eachFrame = null)
    {
        CollisionShapeCircle guard = new CollisionShapeCircle();
        guard.Radius = 150;
        for (long frame = (long)Math.Round(seconds * 60); frame > 0; frame--)
        {
            Plugin.Frame();
            if (eachFrame != null) eachFrame();
            if (Info.objScrGame == null || Info.objScrGame._PlayerShip == null) continue;
            guard.X = Info.objScrGame._PlayerShip.X;
            guard.Y = Info.objScrGame._PlayerShip.Y;
            List<Entity> near = Info.objScrGame.CollisionWith(guard);
            if (near == null) continue;
            foreach (Entity entity in near)
            {
                if (entity is Rock) entity.Y = -400;
            }
        }
        return this;
    }

    /// <summary>Where each visible sprite of the texture is: x, y and alpha.</summary>
    public List<float[]> Where(string texture)
    {
        return Scene().Where(line => line.StartsWith("sprite " + texture + " at "))
            .Select(line => line.Substring(line.IndexOf(" at ") + 4).Replace(" alpha", ",").Split(", ")
                .Select(number => float.Parse(number, CultureInfo.InvariantCulture)).ToArray())
            .ToList();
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
