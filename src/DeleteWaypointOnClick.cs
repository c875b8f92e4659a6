/*
 * Deletes the currently selected waypoint by removing it from the current image's ball list,
 * destroying its object and resetting the text panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeleteWaypointOnClick : OnClicker
{
    override public void OnClick()
    {
        // With nothing selected the click only logs.
        if (CameraTrack.me.curWaypoint != null)
        {
            CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().myBalls.Remove(CameraTrack.me.curWaypoint);
            Destroy(CameraTrack.me.curWaypoint);
            CameraTrack.me.SetupText(null, "", 0);
        }
        else
        {
            Debug.Log("no waypoint to delete? ");
        }
    }
}
