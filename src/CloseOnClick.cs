/*
 * Quits the application when clicked; Unity ignores Application.Quit inside the editor.
 */
using UnityEngine;
using Ookii.Dialogs;



public class CloseOnClick : OnClicker {

    override public void OnClick()
    {
        Application.Quit();
    }

}
