/*
 * Loads a preset by the name in fullRoomText, hides the help menu and moves the highlight from
 * this button to the stepper button.
 */
using UnityEngine;

public class LoadRoomOnClick : OnClicker
{
    public string fullRoomText;
    public LoadstateOnClick myLoader;
    public GameObject helpmenuObject;
    override public void OnClick()
    {
        
        Debug.Log("startin up the tutorial loader");
        // The text goes to LoadPreset, which treats it as a preset file name.
        myLoader.LoadPreset(fullRoomText);
        helpmenuObject.SetActive(false);

        Highlight.unhighlight(gameObject);
        Highlight.setup(CameraTrack.me.stepperButton);
    }
}
