/*
 * Fades this object's material alpha toward zero after an optional frame delay, then disables
 * itself.
 */
using UnityEngine;

public class FadeOverTime : MonoBehaviour
{
    public int buffer = 0;
    public int fading = 1;
    Material myMat;
    void Start()
    {
        myMat = gameObject.GetComponent<Renderer>().material;
    }

    public float currentPercent = 1;
    void Update()
    {
        // buffer counts down one per frame; fading begins on the frame it reaches zero.
        buffer--;
        if(buffer > 0)
        {
            return;
        }

        // At 0.008 per frame, fading from full takes 125 frames. Alpha is currentPercent times
        // fading, so a fading of 0 stops on the first fading frame.
        currentPercent = currentPercent - 0.008f;
        Color newCol = myMat.color;
        newCol.a = currentPercent * fading;
        if(newCol.a <= 0)
        {
            // The component disables without writing the non-positive alpha, leaving the last
            // positive value applied.
            enabled = false;
        }
        else
        {
            myMat.color = newCol;
        }
    }
}
