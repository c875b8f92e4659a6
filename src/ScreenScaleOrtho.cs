/*
 * Sets the orthographic size every frame, editor included, so the camera always shows sceneWidth
 * world units across whatever the window size. Example: 1000 units on a 1920x1080 screen gives
 * 1000/1920 × 1080 × 0.5 = 281.25.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ScreenScaleOrtho : MonoBehaviour {
	public float sceneWidth = 1000; // Desired scene width
	public Camera myCam;

	void Start () {
		myCam = GetComponent<Camera>();
	}


	void Update () {
		// Works in float because sceneWidth is a float, so there is no integer division.
		float unitsPerPixel = sceneWidth / Screen.width;
		float desiredHalfHeight = 0.5f * unitsPerPixel * Screen.height;
		myCam.orthographicSize = desiredHalfHeight;
	}
}
