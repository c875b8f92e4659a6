using UnityEngine;
using UnityEngine.UI;

// The game's scene, as the engine would load it: every object with its components and wired fields.
// World objects are on layer 0; the HUD is on layer 5, children of Rig, seen by the Main Camera only.
public class Scene
{
    const int Hud = 5;
    readonly GameObject rig;
    readonly Material button = Paint("Button", new Color(0.6f, 0.8f, 1f));

    public Scene()
    {
        rig = new GameObject("Rig");
        CameraTrack track = rig.AddComponent<CameraTrack>();
        rig.AddComponent<Moveto>().enabled = false;
        GameObject menuCam = Child("Main Camera", rig, 0, 0, 0);
        menuCam.tag = "MainCamera";
        track.myMenuCam = menuCam.AddComponent<Camera>();
        track.myMenuCam.orthographic = true;
        track.myMenuCam.cullingMask = 1 << Hud;
        menuCam.AddComponent<ScreenScaleOrtho>();
        GameObject perspectiveCam = Child("Perspective Camera", rig, 0, 0, 0);
        track.myPerspectiveCam = perspectiveCam.AddComponent<Camera>();
        track.myPerspectiveCam.cullingMask = ~(1 << Hud);
        perspectiveCam.AddComponent<ScreenScalePerspective>();

        track.normalBallColor = Paint("Normal ball", new Color(0.7f, 0.7f, 0.7f));
        track.highlightBallColor = Paint("Highlight ball", new Color(1f, 0.9f, 0.2f));
        track.editedBallColor = Paint("Edited ball", new Color(0.3f, 0.8f, 0.3f));
        track.normalTextboxColor = Paint("Textbox", new Color(0.95f, 0.95f, 0.9f));

        GameObject picblock = Prefab("Picblock", Paint("Picture", Color.white));
        picblock.transform.localScale = new Vector3(1, 10, 15);
        Picblocker picker = picblock.AddComponent<Picblocker>();
        picker.normalBallColor = track.normalBallColor;
        picker.highlightBallColor = track.highlightBallColor;
        picker.editedBallColor = track.editedBallColor;
        picblock.AddComponent<Revealer>();
        picblock.AddComponent<Moveto>().enabled = false;
        picblock.AddComponent<LoadImageOnClick>().usePerspectiveCamera = true;
        picblock.AddComponent<ToolDesc>().myDesc = "Click to change this room's image";
        picblock.AddComponent<BoxCollider>();
        track.picPrefab = picblock;

        GameObject wayball = Prefab("Wayball", track.normalBallColor);
        wayball.AddComponent<Moveto>().enabled = false;
        wayball.AddComponent<HoverTo>().enabled = false;
        wayball.AddComponent<EditWaypointOnClick>().usePerspectiveCamera = true;
        wayball.AddComponent<BoxCollider>();
        wayball.AddComponent<ToolDesc>().myDesc = "Click to edit this waypoint";

        Button("Forward", "Go to the next room", 30, -25).AddComponent<MoveCamOnClick>().moveForward = true;
        Button("Back", "Go back to the previous room", -30, -25).AddComponent<MoveCamOnClick>();
        Button("Rotate", "Rotate this room's image", -20, -25).AddComponent<RotateTargetOnClick>();
        Button("Expand", "Stretch this room's image", -15, -25).AddComponent<ExpandTargetOnClick>();
        Button("Waypoint", "Make a waypoint, then click the image to place it", -10, -25).AddComponent<MakeBallOnClick>().myBall = wayball;
        track.stepperButton = Button("Next", "Show the next waypoint and its note", 0, -25);
        track.stepperButton.AddComponent<NextWaypointOnClick>();
        Button("Auto", "Reveal this room's waypoints one by one", 5, -25).AddComponent<NextWaypointOnClick>().auto = true;
        SavestateOnClick saver = Button("Save", "Save this memory palace", 20, 25).AddComponent<SavestateOnClick>();
        LoadstateOnClick loader = Button("Load", "Load a memory palace", 25, 25).AddComponent<LoadstateOnClick>();
        loader.myBallPrefab = wayball;
        GameObject help = Button("Help", "How to use this memory palace", 0, 0);
        help.transform.localScale = new Vector3(40, 20, 1);
        track.currentHighlight = Button("Tutorial", "Load the tutorial", 0, -5, help);
        LoadRoomOnClick tutorial = track.currentHighlight.AddComponent<LoadRoomOnClick>();
        tutorial.fullRoomText = "Tutorial/Tutorial";
        tutorial.myLoader = loader;
        tutorial.helpmenuObject = help;
        Button("Folder", "Open the folder of your memory palaces", 15, 25).AddComponent<OpenFolderOnClick>();
        Button("Quit", "Quit", 30, 25).AddComponent<CloseOnClick>();
        Button("Test", "Show where the memory palaces are kept", 10, 25).AddComponent<TestOnClick>();

        ClearWaypointsOnClick clearer = (track.myPicblockClearer = Button("Clear", "Remove all waypoints from the current image", -30, -20)).AddComponent<ClearWaypointsOnClick>();
        clearer.warnMat = Paint("Warn", new Color(1f, 0.6f, 0.1f));
        clearer.realMat = Paint("Really", new Color(1f, 0.1f, 0.1f));
        track.myPicblockClearer.GetComponent<Renderer>().sharedMaterial = clearer.warnMat;
        DeletePicblockOnClick killer = (track.myPicblockKiller = Button("Kill", "Remove the current image slide entirely", -25, -20)).AddComponent<DeletePicblockOnClick>();
        killer.warnMat = clearer.warnMat;
        killer.realMat = clearer.realMat;
        killer.blankMat = Paint("Blank", new Color(0.2f, 0.2f, 0.2f));
        track.myPicblockKiller.GetComponent<Renderer>().sharedMaterial = killer.warnMat;
        (track.myPicblockForwarder = Button("RoomForward", "Move this room one later", -15, -20)).AddComponent<ReorderPicblockOnClick>().forwards = true;
        (track.myPicblockBacker = Button("RoomBack", "Move this room one earlier", -20, -20)).AddComponent<ReorderPicblockOnClick>();
        track.myPicblockBacker.SetActive(false);

        GameObject inputter = Child("Inputter", rig, -79.2f, -74.1f, 211);
        saver.myInputter = inputter;
        inputter.AddComponent<Image>();
        InputField field = inputter.AddComponent<InputField>();
        field.onValueChanged.AddListener(text => track.EditedText(inputter));
        field.onEndEdit.AddListener(text => track.DoneEditingText(inputter));
        Child("Input Text", inputter, 0, 0, 0).AddComponent<Text>();
        track.myInputter = inputter;
        track.myInputText = Child("InputText", rig, -23f, -21.7f, 67f);
        track.myInputText.AddComponent<Text>();
        track.myInputText.SetActive(false);
        (track.myTextHighlight = Button("TextHighlight", "Click to edit this note", -23f, -21.7f)).AddComponent<EditCurwaypointOnClick>();
        (track.myDeleter = Button("Delete", "Delete this waypoint", -13.1f, -19f)).AddComponent<DeleteWaypointOnClick>();
        (track.myReMover = Button("Move", "Move this waypoint, then click the image where it goes", -18.1f, -19f)).AddComponent<ReMoveWaypointOnClick>();
        (track.myMoveForwarder = Button("WaypointForward", "Make this waypoint come later", -13.1f, -24f)).AddComponent<ReorderWaypointOnClick>().forwards = true;
        (track.myMoveBacker = Button("WaypointBack", "Make this waypoint come earlier", -18.1f, -24f)).AddComponent<ReorderWaypointOnClick>();
        track.myToolText = Child("ToolText", rig, 91.2f, -80.7f, 211f);
        track.myToolText.AddComponent<Text>();
        track.myToolText.AddComponent<FadeTextOverTime>();
        track.myToolHighlight = Child("ToolHighlight", rig, 26f, -17.5f, 63.5f);
        track.myToolHighlight.AddComponent<Renderer>().sharedMaterial = Paint("Tool highlight", Color.white);
        track.myToolHighlight.AddComponent<FadeOverTime>();

        new GameObject("EditorOnly").AddComponent<KillSelfOnStart>();
    }

    static Material Paint(string name, Color color)
    {
        return new Material { name = name, color = color };
    }

    static GameObject Child(string name, GameObject parent, float x, float y, float z)
    {
        var g = new GameObject(name) { layer = Hud };
        g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    // A clickable HUD object with its tooltip.
    GameObject Button(string name, string desc, float x, float y, GameObject parent = null)
    {
        GameObject g = Child(name, parent ?? rig, x, y, parent == null ? 70 : -1);
        g.transform.localScale = new Vector3(4, 4, 1);
        g.AddComponent<Renderer>().sharedMaterial = button;
        g.AddComponent<BoxCollider>();
        g.AddComponent<ToolDesc>().myDesc = desc;
        return g;
    }

    // Kept inactive, as a prefab outside the scene is.
    static GameObject Prefab(string name, Material material)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        g.AddComponent<Renderer>().sharedMaterial = material;
        return g;
    }
}
