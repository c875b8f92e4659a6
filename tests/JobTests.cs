/*
 * Plays each job of the palace through typed commands, then checks the scene through the `look`
 * output and through components found by name. Every test starts from the fresh three-room scene
 * that the Game base builds. Tests about existing waypoints or saved palaces first call
 * LoadPalace, so their rooms hold the contents of P.txt. Expected positions follow the room
 * layout: each room sits 20 further left than the one before, 0.7 higher and 3.5 further forward,
 * and a placed waypoint lands at its room's position plus the click offset.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of shared/design.md, with the rules and error paths that job rests on.
public class JobTests : Game
{
    /// <summary>
    /// Arms waypoint making, clicks room 0 at offset (1, 2, 3), feeds an empty line and waits; from
    /// room 0 at (-16, 0.7, -7) the ball lands at (-15, 2.7, -4).
    /// </summary>
    const string PlaceWaypoint = "click Waypoint\nclick \"Picblock 0\" 1 2 3\n\nwait 70";

    [Fact]
    public void Start()
    {
        string look = Run("look");
        // The three starting rooms step by (-20, 0.7, 3.5) from one to the next.
        Assert.Contains("Picblock 0 at (-16, 0.7, -7)", look);
        Assert.Contains("Picblock 1 at (-36, 1.4, -3.5)", look);
        Assert.Contains("Picblock 2 at (-56, 2.1, 0)", look);
        Assert.Equal(3, CameraTrack.me.myPicBlocks.Count);
        // The leading newline matches these names only at the start of a line.
        Assert.DoesNotContain("\nDelete at", look);
        Assert.DoesNotContain("\nInputText at", look);
        Assert.Contains("Outline]", Look("Tutorial"));
        Assert.DoesNotContain("EditorOnly", look);
        Assert.Contains("orthographicSize 281.25", look);
        Assert.Contains("fieldOfView 58.72", look);
    }

    [Fact]
    public void Tooltip()
    {
        Run("wait 160", "hover Forward");
        // While the pointer rests on a button, its tooltip shows in opaque black.
        Assert.Contains("text \"Go to the next room\" RGBA(0, 0, 0, 1)", Look("ToolText"));
        // Once the pointer leaves, the text fades out and its fader switches itself off.
        Run("hover nothing", "wait 200");
        Assert.False(Get<FadeTextOverTime>("ToolText").enabled);
        Assert.True(Get<Text>("ToolText").color.a < 0.01f);
    }

    [Fact]
    public void NextAndPreviousRoom()
    {
        Run("click Forward", "wait 70");
        // One step forward moves the rig by exactly one room step from the origin.
        Assert.Contains("Rig at (-20, 0.7, 3.5)", Look("Rig"));
        // Back is clicked twice from room 1, so the rig stops at room 0 rather than going below
        // it.
        Run("click Back", "wait 70", "click Back", "wait 70");
        Assert.Equal(0, CameraTrack.me.currentPos);
        Assert.Contains("Rig at (0, 0, 0)", Look("Rig"));
    }

    [Fact]
    public void LoadPicture()
    {
        Png(memories + "cat.png", 40, 30);
        // The answer line is a path relative to the Memories folder.
        Run("click \"Picblock 0\"", "cat.png", "wait 2");
        Assert.Contains("texture cat.png 40x30", Look("Picblock 0"));
        Assert.Equal("cat.png", Room(0).myTrueName);
    }

    [Fact]
    public void RotatePicture()
    {
        Run("click Rotate");
        // Each rotation step is 90 degrees about x.
        Assert.Contains("rotation (90, 0, 0)", Look("Picblock 0"));
        Assert.Equal(1, Room(0).curRotate);
    }

    [Fact]
    public void StretchPicture()
    {
        // Each Expand click moves the picture through a cycle of four shapes; the fourth click
        // returns it to 10 by 15.
        Assert.Contains("scale (1, 14, 15)", Run("click Expand", "look"));
        Assert.Contains("scale (1, 10, 21)", Run("click Expand", "look"));
        Assert.Contains("scale (1, 14, 21)", Run("click Expand", "look"));
        Assert.Contains("scale (1, 10, 15)", Run("click Expand", "look"));
    }

    [Fact]
    public void MakeWaypoint()
    {
        // A second Waypoint click before any room is clicked places nothing.
        Assert.DoesNotContain("Wayball", Run("click Waypoint", "click Waypoint", "wait 1", "look"));
        Run(PlaceWaypoint);
        Assert.Contains("Wayball 1 at (-15, 2.7, -4)", Look("Wayball 1"));
        Assert.Equal("Wayball 1", Room(0).myBalls.Single().name);
    }

    [Fact]
    public void WriteNote()
    {
        // Typing into Inputter writes the note of the waypoint just placed and shows it as
        // InputText.
        Run(PlaceWaypoint, "type Inputter hello there");
        Assert.Equal("hello there", Room(0).myBalls[0].GetComponent<EditWaypointOnClick>().myText);
        Assert.Contains("text \"hello there\"", Look("InputText"));
        // Typing empty text hides InputText instead of showing an empty box.
        Run("type Inputter");
        Assert.Null(Look("InputText"));
    }

    [Fact]
    public void SelectWaypoint()
    {
        LoadPalace();
        Run("click \"Wayball 1\"");
        Assert.Equal("Wayball 1", CameraTrack.me.curWaypoint.name);
        // Selecting a waypoint copies its note into the input field and highlights the ball.
        Assert.Contains("input \"two\"", Look("Inputter"));
        Assert.Contains("material Highlight ball", Look("Wayball 1"));
    }

    [Fact]
    public void DeleteWaypoint()
    {
        LoadPalace();
        Run("click \"Wayball 0\"", "click Delete");
        Assert.Equal(new[] { "Wayball 1" }, Room(0).myBalls.Select(b => b.name));
        Assert.Null(Look("Wayball 0"));
    }

    [Fact]
    public void MoveWaypoint()
    {
        LoadPalace();
        // Room 0 at (-16, 0.7, -7) plus offset (0, -2, 0) puts the moved ball at (-16, -1.3, -7).
        Run("click \"Wayball 0\"", "click Move", "click \"Picblock 0\" 0 -2 0", "", "wait 70");
        Assert.Contains("Wayball 0 at (-16, -1.3, -7)", Look("Wayball 0"));
    }

    [Fact]
    public void ReorderWaypoints()
    {
        LoadPalace();
        // WaypointBack moves the selected waypoint one place earlier in its room's list.
        Run("click \"Wayball 1\"", "click WaypointBack");
        Assert.Equal(new[] { "Wayball 1", "Wayball 0" }, Room(0).myBalls.Select(b => b.name));
    }

    [Fact]
    public void ClearWaypoints()
    {
        LoadPalace();
        // The first Clear only asks for confirmation through the button's description; the second
        // one empties the room.
        Run("click Clear");
        Assert.Equal(2, Room(0).myBalls.Count);
        Assert.StartsWith("Are you sure?", Get<ToolDesc>("Clear").myDesc);
        Run("click Clear");
        Assert.Empty(Room(0).myBalls);
        Assert.Null(Look("Wayball 0"));
    }

    [Fact]
    public void DeleteRoom()
    {
        // Kill also needs two clicks, and the rooms after the deleted one move up into its place.
        Run("click Kill");
        Assert.Equal(3, CameraTrack.me.myPicBlocks.Count);
        Run("click Kill");
        Assert.Equal(new[] { "Picblock 1", "Picblock 2" }, CameraTrack.me.myPicBlocks.Select(b => b.name));
        Assert.Contains("Picblock 1 at (-16, 0.7, -7)", Look("Picblock 1"));
    }

    [Fact]
    public void ReorderRooms()
    {
        // Room 2 gets a waypoint at offset (1, 0, 0), room 1 is deleted, and RoomBack then moves
        // room 2 to the front.
        Run("click Forward", "wait 70", "click Forward", "wait 70", "click Waypoint", "click \"Picblock 2\" 1 0 0", "", "wait 70",
            "click Back", "wait 70", "click Kill", "click Kill", "click RoomBack", "wait 70");
        Assert.Equal("Picblock 2", CameraTrack.me.myPicBlocks[0].name);
        // The moved room takes the first slot's position, and its waypoint keeps its offset: -16 +
        // 1 gives x -15.
        Assert.Contains("Picblock 2 at (-16, 0.7, -7)", Look("Picblock 2"));
        Assert.Contains("Wayball 0 at (-15, 0.7, -7)", Look("Wayball 0"));
    }

    [Fact]
    public void StepThroughWaypoints()
    {
        LoadPalace();
        // The first two Next clicks reveal Wayball 0 while Wayball 1 stays hidden.
        Run("click Next", "click Next");
        Assert.Contains("Wayball 0", Run("look"));
        Assert.Null(Look("Wayball 1"));
        // The third Next click shows the first note, the fifth the second, and the sixth moves on
        // to room 1.
        Run("click Next");
        Assert.Contains("text \"one\"", Look("InputText"));
        Run("click Next", "click Next");
        Assert.Contains("text \"two\"", Look("InputText"));
        Run("click Next");
        Assert.Equal(1, CameraTrack.me.currentPos);
    }

    [Fact]
    public void RevealWaypointsByThemselves()
    {
        LoadPalace();
        // With Auto on, Wayball 0 appears between 90 and 110 waits, and Wayball 1 appears only
        // after Wayball 0.
        Run("click Next", "click Auto", "wait 90");
        Assert.Null(Look("Wayball 0"));
        Run("wait 20");
        Assert.NotNull(Look("Wayball 0"));
        Assert.Null(Look("Wayball 1"));
        Run("wait 100");
        Assert.NotNull(Look("Wayball 1"));
    }

    [Fact]
    public void SavePalace()
    {
        Png(memories + "cat.png", 40, 30);
        Run("click \"Picblock 0\"", "cat.png", PlaceWaypoint, "type Inputter hello", "click Save", "Farm");
        // Each room is saved as its picture name, stretch count and rotation, followed by its
        // waypoint blocks; rooms without a picture save an empty name.
        Assert.Equal(new[] { "cat.png", "0", "0", ":Waypoint:", "-15", "2.7", "-4", "hello", ":EndWaypoint:", "", "0", "0", "", "0", "0" },
            File.ReadAllLines(memories + "Farm/Farm.txt"));
        // The picture is copied into the palace's own folder.
        Assert.True(File.Exists(memories + "Farm/cat.png"));
    }

    [Fact]
    public void LoadPalaceBack()
    {
        LoadPalace();
        Assert.Contains("texture a.png 20x10", Look("Picblock 0"));
        // The stretch count of 1 in P.txt gives the same shape as one Expand click.
        Assert.Contains("scale (1, 14, 15)", Look("Picblock 0"));
        Assert.Contains("Wayball 0 at (-15, 1, -6)", Look("Wayball 0"));
        Assert.Equal(new[] { "one", "two" }, Room(0).myBalls.Select(b => b.GetComponent<EditWaypointOnClick>().myText));
        Assert.Equal("three", Room(1).myBalls.Single().GetComponent<EditWaypointOnClick>().myText);
        Assert.Null(Look("Wayball 2"));
        Assert.Equal(3, CameraTrack.me.myPicBlocks.Count);

        // A palace straight in Memories, or in a folder within another, finds its pictures beside it.
        File.WriteAllLines(memories + "Loose.txt", new[] { "cat.png", "0", "0" });
        Png(memories + "cat.png", 40, 30);
        Run("click Load", "Loose.txt", "wait 70");
        Assert.Contains("texture cat.png 40x30", Look("Picblock 0"));
        Png(memories + "sub/Farm/cat.png", 12, 6);
        File.WriteAllLines(memories + "sub/Farm/Farm.txt", new[] { "cat.png", "0", "0" });
        // The 12x6 size differs from the 40x30 picture in Memories, so this match shows the
        // picture came from the palace's own folder.
        Run("click Load", "sub/Farm/Farm.txt", "wait 70");
        Assert.Contains("texture cat.png 12x6", Look("Picblock 0"));
    }

    [Fact]
    public void LoadTutorial()
    {
        // The project's Presets folder is found four levels above the test binary and copied
        // beside Memories.
        string presets = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Assets/StreamingAssets/Presets"));
        foreach (string file in Directory.GetFiles(presets, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(presets, memories + "../Presets")));
            File.Copy(file, file.Replace(presets, memories + "../Presets"));
        }
        Run("click Tutorial", "wait 2");
        Assert.Null(Look("Help"));
        Assert.Contains("Outline]", Look("Next"));
        Assert.Contains("texture Welcome.png", Look("Picblock 0"));
        Assert.StartsWith("Forward and Back", Room(0).myBalls[0].GetComponent<EditWaypointOnClick>().myText);
        // Every tutorial room holds at least one waypoint.
        Assert.All(CameraTrack.me.myPicBlocks, b => Assert.NotEmpty(b.GetComponent<Picblocker>().myBalls));
    }

    [Fact]
    public void OpenMemoriesFolder()
    {
        Assert.Contains("OpenURL file://" + memories, Run("click Folder"));
    }

    [Fact]
    public void Quit()
    {
        Assert.DoesNotContain("Rig at", Run("click Quit", "look"));
    }

    [Fact]
    public void TestButton()
    {
        Run("click Test");
        Assert.Contains("text \"" + Application.streamingAssetsPath + "\"", Look("InputText"));
    }

    [Fact]
    public void PresetLoaderForACaller()
    {
        Png(root + "/Assets/Resources/Materials/PictureMaterials/hall.png", 12, 6);
        Run();
        LoadstateOnClick loader = Get<LoadstateOnClick>("Load");
        // The preset is one string with '#' between the lines of a room; the picture is named
        // without an extension and found under Resources/Materials/PictureMaterials.
        loader.StartCoroutine(loader.presetLoader("hall#1#2#:Waypoint:#-15#1#-6#note#:EndWaypoint:"));
        Run("wait 70");
        // A stretch count of 1 and a rotation of 2 give the once-stretched shape turned by 180
        // degrees.
        Assert.Contains("scale (1, 14, 15) rotation (180, 0, 0)", Look("Picblock 0"));
        Assert.Contains("texture hall.png 12x6", Look("Picblock 0"));
        Assert.Equal("note", Room(0).myBalls.Single().GetComponent<EditWaypointOnClick>().myText);
    }
}
