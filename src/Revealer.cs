/*
 * Fades this object's material alpha up to 1 or down to 0 at one unit per second and then disables
 * itself. Example: from the default 0.1, a reveal takes about 0.9 seconds.
 */
using UnityEngine;

public class Revealer : MonoBehaviour {
	private Color startColor;
	private Material myMat;
	public bool revealing = true;
	public float curValue = 0.1f;
	// Use this for initialization
	void Start () {
		// Accessing .material gives this renderer its own material instance, so the fade does not
		// change other objects.
		myMat = GetComponent<Renderer>().material;
		if (myMat.HasProperty("_Color")) {
			startColor = myMat.color;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Stopping by disabling means callers must set revealing and re-enable the component to
		// fade again.
		if (revealing) {
			if (curValue >= 1) {
				enabled = false;
				return;
			}
		} else {
			if (curValue <= 0) {
				enabled = false;
				return;
			}
		}
		curValue += Time.deltaTime/1f *(revealing? 1 : -1);
		myMat.color = new Color (startColor.r, startColor.g, startColor.b, curValue);
	}
}
