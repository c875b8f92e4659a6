/*
 * Turns the target picture block a quarter turn each time it is clicked.
 */
using UnityEngine;

public class RotateTargetOnClick : OnClicker {
	public GameObject myTarget;
	public override void OnClick () {
		Debug.Log ("This is a ROTATE HIT YAE");
		myTarget.GetComponent<Picblocker> ().Rotate (1);
	}
}
