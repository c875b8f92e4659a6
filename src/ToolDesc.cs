using UnityEngine;

// The tooltip text that CameraTrack shows while the pointer is over this object.
public class ToolDesc : MonoBehaviour
{
    public string myDesc;
}
