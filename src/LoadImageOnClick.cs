/*
 * Asks the current slide's Picblocker to set up an image, passing empty names and false.
 */
using UnityEngine;

public class LoadImageOnClick : OnClicker
{
    override public void OnClick()
    {
        Debug.Log("This is a IMAGELOAD HIT YAE");
        CameraTrack.me.myPicBlocks[CameraTrack.me.currentPos].GetComponent<Picblocker>().setupImage("", "", false);
    }
}
