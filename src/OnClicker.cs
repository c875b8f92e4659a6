/*
 * Base class for every clickable tool. Each instance raycasts on every left mouse press and calls
 * its overridable OnClick when the hit object's name equals its own.
 */
using UnityEngine;

public class OnClicker : MonoBehaviour
{
    public bool usePerspectiveCamera = false;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // Rays come from CameraTrack.perspectiveCam when usePerspectiveCamera is set,
            // otherwise from Camera.main.
            if(Physics.Raycast(usePerspectiveCamera ? CameraTrack.perspectiveCam.ScreenPointToRay(Input.mousePosition):Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                // Matching by name rather than by reference means any collider whose object has
                // this name triggers the click.
                if(hit.transform.name == this.name)
                {
                    OnClick();
                }
            }

        }

    }

    public virtual void OnClick()
    {
        Debug.Log("ERROR: this onclick should be overwritten " + gameObject.name);
    }
}
