/*
 * Clears every waypoint ball on the image currently shown, behind a two-click confirmation. The
 * first click only arms the button by changing its description and material. The second click
 * deletes the balls, or finds none, and either way returns the button to its unarmed state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClearWaypointsOnClick : OnClicker
{
    public bool warned = false;
    public Material warnMat;
    public Material realMat;

    override public void OnClick()
    {
        // warned carries the armed state from one click to the next; both branches below restore
        // warnMat and the original description so the following click arms again.
        if (!warned)
        {
            gameObject.GetComponent<ToolDesc>().myDesc = "Are you sure? Click again to remove all waypoints on this image";
            warned = true;
            gameObject.GetComponent<Renderer>().material = realMat;
        }
        else
        {
            if (CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().myBalls.Count > 0)
            {
                // The balls are copied to a new list first, because removing from myBalls while
                // enumerating it directly would throw InvalidOperationException.
                List<GameObject> myOldBalls = new List<GameObject>(CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().myBalls);
                foreach (GameObject myOldBall in myOldBalls)
                {
                    CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().myBalls.Remove(myOldBall);
                    Destroy(myOldBall);
                }

                // Same text-panel reset call used after deleting a single waypoint.
                CameraTrack.me.SetupText(null, "", 0);
                gameObject.GetComponent<Renderer>().material = warnMat;
                warned = false;
                gameObject.GetComponent<ToolDesc>().myDesc = "Remove all waypoints from the current image";
            }
            else
            {
                Debug.Log("no waypoints to delete? ");
                gameObject.GetComponent<Renderer>().material = warnMat;
                warned = false;
                gameObject.GetComponent<ToolDesc>().myDesc = "Remove all waypoints from the current image";
            }
        }
    }
}
