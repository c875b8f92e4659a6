// Plain stand-in for the Outline rendering effect component: it holds its settings and draws nothing.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineAndSilhouette }

    public Color OutlineColor { get; set; }
    public float OutlineWidth { get; set; }
    public Mode OutlineMode { get; set; }
}
