// The host's part of the game, and no more: it starts the game through the Silverlight plug-in
// stand-in, then reads one command a line from standard input until it ends:
//   move X Y      the mouse to pixel (X, Y) of the 470 x 550 control, origin top-left
//   down, up      the left button
//   click         down, one frame, up, one frame
//   key NAME      an XNA key name, pressed for one frame
//   wait SECONDS  runs that much game time at 60 frames a second
//   show          prints what would be seen: each visible sprite, then each visible text
// Each command is echoed behind "> ". Sounds print as they play, page scripts on standard error.
using System;
using System.Globalization;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework.Input;
using SilverlightPlugin;

public static class Program
{
    public static void Main()
    {
        Plugin plugin = new Plugin(typeof(HyperDodgeSpaceStuff.App));
        string line;
        while ((line = Console.ReadLine()) != null) Run(plugin, line);
        plugin.Exit();
    }

    public static void Run(Plugin plugin, string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + command);
        switch (words[0])
        {
            case "move":
                plugin.MoveMouse(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "down":
            case "up":
                plugin.SetMouseButton(words[0] == "down");
                break;
            case "click":
                plugin.SetMouseButton(true);
                plugin.Frame();
                plugin.SetMouseButton(false);
                plugin.Frame();
                break;
            case "key":
                Keys key = Enum.Parse<Keys>(words[1]);
                plugin.SetKey(key, true);
                plugin.Frame();
                plugin.SetKey(key, false);
                break;
            case "wait":
                plugin.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (string seen in Renderer.DescribeScene()) Console.WriteLine(seen);
                break;
            default:
                Console.Error.WriteLine("unknown command: " + command);
                break;
        }
    }
}
