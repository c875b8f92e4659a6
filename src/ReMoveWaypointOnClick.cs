/*
 * Picks the currently selected waypoint back up: it becomes CameraTrack's carried ball and hovers
 * from where it stands, so the next click on the current picture block sets it down again.
 */
using UnityEngine;

public class ReMoveWaypointOnClick : OnClicker {
		public override void OnClick () {
		if (CameraTrack.me.curWaypoint != null) {
			Debug.Log ("moving waypoint ");
			CameraTrack.ballin = true;
			CameraTrack.myBall = CameraTrack.me.curWaypoint;
			CameraTrack.myBall.GetComponent<HoverTo>().enabled = true;
			CameraTrack.myBall.GetComponent<HoverTo> ().startPos = CameraTrack.myBall.transform.position;
			CameraTrack.myBall.GetComponent<HoverTo> ().moveX = false;
			CameraTrack.myBall.GetComponent<HoverTo> ().startTime = 0;
			CameraTrack.myBall.GetComponent<HoverTo> ().enabled = true;
			CameraTrack.me.SetupText (null, "", 0);
		} else {
			Debug.Log ("no waypoint to move ");
		}
	}
}
