/*
 * Toggles a floating placement ball. The first click spawns it in front of the current slide with
 * hovering on and click-editing off, and resets the text panel. The next click destroys it.
 * CameraTrack's static ballin and myBall hold that state.
 */
using UnityEngine;
using System.Windows.Forms;
using Ookii.Dialogs;

public class MakeBallOnClick : OnClicker
{

    
	public GameObject myBall;
	public int curId = 0;
    override public void OnClick()
    {
        if(!CameraTrack.ballin)
        {
            CameraTrack.ballin = true;
            // Position shifts with the slide index: slide 0 gives (-10, -4, 5), slide 2 gives
            // (-50, -4, 12).
            CameraTrack.myBall = Instantiate(myBall, new Vector3(-10 +( -20 * CameraTrack.me.currentPos), -4, 5+(3.5f * CameraTrack.me.currentPos)), Quaternion.identity);

            CameraTrack.myBall.GetComponent<HoverTo>().enabled = true;
            CameraTrack.myBall.GetComponent<EditWaypointOnClick>().enabled = false;

            CameraTrack.myBall.name = ("Wayball " + curId);

            // curId belongs to this component and grows with each spawn, so ball names stay
            // distinct across toggles.
            curId++;

            CameraTrack.me.SetupText(null, "", 0);

            
        }
        else
        {
            CameraTrack.ballin = false;
            Destroy(CameraTrack.myBall);

        }
        
    }


}
