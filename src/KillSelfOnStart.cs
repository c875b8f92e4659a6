/*
 * Destroys its whole GameObject on the first Start, not just this component.
 */
using UnityEngine;

public class KillSelfOnStart : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject);
    }
}
