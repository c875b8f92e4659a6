/*
 * Deletes the current image slide behind the same two-click arm-then-confirm pattern as the
 * waypoint clearer. When only one slide is left, it blanks that slide's material instead of
 * deleting it.
 */
using UnityEngine;

public class DeletePicblockOnClick : OnClicker
{
    public bool warned = false;
    public Material warnMat;
    public Material realMat;
    public Material blankMat;

    override public void OnClick()
    {
        if (!warned)
        {
            gameObject.GetComponent<ToolDesc>().myDesc = "Are you sure? Click again to destroy the image entirely";
            warned = true;
            gameObject.GetComponent<Renderer>().material = realMat;
        }
        else
        {
            // maxPos of 0 means a single slide exists, so the first block is only given blankMat
            // rather than removed.
            if (CameraTrack.me.maxPos > 0)
            {
                // The loader calls DeletePicBlock with false; here true is passed for a
                // user-initiated delete.
                CameraTrack.me.DeletePicBlock(CameraTrack.me.currentPos, true);
                gameObject.GetComponent<Renderer>().material = warnMat;
                warned = false;
                gameObject.GetComponent<ToolDesc>().myDesc = "Remove the current image slide entirely";
            }
            else
            {
                Debug.Log("not enough images to delete? ");
                CameraTrack.me.myPicBlocks[0].GetComponent<Renderer>().material = blankMat;
                gameObject.GetComponent<Renderer>().material = warnMat;
                warned = false;
                gameObject.GetComponent<ToolDesc>().myDesc = "Remove the current image slide entirely";
            }
        }
    }

}
