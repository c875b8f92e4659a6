/*
 * Controls one picture block: it loads an image from the streaming-assets Memories or Presets
 * folder onto its own material and holds the ordered list of waypoint balls placed on it. Clicking
 * the block while CameraTrack carries a ball adds that ball to the list and sets it down at the
 * hit point. setupImage picks or names an image, destroys the old balls and starts
 * imageLoadRoutine, which records the loaded path or marks it "Fail". The balls can be revealed on
 * a frame timer, all at once, or two clicks per ball during review.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class Picblocker : MonoBehaviour {
	public TextAsset imageAsset;

	public string myTrueName;
	public string myFilePath;

	public GameObject myObj;
	public int curExpand;
	public int curRotate;
	public float startYScale;
	public float startZScale;

	/// <summary>
	/// Waypoint balls in reveal order; ShowBalls, the Update timer and the save writer all walk
	/// this list by index.
	/// </summary>
	public List<GameObject> myBalls;
	/// <summary>
	/// Frame counter for the timed reveal; -1 means the timer is off, and 0 or more means it is
	/// counting toward the next ball.
	/// </summary>
	public int nextReveal;
	public int curReveal;

	public Material normalBallColor;
	public Material highlightBallColor;
	public Material editedBallColor;
	/// <summary>
	/// During step-by-step review, true after the first click on the current ball has shown it and
	/// before the second click highlights it.
	/// </summary>
	public bool revealed;

	public void Init () {
		myObj = gameObject;
		nextReveal = -1;
		curReveal =0;
		startYScale = gameObject.transform.localScale.y;
		startZScale= gameObject.transform.localScale.z;

	}

	// Update is called once per frame
	void Update () {
		// Counts frames, not seconds: every 100 frames one more ball is switched on, until
		// curReveal passes the end of the list and the timer resets to -1.
		if (nextReveal >= 0) {
			nextReveal++;
			if (nextReveal >= 100) {
				if (curReveal >= myBalls.Count) {
					nextReveal = -1;
				} else {
					nextReveal = 0;
					myBalls [curReveal].SetActive (true);
					curReveal++;
				}
			}
		}
		RaycastHit hit;
		// Only a left click whose ray hits an object with this block's name is handled.
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (CameraTrack.perspectiveCam.ScreenPointToRay (Input.mousePosition), out hit) && hit.transform.name == name) {
			Debug.Log ("This is a PICKBLOCK CLICK YAE " + name);
			if (CameraTrack.ballin) {
				//only the picblock at the current position takes a ball
				if (CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos] != gameObject) {
					Debug.Log ("failed a movement to wrong zone " + CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].name);
					return;
				}
				// Clearing the carry flag first means the ball is placed only once; later clicks
				// do nothing until something sets ballin again.
				CameraTrack.ballin = false;

				// A ball that was picked up again from this block is already in the list, so it
				// keeps its place in the reveal order.
				if (!myBalls.Contains (CameraTrack.myBall)) {
					myBalls.Add (CameraTrack.myBall);
				} 
				//set up the ball's position
				CameraTrack.myBall.GetComponent<Moveto>().SetNewTarget(hit.point);

				//turn off its hovering
				CameraTrack.myBall.GetComponent<HoverTo> ().enabled = false;
				// The stored myPos is the ball's resting point, which ReorderPicblockOnClick later
				// shifts when blocks swap places.
				CameraTrack.myBall.GetComponent<EditWaypointOnClick> ().enabled = true;
				CameraTrack.myBall.GetComponent<EditWaypointOnClick> ().myPos = hit.point;

				CameraTrack.me.SetupText (CameraTrack.myBall, CameraTrack.myBall.GetComponent<EditWaypointOnClick> ().myText, 2);
			}
		}
	}

	public void setupImage(string palaceName, string trueName, bool isPreset) {
		string fullName = palaceName + "/" + trueName;
		// An empty trueName means the user picks the file; the picked file URI minus the Memories
		// folder URI gives a path relative to Memories that is still percent-encoded (spaces stay
		// as %20).
		if (trueName == "") {
			var extensions = new [] { new SFB.ExtensionFilter ("Image Files", new string[]{ "png", "jpg", "jpeg" } ), };
			string[] paths = SFB.StandaloneFileBrowser.OpenFilePanel ("Title", Application.streamingAssetsPath + "/Memories/", extensions, false);
			// A cancelled dialog returns early, so the old balls and image stay as they are.
			if (paths.Length == 0) {
				return;
			}
			Debug.Log ("the chosen image's full name is " + paths [0]);
			string memoriesUrl = new Uri (Application.streamingAssetsPath + "/Memories/").AbsoluteUri;
			Debug.Log (memoriesUrl);
			fullName = new Uri (paths [0]).AbsoluteUri.Replace (memoriesUrl, "");
		} else {
			Debug.Log ("we were given a name!!!");
		}
		Debug.Log ("setting up image with full path of " + fullName);

			//clear our current balls
			Debug.Log ("clearing waypoints... ");
			// Destroys each old ball and removes it from the list before the new image loads.
			while (myBalls.Count != 0) {
				Destroy (myBalls [0]);
				myBalls.Remove (myBalls [0]);
			}

		// The backup is the bare trueName, tried straight under the folder if palace/trueName
		// fails to load; with no palace name there is no backup.
		StartCoroutine (imageLoadRoutine (gameObject, fullName, palaceName == "" ? "" : trueName, isPreset));
	}

	public IEnumerator imageLoadRoutine(GameObject thisBlock, string currentFullName, string backupPath, bool isPreset) {
		string url = "file:///" + Application.streamingAssetsPath + (isPreset ? "/Presets/" : "/Memories/") + currentFullName;
		Debug.LogWarning ("url is about to be " + url);
		WWW loader = new WWW (url);
		yield return loader;

		// The texture is applied before the check, so a failed load still replaces the current
		// picture.
		GetComponent<Renderer> ().material.mainTexture = loader.texture;
		if (loader.texture.isBogus ()) {
			Debug.LogWarning ("BUT WE MATCHED TEH FAIL URL " + url);
			// The retry passes an empty backup, so there is at most one retry.
			if (backupPath != "") {
				Debug.LogWarning ("We have a backup path we'll try instead: " + backupPath);
				StartCoroutine (imageLoadRoutine (thisBlock, backupPath, "", isPreset));
			} else {
				print ("No backups, so we failed");
				thisBlock.GetComponent<Picblocker> ().myTrueName = "Fail";
				thisBlock.GetComponent<Picblocker> ().myFilePath = "Fail";
			}
		} else {
			Debug.LogWarning ("load successful, url exists: " + url + " with name " + currentFullName + " (backup was " + backupPath + ")");
			Debug.LogWarning ("true name will change " + url + " into " + getFullName (url) + " and " + getTrueName (url, false, false));
			Debug.LogWarning ("Does url Memories/Green eggs/IMG_0497.JPG exist? " + BetterStreamingAssets.FileExists ("Memories/Green eggs/IMG_0497.JPG").ToString ());
			Debug.LogWarning ("Does url Memories/" + SavestateOnClick.dePercentify (getFullName (url)) + " exist? " + BetterStreamingAssets.FileExists ("Memories/" + SavestateOnClick.dePercentify (getFullName (url))).ToString ());
			Debug.LogWarning ("Does url " + getFullName (url) + " exist? " + BetterStreamingAssets.FileExists (getFullName (url)).ToString ());
			thisBlock.GetComponent<Picblocker> ().myTrueName = getTrueName (url, false, false);
			thisBlock.GetComponent<Picblocker> ().myFilePath = url.Substring (8);
		}
	}


	public static string getFullName(string fileLocation) {
		return fileLocation.Remove (0, (Application.streamingAssetsPath + "/Memories/").Length + 8);
	}
	/// <summary>
	/// Returns just the last path segment. Example: "Palace/Room/pic.png" gives extension ".png"
	/// and parts "Palace","Room","pic", so the result is "pic.png", or "pic" when trimEnd is set.
	/// </summary>
	public static string getTrueName(string fileLocation, bool isFullName, bool trimEnd) {
		string fullName = isFullName ? fileLocation : getFullName (fileLocation);
		string extension = System.IO.Path.GetExtension(fullName);
		string nameWithoutExtension =fullName.Substring(0, fullName.Length - extension.Length);
		string[] parts = nameWithoutExtension.Split (new char[]{ '/' });
		if (parts.Length == 1) {
			return nameWithoutExtension + (trimEnd ? "" : extension);
		}
		return parts[parts.Length - 1] + (trimEnd ? "" : extension);	
	}




	/// <summary>
	/// Starts the frame timer in Update from the first ball.
	/// </summary>
	public void RevealBalls() {
		curReveal = 0;
		nextReveal = 0;
	}
	//if allAtOnce isn't set, click the ball revealer to reveal each ball individually, acting as review
	public void ShowBalls(bool allAtOnce) {
		if (allAtOnce) {
			// 999 puts curReveal past any real list, so the Update timer stops and a later step
			// click moves on to the next picture.
			curReveal = 999;
			foreach (GameObject g in myBalls) {
				g.SetActive (true);
				g.GetComponent<Renderer> ().material = g.GetComponent<EditWaypointOnClick> ().myText == "" ? normalBallColor : editedBallColor;
			}
			CameraTrack.me.SetupText (null, "", -1);
		} else {
			print ("CLICKVEAL: " + revealed + " " + curReveal);
			// Past the last ball, the step click moves to the next picture instead.
			if (curReveal >= myBalls.Count) {
				CameraTrack.me.nextPicture (1);
				return;
			}
			// First click on a ball: it appears and, unless it is the first, slides from the
			// previous ball's spot to its own, after the previous ball has snapped to its target.
			if (!revealed) {
				myBalls [curReveal].SetActive (true);
				myBalls [curReveal].AddComponent<ExpandOverTime> ();
				if (curReveal != 0) {
					myBalls [curReveal - 1].GetComponent<Moveto> ().InstantComplete ();
					Vector3 currentPos = myBalls [curReveal].transform.position;
					myBalls [curReveal].transform.position = myBalls [curReveal - 1].transform.position;
					myBalls [curReveal].GetComponent<Moveto> ().SetNewTarget (currentPos);
				} else {
					myBalls [curReveal].GetComponent<Moveto> ().targetPos = myBalls [curReveal].transform.position;
				}
				// Colour rule: edited means the ball has text; the previous ball gets its normal
				// or edited colour back.
				revealed = true;
				CameraTrack.me.curWaypoint = myBalls [curReveal];
				CameraTrack.me.SetupText (myBalls [curReveal], "", 0);
				myBalls [curReveal].GetComponent<Renderer> ().material = normalBallColor;
				if (curReveal != 0) {
					myBalls [curReveal - 1].GetComponent<Renderer> ().material = myBalls[curReveal-1].GetComponent<EditWaypointOnClick>().myText == "" ?
						normalBallColor : editedBallColor;
				} 
			} else {
				// Second click: highlight the ball, show its text in mode 1 if it has any, then
				// advance to the next ball.
				revealed = false;
				CameraTrack.me.curWaypoint = myBalls [curReveal];
				myBalls [curReveal].GetComponent<Renderer> ().material = highlightBallColor;
				if (myBalls [curReveal].GetComponent<EditWaypointOnClick> ().myText != "") {
					CameraTrack.me.SetupText (myBalls [curReveal], myBalls [curReveal].GetComponent<EditWaypointOnClick> ().myText, 1);
				} else {
					CameraTrack.me.SetupText (myBalls [curReveal], "", 0);
				}
				curReveal++;
			}
		}
	}
	/// <summary>
	/// Resets both reveal modes and hides every ball in normal colour, so the next reveal starts
	/// from the first ball.
	/// </summary>
	public void HideBalls() {
		revealed = false;
		curReveal = 0;
		nextReveal = -1;
		foreach (GameObject g in myBalls) {
			g.GetComponent<Renderer> ().material = normalBallColor;
			g.SetActive (false);
		}
	}

	/// <summary>
	/// Cycles the shape through four states, 0 original, 1 taller by 1.4 in Y, 2 deeper by 1.4 in
	/// Z, 3 both; a setPosition other than -1 jumps straight to that state. Example: from 3 with
	/// -1, curExpand becomes 4, falls to the else branch and returns to 0. X scale is always set to
	/// 1.
	/// </summary>
	public void Expand(int setPosition) {
		curExpand++;
		if (setPosition!= -1) {
			curExpand = setPosition;
		}
		if (curExpand == 1) {
			gameObject.transform.localScale = new Vector3(1, startYScale * 1.4f , startZScale);
		} else if (curExpand == 2) {
			gameObject.transform.localScale = new Vector3(1, startYScale, startZScale*1.4f);
		} else if (curExpand == 3) {
			gameObject.transform.localScale = new Vector3(1, startYScale * 1.4f , startZScale*1.4f);
		} else {
			curExpand = 0;
			gameObject.transform.localScale = new Vector3(1, startYScale , startZScale);
		}
	
	}
	/// <summary>
	/// For non-negative times, curRotate stays in 0..3 (a quarter-turn count for saving) while the
	/// block turns 90 degrees about X once per step.
	/// </summary>
	public void Rotate(int times) {
		curRotate += times;
		while (curRotate >= 4) {
			curRotate -= 4;
		}
		for (int i = 0; i < times; i++) {
			transform.Rotate (new Vector3(90,0,0));
		}
	}
}
