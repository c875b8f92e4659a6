/*
 * Moves an object in a straight line from its position to a target over completeTime seconds, then
 * snaps to the target and disables itself.
 */
using UnityEngine;
using System.Windows.Forms;
using Ookii.Dialogs;


public class Moveto : MonoBehaviour
{
    public float completeTime = 1;
    public float completion = 0;

    public Vector3 startPos;
    public Vector3 targetPos;


    // Update is called once per frame
    void Update()
    {
        if(completion >= 1)
        {
            InstantComplete();
            return;
        }

        // completeTime 2 adds about 1/120 per frame at 60 fps, so the move takes about 120 frames.
        completion = completion + (Time.deltaTime/ completeTime);
        transform.position = Vector3.Lerp(startPos, targetPos, completion);
    }


    /// <summary>
    /// Re-enabling restarts Update from the current position; completion reset to 0 starts the
    /// interpolation over.
    /// </summary>
    public void SetNewTarget(Vector3 newTarg)
    {
        startPos = transform.position;
        completion = 0;
        targetPos = newTarg;
        enabled = true;
    }

    public void InstantComplete()
    {
        completion = 1;
        transform.position = targetPos;
        // Disabling stops Update until SetNewTarget is called again.
        enabled = false;
    }

}
