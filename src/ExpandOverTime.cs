/*
 * Grows an object from zero to its original uniform scale in half a second, then removes only this
 * component.
 */
using UnityEngine;

public class ExpandOverTime : MonoBehaviour
{
    float startingScale;
    void Start()
    {
        startingScale = transform.localScale.x;
        transform.localScale = new Vector3(0,0,0);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds deltaTime/0.5 of the full scale, so at 60 fps roughly 30 frames reach
        // it; the check clamps any overshoot.
        float mover = (Time.deltaTime/0.5f);
        transform.localScale = transform.localScale + new Vector3(startingScale, startingScale, startingScale) * mover;
        if(transform.localScale.x >= startingScale)
        {
            transform.localScale = new Vector3(startingScale, startingScale, startingScale);
            Destroy(this);
        }
    }
}
