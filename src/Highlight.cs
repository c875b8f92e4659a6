/*
 * Gives one object at a time a pulsing outline. setup removes the previous highlight, then adds or
 * reuses a Highlight and an Outline and configures them. Each frame, Update pulses the outline
 * alpha. unhighlight destroys both components again.
 */
using UnityEngine;
using System.Windows.Forms;
using System.Diagnostics;
using Ookii.Dialogs;

public class Highlight : MonoBehaviour
{
    public Outline myOutline;
    public Color defaultColor;

    public bool isEmpty = false;


    public virtual void Update()
    {
        if(myOutline != null)
        {
            // Adds 0.4 + 0.3·sin(4t) to the alpha, a term between 0.1 and 0.7 that repeats about
            // every 1.57 seconds.
            myOutline.OutlineColor = defaultColor + new Color(0,0,0, 0.4f + (Mathf.Sin(Time.time * 4)* 0.3f)); 
        }
    }

    static public void setup(GameObject thisThing)
    {
        // Only the object stored as CameraTrack.me.currentHighlight is cleared here.
        if(CameraTrack.me.currentHighlight != null)
        {
            unhighlight(CameraTrack.me.currentHighlight);
        }

        Highlight newHighlight = thisThing.GetComponent<Highlight>();
        if(newHighlight == null)
        {
            newHighlight = thisThing.AddComponent<Highlight>();
        }

        if(newHighlight.myOutline == null)
        {
            newHighlight.myOutline = thisThing.AddComponent<Outline>();
        }

        if(thisThing.GetComponent<NextWaypointOnClick>() != null)
        {
            // Re-arms the three-click countdown NextWaypointOnClick uses to drop its highlight.
            thisThing.GetComponent<NextWaypointOnClick>().highlightClicksLeft = 3;
        }

        newHighlight.myOutline.OutlineWidth = 10;
        newHighlight.myOutline.OutlineMode = Outline.Mode.OutlineAndSilhouette;
        newHighlight.defaultColor = Color.white;
    
    }

    static public void unhighlight(GameObject thisThing)
    {
        UnityEngine.Debug.Log("highlight endstart");
        // Removal happens only when both the Highlight and its outline exist; a Highlight without
        // an outline is left in place.
        if(thisThing != null && thisThing.GetComponent<Highlight>() != null && thisThing.GetComponent<Highlight>().myOutline != null)
        {
            Destroy(thisThing.GetComponent<Highlight>().myOutline);
            Destroy(thisThing.GetComponent<Highlight>());
        }
    }

}
