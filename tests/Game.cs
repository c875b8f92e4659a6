using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the real scene in a new folder standing for Application.dataPath, with the commands a user types.
public abstract class Game : IDisposable
{
    protected readonly string root = Path.Combine(Path.GetTempPath(), "palace-" + Guid.NewGuid().ToString("N"));
    protected readonly string memories;

    protected Game()
    {
        memories = root + "/Assets/StreamingAssets/Memories/";
        Directory.CreateDirectory(memories);
        Application.dataPath = root + "/Assets";
        Engine.Reset();
        CameraTrack.ballin = false;
        CameraTrack.fullShown = false;
        new Scene();
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    // Runs the commands (and dialog answers) as standard input; returns what the game printed.
    protected static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        try { Engine.Run(Console.In); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // The `look` line of the named object, or null when it is not shown.
    protected static string Look(string name)
    {
        return Run("look").Split('\n').FirstOrDefault(l => l.StartsWith(name + " at "));
    }

    protected static T Get<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    protected static Picblocker Room(int index)
    {
        return CameraTrack.me.myPicBlocks[index].GetComponent<Picblocker>();
    }

    // Loads a saved palace Memories/P/P.txt: room 0 shows a.png, stretched once, with waypoints "one" and "two";
    // room 1 has no picture and waypoint "three".
    protected void LoadPalace()
    {
        Png(memories + "P/a.png", 20, 10);
        File.WriteAllLines(memories + "P/P.txt", new[] { "a.png", "1", "0", ":Waypoint:", "-15", "1", "-6", "one", ":EndWaypoint:",
            ":Waypoint:", "-15", "2", "-8", "two", ":EndWaypoint:", "", "0", "0", ":Waypoint:", "-35", "1.4", "-3.5", "three", ":EndWaypoint:" });
        Run("click Load", "P/P.txt", "wait 70");
    }

    protected static string Png(string path, int width, int height)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var image = new Bitmap(width, height))
        {
            image.SetPixel(0, 0, System.Drawing.Color.Red);
            image.Save(path, ImageFormat.Png);
        }
        return path;
    }
}
