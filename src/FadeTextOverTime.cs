/*
 * Fades a UI Text's alpha by 0.008 per frame after a frame delay, disabling itself before alpha
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeTextOverTime : MonoBehaviour
{

    public int buffer = 0;
    void Update()
    {
        buffer--;
        if(buffer > 0)
        {
            return;
        }
        
        Color newCol = gameObject.GetComponent<Text>().color;
        // Subtracts from the text's current alpha, so starting at 0.5 ends after about 62 frames.
        newCol.a = newCol.a - 0.008f;
        if(newCol.a <= 0)
        {
            enabled = false;
        }
        else
        {
            gameObject.GetComponent<Text>().color = newCol;
        }
    }
}
