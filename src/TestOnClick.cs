/*
 * Shows the streaming-assets path in the text display and checks that Memories/Farmhouse.txt can
 * be opened.
 */
using UnityEngine;
using System.IO;

public class TestOnClick : OnClicker {
	public override void OnClick () {
		Debug.LogError("TESTING: " + Application.streamingAssetsPath);
		CameraTrack.me.SetupText (null, Application.streamingAssetsPath, 1);
		// File.OpenText throws if the file is missing, so this also reports whether that save
		// exists.
		File.OpenText (Application.streamingAssetsPath + "/Memories/Farmhouse.txt").Close ();
	}
}
