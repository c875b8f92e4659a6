/*
 * Runs a row of picture blocks that the camera steps along. It also runs the on-screen editor for
 * waypoint text and the hover tooltip. Start builds three blocks, and MakeNewPicBlock keeps maxPos
 * equal to the last index of myPicBlocks, so a block's list index is its place in the row.
 * nextPicture moves currentPos, sends the camera's Moveto to the new block and points the click
 * handlers at it; SetupText and ResizeWaypointText then show, hide and lay out the editor controls
 * for curWaypoint. Update raycasts under the cursor each frame and passes any ToolDesc text to
 * ResizeToolText, and DeletePicBlock removes a block and can close the gap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraTrack : MonoBehaviour
{
    public Camera myPerspectiveCam;
    /// <summary>
    /// Static copies of the inspector fields, so other scripts can reach them without a reference;
    /// they are null until Start runs.
    /// </summary>
    public static Camera perspectiveCam;

    public Camera myMenuCam;
    public static Camera menuCam;
    public static CameraTrack me;

    /// <summary>
    /// Index of the block the camera is on; it ranges from 0 to maxPos.
    /// </summary>
    public int currentPos;
    /// <summary>
    /// Index of the last block in myPicBlocks; it starts at -1, so the first MakeNewPicBlock gives
    /// index 0.
    /// </summary>
    public int maxPos;
    public bool theaterMode;

    public GameObject picPrefab;
    public List<GameObject> myPicBlocks;
    public Vector3 picBlockPosAdjust = new Vector3();

    /// <summary>
    /// When true, myBall is a waypoint being carried; nextPicture drops it back to its stored
    /// myPos.
    /// </summary>
    public static bool ballin = false;
    public static GameObject myBall;
    public Material normalBallColor;
    public Material highlightBallColor;
    public Material editedBallColor;
    public Material normalTextboxColor;

    /// <summary>
    /// In this class it is only ever set to true, by backward steps in nextPicture.
    /// </summary>
    public static bool fullShown = false;

    /// <summary>
    /// The waypoint whose text the input field edits; while it is null, EditedText and
    /// DoneEditingText do nothing.
    /// </summary>
    public GameObject curWaypoint;
    public GameObject myInputter;
    public Vector3 inputPosAdjust = new Vector3();
    public GameObject myInputText;
    public GameObject myDeleter;
    public GameObject myReMover;
    public GameObject myMoveForwarder;
    public GameObject myMoveBacker;
    public GameObject myTextHighlight;

    public GameObject myToolText;
    public Vector3 toolHighlightDefaultPos = new Vector3(26f, -17.5f, 63.5f);
    public Vector3 toolTextPosAdjust = new Vector3();
    public GameObject myToolHighlight;
    public GameObject myPicblockClearer;
    public GameObject myPicblockKiller;
    public GameObject myPicblockForwarder;
    public GameObject myPicblockBacker;
    /// <summary>
    /// Base position for the tooltip highlight. Start sets it from toolHighlightDefaultPos, and
    /// ResizeToolText adds its offsets to it.
    /// </summary>
    public Vector3 toolHighlightPos;

    public GameObject currentHighlight;
    public GameObject stepperButton;
    public WWW failExample;
    public int id;

    // Start is called before the first frame update
    void Start()
    {
        // The statics are assigned first, before any picture blocks are made.
        perspectiveCam = myPerspectiveCam;
        menuCam = myMenuCam;
        me = this;
        Highlight.setup(currentHighlight);

        toolHighlightPos = toolHighlightDefaultPos;

        // This overrides any inspector value, and it must come before the MakeNewPicBlock calls,
        // because getPicblockPos reads it.
        picBlockPosAdjust = new Vector3(-20f, 0.7f, 3.5f);

        theaterMode = false;

        currentPos = 0;
        // With maxPos at -1, the three calls below create blocks 0, 1 and 2 and leave maxPos at 2.
        maxPos = -1;
        MakeNewPicBlock("", "", false);
        MakeNewPicBlock("", "", false);
        MakeNewPicBlock("", "", false);

        // The rotate, expand and waypoint click handlers start on block 0, which matches
        // currentPos; nextPicture points them at each new block.
        FindObjectOfType<RotateTargetOnClick>().myTarget = myPicBlocks[0];
        FindObjectOfType<ExpandTargetOnClick>().myTarget = myPicBlocks[0];
        foreach (NextWaypointOnClick x in FindObjectsOfType<NextWaypointOnClick>())
        {
            x.myTarget = myPicBlocks[0];
        }

        // The text editor starts hidden, as SetupText with a level of 0 or less would leave it.
        myInputter.GetComponent<Image>().enabled = false;
        foreach (Transform x in myInputter.transform)
        {
            x.gameObject.SetActive(false);
        }
        myDeleter.SetActive(false);
        myReMover.SetActive(false);
        myMoveForwarder.SetActive(false);
        myMoveBacker.SetActive(false);
        myTextHighlight.SetActive(false);

        failExample = new WWW("file:///Failure");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        RaycastHit hit;
        // The main camera is tried first; the perspective camera is only tried when the main ray
        // hits nothing at all, not when it hits an object without a ToolDesc.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            ToolDesc toolDesc = hit.transform.gameObject.GetComponent<ToolDesc>();
            if (toolDesc != null)
            {
                ResizeToolText(toolDesc.myDesc, -1);
            }
        } else if (Physics.Raycast(perspectiveCam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            ToolDesc toolDesc = hit.transform.gameObject.GetComponent<ToolDesc>();
            if (toolDesc != null)
            {
                // For blocks that carry LoadImageOnClick, the block's index is passed so
                // ResizeToolText can tell the current block from the others; IndexOf gives -1 for
                // objects not in the list.
                ResizeToolText(toolDesc.myDesc, (hit.transform.gameObject.GetComponent<LoadImageOnClick>() == null) ? -1 : myPicBlocks.IndexOf(hit.transform.gameObject));
            }
        }
        
    }

    /// <summary>
    /// forwards is 1 to step to the next block and 0 (or any other value) to step back; the text
    /// being edited is saved first.
    /// </summary>
    public void nextPicture(int forwards)
    {
        DoneEditingText(myInputter);

        // At either end of the row nothing moves: the editor closes and the current block's
        // waypoints are hidden.
        if ((forwards == 0 && currentPos == 0) || (forwards == 1 && currentPos == maxPos))
        {
            SetupText(null, "", 0);
            myPicBlocks[currentPos].GetComponent<Picblocker>().HideBalls();
            return;
        }
        if (currentPos <= maxPos) { myPicBlocks[currentPos].GetComponent<Picblocker>().HideBalls(); }

        if (forwards == 0)
        {
            // Stepping back starts the Revealer on the block being entered with revealing true;
            // stepping forward starts it on the block being left with revealing false.
            myPicBlocks[currentPos - 1].GetComponent<Revealer>().revealing = true;
            myPicBlocks[currentPos - 1].GetComponent<Revealer>().enabled = true;
            --currentPos;
        } else
        {
            myPicBlocks[currentPos].GetComponent<Revealer>().revealing = false;
            myPicBlocks[currentPos].GetComponent<Revealer>().enabled = true;
            ++currentPos;
            if (currentPos > maxPos)
            {
                MakeNewPicBlock("", "", false);
            }
        }

        // The camera target follows the block's spacing. Without theater mode, position 2 with the
        // Start adjustment gives (0,0,0)+(-40,1.4,7) = (-40,1.4,7), which is a fixed (16,-0.7,7)
        // from getPicblockPos(2) = (-56,2.1,0); theater mode instead tracks the block's z at 0.998
        // per step.
        GetComponent<Moveto>().SetNewTarget(new Vector3(0, 0, theaterMode ? -7 + 0.998f * currentPos : 0f) + picBlockPosAdjust * currentPos);
        // Only a backward step shows the waypoints of the block entered.
        if (forwards != 1) { fullShown = true; myPicBlocks[currentPos].GetComponent<Picblocker>().ShowBalls(true); }

        FindObjectOfType<RotateTargetOnClick>().myTarget = myPicBlocks[currentPos];
        FindObjectOfType<ExpandTargetOnClick>().myTarget = myPicBlocks[currentPos];
        foreach (NextWaypointOnClick x in FindObjectsOfType<NextWaypointOnClick>())
        {
            x.myTarget = myPicBlocks[currentPos];
        }

        // A carried waypoint goes back to its saved myPos, and its hover and click components are
        // swapped back, so it is never left behind on the old block.
        if (ballin)
        {
            ballin = false;
            myBall.GetComponent<Moveto>().enabled = true;
            myBall.GetComponent<Moveto>().SetNewTarget(myBall.GetComponent<EditWaypointOnClick>().myPos);
            myBall.GetComponent<HoverTo>().enabled = false;
            myBall.GetComponent<EditWaypointOnClick>().enabled = true;
        }

        // A forward step closes the editor with level 0; a backward step uses -1, which also shows
        // the block tools.
        SetupText(null, "", ((forwards == 1) ? 0 : -1));
    }

    /// <summary>
    /// Called on each change to the field, it stores the text in the waypoint at once and lays it
    /// out in editing style.
    /// </summary>
    public void EditedText(GameObject textBox)
    {
        if (!curWaypoint) { return; }
        print("Editing a waypoint " + textBox.GetComponent<InputField>().text);
        curWaypoint.GetComponent<EditWaypointOnClick>().myText = textBox.GetComponent<InputField>().text;

        string textToShow = textBox.GetComponent<InputField>().text;
        ResizeWaypointText(textToShow, true);
    }

    /// <summary>
    /// Same store as EditedText, but in non-editing style, so empty text hides the label.
    /// </summary>
    public void DoneEditingText(GameObject textBox)
    {
        if (!curWaypoint) { return; }
        print("Edited a waypoint " + textBox.GetComponent<InputField>().text + " size " + textBox.GetComponent<InputField>().text.Length);
        curWaypoint.GetComponent<EditWaypointOnClick>().myText = textBox.GetComponent<InputField>().text;

        string textToShow = textBox.GetComponent<InputField>().text;

        ResizeWaypointText(textToShow, false);
    }

    public void ResizeWaypointText(string textToShow, bool editing)
    {
        Debug.LogWarning("resizing something to text " + textToShow);
        // An empty label is hidden only when not editing; while editing, the highlight stays so
        // the empty field can still be seen.
        if (textToShow == "" && !editing)
        {
            myInputText.SetActive(false);
            return;
        }

        myInputText.SetActive(true);
        myInputText.GetComponent<Text>().text = textToShow;
        myTextHighlight.SetActive(true);
        myTextHighlight.GetComponent<Renderer>().material = editing ? highlightBallColor : normalTextboxColor;

        // A preferredWidth under 725 (29 × 25) uses the narrow layout, where the highlight and
        // buttons follow the text width.
        if ((myInputText.GetComponent<Text>().preferredWidth / 25f) < 29f)
        {
            // Width is preferredWidth × 0.0384 + 3, so 500 gives about 22.2, and empty text gives
            // a fixed 30.39. Height is 4 + 1.5 per whole line, rounded down after adding one: a
            // preferredHeight of 50 gives 5.5, and 60 gives 7.
            myTextHighlight.transform.localScale = new Vector3(textToShow.Length == 0 ? 30.3863f : myInputText.GetComponent<Text>().preferredWidth * 0.0383561630f + 3f, 4 + (int)((myInputText.GetComponent<Text>().preferredHeight / 60) + 1) * 1.5f, 1);
            myTextHighlight.transform.localPosition = new Vector3(-23f, -21.7f, 68f);
            // The input field rises 4 units for each whole 60 of text height.
            myInputter.transform.localPosition = new Vector3(-79.2f, -74.1f + 4f * (int)(myInputText.GetComponent<Text>().preferredHeight / 60f), 211);
            // The four buttons shift right by preferredWidth × 0.019, so 500 moves the deleter to
            // -3.6; empty text uses a fixed 13.1 shift.
            myDeleter.transform.localPosition = new Vector3(-13.1f + (textToShow.Length == 0 ? 13.1f : myInputText.GetComponent<Text>().preferredWidth * 0.019f), -19f, 69.2f);
            myReMover.transform.localPosition = new Vector3(-18.1f + (textToShow.Length == 0 ? 13.1f : myInputText.GetComponent<Text>().preferredWidth * 0.019f), -19f, 69.2f);
            myMoveForwarder.transform.localPosition = new Vector3(-13.1f + (textToShow.Length == 0 ? 13.1f : myInputText.GetComponent<Text>().preferredWidth * 0.019f), -24f, 69.2f);
            myMoveBacker.transform.localPosition = new Vector3(-18.1f + (textToShow.Length == 0 ? 13.1f : myInputText.GetComponent<Text>().preferredWidth * 0.019f), -24f, 69.2f);
            print("Pref small width of " + myInputText.GetComponent<Text>().text + " is " + myInputText.GetComponent<Text>().preferredWidth + " ( is this '' ? : " + (textToShow == "") + ")");

            return;
        }

        // Wide text gets a fixed width of 31 and fixed button places, and the highlight rises 0.2
        // per whole 60 of text height.
        myTextHighlight.transform.localScale = new Vector3(31, 4 + (int)((myInputText.GetComponent<Text>().preferredHeight / 60) + 1) * 1.5f, 1);
        myTextHighlight.transform.localPosition = new Vector3(-23f, -21.7f + 0.2f * (int)(myInputText.GetComponent<Text>().preferredHeight / 60f), 68f);
        myInputter.transform.localPosition = new Vector3(-79.2f, -74.1f + 4f * (int)(myInputText.GetComponent<Text>().preferredHeight / 60f), 211);
        myDeleter.transform.localPosition = new Vector3(0.3f, -19f, 69.2f);
        myReMover.transform.localPosition = new Vector3(-4.7f, -19f, 69.2f);
        myMoveForwarder.transform.localPosition = new Vector3(0.3f, -24f, 69.2f);
        myMoveBacker.transform.localPosition = new Vector3(-4.7f, -24f, 69.2f);
        print("Pref large height " + myInputText.GetComponent<Text>().preferredHeight + " which is " + ((int)((myInputText.GetComponent<Text>().preferredHeight / 60f) + 1f)));
    }

    public void ResizeToolText(string textToShow, int picNumber)
    {
        // The colours and fade values are reset on every call. Update calls this each frame the
        // cursor rests on a described object, so the fade starts over while hovering.
        myToolText.GetComponent<Text>().color = Color.black;

        myToolText.GetComponent<FadeTextOverTime>().enabled = true;
        myToolText.GetComponent<FadeTextOverTime>().buffer = 30;
        myToolHighlight.GetComponent<Renderer>().material.color = Color.white;
        myToolHighlight.GetComponent<FadeOverTime>().enabled = true;
        myToolHighlight.GetComponent<FadeOverTime>().buffer = 30;
        myToolHighlight.GetComponent<FadeOverTime>().currentPercent = 1f;

        // While a waypoint is carried, the image prompt becomes a move prompt, but only over the
        // current block; other blocks return early without setting the text.
        if (textToShow == "Click to change this room's image" && ballin)
        {
            if (picNumber != currentPos)
            {
                print("not gonna tooltip for " + picNumber + " that should be " + currentPos);
                return;
            }
            textToShow = "Click to move the waypoint to that spot";
        }

        myToolText.GetComponent<Text>().text = textToShow;

        // Text of 28 characters or more uses a block layout. Its height grows 2.5 per line,
        // counted as in ResizeWaypointText, and the highlight moves down 0.9 per whole 60 of text
        // height.
        if (textToShow.Length >= 28)
        {
            myToolHighlight.transform.localScale = new Vector3(30f, 3 + (int)((myToolText.GetComponent<Text>().preferredHeight / 60) + 1) * 2.5f, 1);
            myToolHighlight.transform.localPosition = new Vector3(0, -(0.9f * (int)(myToolText.GetComponent<Text>().preferredHeight / 60)), 0) + toolHighlightPos;
            myToolText.transform.localPosition = new Vector3(91.2f, -80.7f + myToolText.GetComponent<Text>().preferredHeight / 60 * 1f, 211f) + toolTextPosAdjust;
            return;
        }
        // Short text sizes the highlight at its length + 2, so "Delete" gives 8; empty text gives
        // 22.
        myToolHighlight.transform.localScale = new Vector3((textToShow.Length == 0 ? 20: textToShow.Length) + 2, 4.75f, 1);
        myToolHighlight.transform.localPosition = toolHighlightPos;
        myToolText.transform.localPosition = new Vector3(91.2f, -80.7f, 211f) + toolTextPosAdjust;

    }

    /// <summary>
    /// setupLevel 2 opens the editor on newWaypoint; any other positive level shows the field
    /// without choosing a waypoint; 0 closes the editor; -1 closes it and shows the block tools.
    /// </summary>
    public void SetupText(GameObject newWaypoint, string textToShow, int setupLevel)
    {
        // The last waypoint gets its resting colour back, edited if it has text. curWaypoint is
        // only replaced here when one was already set; level 2 sets it either way.
        if (curWaypoint != null) {
            curWaypoint.GetComponent<Renderer>().material = curWaypoint.GetComponent<EditWaypointOnClick>().myText == "" ? normalBallColor : editedBallColor;
            curWaypoint = newWaypoint;
        }

        if (setupLevel <= 0)
        {
            myTextHighlight.SetActive(false);
            myInputter.GetComponent<Image>().enabled = false;
            foreach (Transform x in myInputter.transform)
            {
                x.gameObject.SetActive(false);
            }
            myInputText.SetActive(false);
            myDeleter.SetActive(false);
            myReMover.SetActive(false);
            myMoveForwarder.SetActive(false);
            myMoveBacker.SetActive(false);

            if (setupLevel == -1)
            {
                myPicblockClearer.SetActive(true);
                myPicblockKiller.SetActive(true);
                // The back and forward block tools are shown only where there is a block in that
                // direction.
                myPicblockBacker.SetActive(currentPos != 0);
                myPicblockForwarder.SetActive(currentPos != maxPos);
            }

            return;
        } else
        {
            // Any positive level hides the block tools, so they never show together with the
            // waypoint editor.
            myPicblockClearer.SetActive(false);
            myPicblockKiller.SetActive(false);
            myPicblockForwarder.SetActive(false);
            myPicblockBacker.SetActive(false);
        }

        if (setupLevel == 2)
        {
            myInputter.GetComponent<InputField>().text = textToShow;
            foreach (Transform x in myInputter.transform)
            {
                x.gameObject.SetActive(true);
            }
            // Level 2 needs a non-null newWaypoint and a current block with at least one waypoint,
            // as both are read below.
            curWaypoint = newWaypoint;
            curWaypoint.GetComponent<Renderer>().material = highlightBallColor;
            myDeleter.SetActive(true);
            myReMover.SetActive(true);
            // The move-back button is hidden for the first waypoint and move-forward for the last,
            // so a waypoint can't be moved off either end.
            myMoveBacker.SetActive((curWaypoint != myPicBlocks[currentPos].GetComponent<Picblocker>().myBalls[0]));
            myMoveForwarder.SetActive(curWaypoint != myPicBlocks[currentPos].GetComponent<Picblocker>().myBalls[myPicBlocks[currentPos].GetComponent<Picblocker>().myBalls.Count - 1]);

            ResizeWaypointText(textToShow, true);
        } else
        {
            myInputter.GetComponent<InputField>().text = textToShow;
            foreach (Transform x in myInputter.transform)
            {
                x.gameObject.SetActive(true);
            }

            ResizeWaypointText(textToShow, false);
        }
    }

    public void MakeNewPicBlock(string palaceName, string trueName, bool isPreset)
    {
        // maxPos goes up before Add, so the new block lands at index maxPos as long as the list
        // and maxPos stayed in step.
        ++maxPos;
        myPicBlocks.Add(Instantiate(picPrefab, getPicblockPos(maxPos), Quaternion.identity));
        // The name holds the index at creation; DeletePicBlock does not rename blocks, so names
        // can drift from their indices.
        myPicBlocks[maxPos].name = "Picblock " + maxPos;
        myPicBlocks[maxPos].GetComponent<Picblocker>().Init();

        // Init always runs first; the image is set up only when trueName is not empty.
        if (trueName != "")
        {
            myPicBlocks[maxPos].GetComponent<Picblocker>().setupImage(palaceName, trueName, isPreset);
        }
    }

    public void MakeNewPicBlock(Material givenMat)
    {
        ++maxPos;
        myPicBlocks.Add(Instantiate(picPrefab, getPicblockPos(maxPos), Quaternion.identity));
        myPicBlocks[maxPos].name = "Picblock " + maxPos;
        myPicBlocks[maxPos].GetComponent<Picblocker>().Init();
        // The implicit bool test of a Unity object skips null, and so the prefab's material is
        // kept.
        if (givenMat)
        {
            myPicBlocks[maxPos].GetComponent<Renderer>().material = givenMat;
        }
    }

    public Vector3 getPicblockPos(int position)
    {
        // The base is (-16,0.7,-7) plus the adjustment per step, and theater mode adds one unit of
        // z per step. Position 1 without theater mode gives (-36,1.4,-3.5).
        return new Vector3(-16, 0.7f, -7 + (theaterMode ? position : 0)) + picBlockPosAdjust * position;
    }

    public void DeletePicBlock(int position, bool repositionAfter)
    {
        print("current and max is " + currentPos + " and " + maxPos);

        // When the camera sits on the last block (and not on block 0), it first steps back one.
        // With repositioning it moves through nextPicture; without it, only the index changes. For
        // example, current 2 and max 2 become current 1.
        if (currentPos >= maxPos && currentPos != 0)
        {
            if (repositionAfter)
            {
                nextPicture(0);
            } else
            {
                --currentPos;
            }
        }

        // -1, or an index past maxPos, removes block 0 instead.
        if (position <= maxPos && position != -1)
        {
            // The block's waypoints are destroyed along with it, iterating over a copy of the
            // list.
            foreach (GameObject x in new List<GameObject>(myPicBlocks[position].GetComponent<Picblocker>().myBalls))
            {
                Destroy(x);
            }
            Destroy(myPicBlocks[position]);
            myPicBlocks.RemoveAt(position);
        } else
        {
            foreach (GameObject x in new List<GameObject>(myPicBlocks[0].GetComponent<Picblocker>().myBalls))
            {
                Destroy(x);
            }
            Destroy(myPicBlocks[0]);
            myPicBlocks.RemoveAt(0);
        }

        --maxPos;

        // Each block left is moved to the slot for its new index, and its waypoints, with their
        // stored myPos, move by the same amount, so a carried waypoint still returns to the right
        // place.
        if (repositionAfter)
        {
            int i = 0;
            foreach (GameObject x in myPicBlocks)
            {
                Vector3 oldPos = x.transform.position;
                x.transform.position = getPicblockPos(i);

                oldPos = oldPos - x.transform.position;

                foreach (GameObject y in x.GetComponent<Picblocker>().myBalls)
                {
                    y.transform.position = y.transform.position - oldPos;
                    y.GetComponent<EditWaypointOnClick>().myPos = y.GetComponent<EditWaypointOnClick>().myPos - oldPos;
                }

                ++i;
            }

            myPicBlocks[currentPos].GetComponent<Picblocker>().ShowBalls(true);
        }
    }
}
