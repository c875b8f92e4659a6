/*
 * Opens the text panel for this waypoint ball with its saved text; myPos keeps the coordinates the
 * loader placed it at.
 */
using UnityEngine;
using Ookii.Dialogs;

public class EditWaypointOnClick : OnClicker
{
    public string myText = "";
    public Vector3 myPos;
    override public void OnClick()
    {
        Debug.Log("Editing waypoint " + name + " with text " + myText);
        CameraTrack.me.SetupText(gameObject, myText, 2);
    
    }
}
