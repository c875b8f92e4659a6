/*
 * Clicking forwards Expand(-1) to the target's Picblocker.
 */
using UnityEngine;

public class ExpandTargetOnClick : OnClicker
{
    public GameObject myTarget;
    public float startYScale;
    public float startZScale;
    void Start()
    {
        // The start scales are read once from the target when this component starts.
        startYScale = myTarget.transform.localScale.y;
        startZScale = myTarget.transform.localScale.z;
    }

    override public void OnClick()
    {
        myTarget.GetComponent<Picblocker>().Expand(-1);
    }
}
