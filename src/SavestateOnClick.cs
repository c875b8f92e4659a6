/*
 * Saves the whole palace as a text file under Memories, and copies each block's image into the
 * palace folder when it is not there yet. A new or empty file gets a fresh folder named after it,
 * and an existing file is rewritten only if it sits in a folder with the same name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class SavestateOnClick : OnClicker {

	public UnityEngine.GameObject myInputter;
	public bool overwriting = false;
	public override void OnClick () {
		string path = SFB.StandaloneFileBrowser.SaveFilePanel ("Save File", Application.streamingAssetsPath + "/Memories/", "NAME ME", "txt");
		if (path == "") {
			print ("Cancled saving");
			return;
		}
		// Makes the path relative to Memories and drops the 4-character ".txt". Example:
		// ".../Memories/Farm/Farm.txt" gives trimmed "Farm/Farm", parts 2 and fName "Farm".
		string trimmed = path.Remove (0, (Application.streamingAssetsPath + "/Memories/").Length);
		trimmed = trimmed.Substring (0, trimmed.Length - 4);
		int parts = trimmed.Split (new char[]{ '\\', '/' }).Length;
		string fName = trimmed.Split (new char[]{ '\\', '/' }) [parts - 1];
		print ("full path is " + path + ", path/truetrimmed name is " + trimmed + " and " + fName);
		string relativePath = path.Remove (0, (Application.streamingAssetsPath + "/").Length);
		Debug.LogWarning ("about to file test check path: " + relativePath);
		// A new or empty file is written as Memories/fName/fName.txt inside a freshly created
		// folder rather than at the chosen path; the length check only runs when the file exists.
		if (!BetterStreamingAssets.FileExists (relativePath) || new FileInfo (path).Length == 0) {
			print ("This is a new file! " + (!File.Exists (path) ? " It doesn't exist at all!" : "Its an empty txt file!") + " lets make a folder and such for it,,,");
			Directory.CreateDirectory (Application.streamingAssetsPath + "/Memories/" + fName);
			WriteupTxtSave (Application.streamingAssetsPath + "/Memories/" + fName + "/" + fName + ".txt", Application.streamingAssetsPath + "/Memories/" + fName);
			return;
		}
		if (parts == 1) {
			print ("LENGTH: This memory palace isn't in the right spot, please make a new one");
			return;
		}
		// An existing save must sit in a folder with its own name, as in "Farm/Farm"; the folder
		// part of trimmed then becomes the folder images are copied into.
		if (trimmed.Split (new char[]{ '\\', '/' }) [parts - 2] != fName) {
			print ("LAST 2 NOT SAME: This memory palace isn't in the right spot, please make a new one");
			return;
		}
		print ("This is a file with text already on it. Lets overwrite it! ");
		WriteupTxtSave (path, Application.streamingAssetsPath + "/Memories/" + trimmed.Substring (0, trimmed.Length - fName.Length - 1));
	}
	/// <summary>
	/// Writes three lines per block in list order (image name, expand state, rotate count), then
	/// one seven-line ":Waypoint:" ... ":EndWaypoint:" group per ball with x, y, z and its text;
	/// false means an existing file is overwritten.
	/// </summary>
	public void WriteupTxtSave(string path, string folderPath) {
		using (StreamWriter sw = new StreamWriter (path, false)) {
			Debug.LogWarning ("Starting a full save,,, path " + path + ", folder path " + folderPath);
			foreach (GameObject g in CameraTrack.me.myPicBlocks) {
				Picblocker blocker = g.GetComponent<Picblocker> ();
				sw.WriteLine (blocker.myTrueName);
				sw.WriteLine (blocker.curExpand);
				sw.WriteLine (blocker.curRotate);
				// Paths are cut relative to streaming assets for BetterStreamingAssets and decoded
				// with dePercentify, since image paths come from file URIs.
				string bigFile = folderPath + "/" + blocker.myTrueName;
				bigFile = bigFile.Remove (0, (Application.streamingAssetsPath + "/").Length);
				bigFile = dePercentify (bigFile);
				Debug.LogWarning ("about to file test check path: " + bigFile);
				// "" means no image was ever set and "Fail" means loading failed, so there is
				// nothing to copy.
				if (blocker.myFilePath == "" || blocker.myFilePath == "Fail") {
					Debug.LogWarning ("This room has no picture to copy");
				} else if (!BetterStreamingAssets.FileExists (bigFile)) {
					Debug.LogWarning ("We don't have this image in our saved folder! " + folderPath + "/" + blocker.myTrueName + " lets transfer it over,,,");
					Debug.LogWarning ("over from its current supposed location at " + blocker.myFilePath);
					bigFile = blocker.myFilePath.Remove (0, (Application.streamingAssetsPath + "/").Length);
					bigFile = dePercentify (bigFile);
					Debug.LogWarning ("about to file test check path: " + bigFile);
					if (!BetterStreamingAssets.FileExists (bigFile)) {
						Debug.LogWarning ("Except that doesn't exist either? wat r we doin");
						if (File.Exists (dePercentify (blocker.myFilePath))) {
							Debug.LogWarning ("It exists as a file dummy,");
							File.Copy (dePercentify (blocker.myFilePath), dePercentify (folderPath + "/" + blocker.myTrueName));
						} else {
							Debug.LogWarning (dePercentify (blocker.myFilePath) + " doesn't exist either");
						}
						Debug.LogWarning ("what is this look like?: /Memories/Green%20eggs/IMG_0497.JPG");
					} else {
						Debug.LogWarning ("We found it! yae. trying to copy from " + dePercentify (blocker.myFilePath) + " to " + dePercentify (folderPath + "/" + blocker.myTrueName));
						Debug.LogWarning ("does source file exist? " + File.Exists (dePercentify (blocker.myFilePath)));
						File.Copy (dePercentify (blocker.myFilePath), dePercentify (folderPath + "/" + blocker.myTrueName));
					}
				}else {
					Debug.LogWarning ("The image exists in that folder! yae!");
				}
				foreach (GameObject ball in blocker.myBalls) {
					sw.WriteLine (":Waypoint:");
					sw.WriteLine (ball.transform.position.x);
					sw.WriteLine (ball.transform.position.y);
					sw.WriteLine (ball.transform.position.z);
					sw.WriteLine (ball.GetComponent<EditWaypointOnClick> ().myText);
					sw.WriteLine (":EndWaypoint:");
				}
			}
			print ("Saved to file: " + path);
		}
	}

	/// <summary>
	/// Decodes only %20 to a space; other percent-escapes are left as they are. Example:
	/// "My%20room" becomes "My room".
	/// </summary>
	public static string dePercentify(string before) {
		return before.Replace ("%20", " ");
	}
}
