/*
 * Opens the StreamingAssets Memories folder, or a given path in ShowExplorer, as a file URL in the
 * system handler.
 */
using UnityEngine;
using Ookii.Dialogs;



public class OpenFolderOnClick : OnClicker {
    public string myText = "";

    override public void OnClick()
    {
        Debug.Log("opening folder click");
        Application.OpenURL("file://" + Application.streamingAssetsPath + "/Memories/");
    }

     public void ShowExplorer(string itemPath)
    {
        // The last path opened is kept in myText.
        myText = itemPath;
        Application.OpenURL("file://" + itemPath);
        print("we just opened " + itemPath);
        print(Application.streamingAssetsPath + " is the path");

    }

}
