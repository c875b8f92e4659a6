/*
 * Handles a click on the image surface. It counts down clicks to drop its highlight, hides the
 * four slide controls and then cycles the target slide's waypoint balls.
 */
using UnityEngine;
using Ookii.Dialogs;

public class NextWaypointOnClick : OnClicker
{
    public GameObject myTarget;
    
    public int highlightClicksLeft = 3;
    public bool auto;

    override public void OnClick()
    {
        Debug.Log("This is a WAYPOINT HIT YAE");
        highlightClicksLeft--;
        // Only the click that reaches exactly 0 removes the highlight; Highlight.setup resets the
        // count to 3.
        if(highlightClicksLeft == 0)
        {
            Highlight.unhighlight(gameObject);
        }

        //hide all the thingies because we just clicked the floor essentially
        CameraTrack.me.myPicblockClearer.SetActive(false);
        CameraTrack.me.myPicblockKiller.SetActive(false);

        CameraTrack.me.myPicblockForwarder.SetActive(false);
        CameraTrack.me.myPicblockBacker.SetActive(false);


        // auto reveals the balls. Otherwise the state alternates: with everything shown, the balls
        // are hidden and the reveal state is reset. If not, ShowBalls(false) is called.
        if(auto)
        {
            myTarget.GetComponent<Picblocker>().RevealBalls();
        }
        else if(CameraTrack.fullShown)
        {
            myTarget.GetComponent<Picblocker>().HideBalls();
            myTarget.GetComponent<Picblocker>().curReveal = 0;
            myTarget.GetComponent<Picblocker>().revealed = false;
            // fullShown is static, so it is shared by every instance.
            CameraTrack.fullShown = false;
        }
        else
        {
            myTarget.GetComponent<Picblocker>().ShowBalls(false);
        }
    }
}
