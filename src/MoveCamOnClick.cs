/*
 * Steps the view one slide forward (2) or back (0), depending on moveForward.
 */
using UnityEngine;
using Ookii.Dialogs;


public class MoveCamOnClick : OnClicker
{
    public bool moveForward;
    override public void OnClick()
    {
        Debug.Log("This is a MOVE HIT YAE");
        CameraTrack.me.nextPicture(moveForward ? 2 : 0);
    }
}
