/*
 * Moves the selected waypoint one place later or earlier in the current picture block's ball list,
 * which changes its place in the reveal order and in the save file, and then refreshes its text
 * display.
 */
using UnityEngine;

public class ReorderWaypointOnClick : OnClicker {
	public bool forwards;
	
	public override void OnClick () {
		Debug.Log ("current reveal for reordering is " + CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().myBalls.IndexOf(CameraTrack.me.curWaypoint));
		if (CameraTrack.me.curWaypoint == null) {
			Debug.Log ("no waypoint to move? ");
			return;
		}
		//shift the position of the curwaypoint
		if (forwards) {
			GameObject temp = CameraTrack.me.curWaypoint;
			Picblocker blocker = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].GetComponent<Picblocker> ();
			// The waypoint must be in this list and have a neighbour on the chosen side; otherwise
			// the list indexer throws.
			int index = blocker.myBalls.IndexOf (CameraTrack.me.curWaypoint);
			blocker.myBalls [index] = blocker.myBalls [index + 1];
			blocker.myBalls [index + 1] = temp;
		} else {
			GameObject temp = CameraTrack.me.curWaypoint;
			Picblocker blocker = CameraTrack.me.myPicBlocks [CameraTrack.me.currentPos].GetComponent<Picblocker> ();
			int index = blocker.myBalls.IndexOf (CameraTrack.me.curWaypoint);
			blocker.myBalls [index] = blocker.myBalls [index - 1];
			blocker.myBalls [index - 1] = temp;
		}
		CameraTrack.me.SetupText (CameraTrack.me.curWaypoint, CameraTrack.me.curWaypoint.GetComponent<EditWaypointOnClick> ().myText, 2);
	}
}
