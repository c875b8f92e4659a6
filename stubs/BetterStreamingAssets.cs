// Small working replacement for the BetterStreamingAssets plug-in: files under Application.streamingAssetsPath,
// read straight from disk.
using System.IO;
using UnityEngine;

public static class BetterStreamingAssets
{
    public static void Initialize() { }

    public static bool FileExists(string path)
    {
        return File.Exists(Application.streamingAssetsPath + "/" + path);
    }
}
