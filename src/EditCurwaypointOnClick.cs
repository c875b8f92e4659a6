/*
 * Reopens the text editor for the selected waypoint, passing that ball's stored text and mode 2.
 */
using UnityEngine;
using System.Windows.Forms;
using Ookii.Dialogs;

public class EditCurwaypointOnClick : OnClicker
{


    override public void OnClick()
    {
        // Unity's bool conversion also treats a destroyed waypoint as missing.
        if (!CameraTrack.me.curWaypoint) { return; }
        CameraTrack.me.SetupText(CameraTrack.me.curWaypoint, CameraTrack.me.curWaypoint.GetComponent<EditWaypointOnClick>().myText, 2);
    
    }
}
