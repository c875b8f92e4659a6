/*
 * Turns a fixed horizontal field of view into the vertical fieldOfView Unity expects, recomputed
 * every frame for the current aspect ratio, editor included.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ScreenScalePerspective : MonoBehaviour {
	public float sceneWidth = 1000; // Desired scene width
	public float horizontalFoV = 90;
	public Camera myCam;

	void Start () {
		myCam = GetComponent<Camera>();
	}


	void Update () {
		float halfFovRad = 0.5f * horizontalFoV * Mathf.Deg2Rad;
		// Example: 90 degrees on a 1920x1080 screen gives tan(45°) × 1080/1920 = 0.5625, and 2 ×
		// atan(0.5625) is about 58.7 degrees vertical.
		float verticalHalfFovRad = Mathf.Tan(halfFovRad) * Screen.height / Screen.width;
		float verticalFovRad = 2 * Mathf.Atan(verticalHalfFovRad);
		float verticalFov = Mathf.Rad2Deg * verticalFovRad;
		myCam.fieldOfView = verticalFov;
	}
}
