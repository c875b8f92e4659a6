/*
 * Follows the failure and edge paths of picture loading, tooltips, room deletion, saving, loading
 * and quitting that the job tests leave untaken. Each test drives the scene with typed commands,
 * as in the job tests, and checks the resulting rooms, files or `look` lines.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on, where a job's own test does not take that path.
public class RuleTests : Game
{
    [Fact]
    public void OnlyThePlaceholderOfAFailedLoadIsBogus()
    {
        Run();
        // Only the texture of a failed load counts as bogus; an 8x8 picture, the same size as the
        // placeholder, does not, so size alone does not decide it.
        Assert.True(new WWW("file:///" + memories + "missing.png").texture.isBogus());
        Assert.False(new WWW("file:///" + Png(memories + "small.png", 8, 8)).texture.isBogus());
        Assert.False(new WWW("file:///" + Png(memories + "big.png", 30, 20)).texture.isBogus());
    }

    [Fact]
    public void AMissingPictureFailsAndAnEmptyAnswerChangesNothing()
    {
        // A missing picture marks the room "Fail" and shows the 8x8 placeholder.
        Run("click \"Picblock 0\"", "missing.png", "wait 2");
        Assert.Equal("Fail", Room(0).myTrueName);
        Assert.Contains("texture placeholder 8x8", Look("Picblock 0"));
        Png(memories + "cat.png", 40, 30);
        // An empty answer leaves the room unchanged even though cat.png now exists.
        Run("click \"Picblock 0\"", "", "wait 2");
        Assert.Equal("Fail", Room(0).myTrueName);
    }

    [Fact]
    public void TheRoomTooltipSaysWhereAMovedWaypointGoes()
    {
        // While a waypoint is being made, the tooltip over another room differs from the one over
        // the current room.
        Run("click Waypoint", "hover \"Picblock 1\"");
        Assert.Contains("text \"Make a waypoint, then click the image to place it\"", Look("ToolText"));
        Run("hover \"Picblock 0\"");
        Assert.Contains("text \"Click to move the waypoint to that spot\"", Look("ToolText"));
    }

    [Fact]
    public void TheLastRoomIsBlankedRatherThanDeleted()
    {
        // Six clicks make three confirmed deletions, and the last room is blanked rather than
        // removed.
        Run("click Kill", "click Kill", "click Kill", "click Kill", "click Kill", "click Kill");
        Assert.Single(CameraTrack.me.myPicBlocks);
        Assert.Contains("material Blank", Look("Picblock 2"));
    }

    [Fact]
    public void SavingOverAPalaceRewritesItAndAnEmptyAnswerCancels()
    {
        // An empty name saves nothing and creates no folder.
        Run("click Save", "");
        Assert.Empty(Directory.GetDirectories(memories));
        Run("click Save", "Farm", "click Rotate", "click Save", "Farm/Farm.txt");
        // Saving again under the same palace rewrites the file, so the rotation line now reads 1.
        Assert.Equal("1", File.ReadAllLines(memories + "Farm/Farm.txt")[2]);
        // A palace in a folder within another keeps its pictures in its own folder.
        Png(memories + "cat.png", 40, 30);
        Directory.CreateDirectory(memories + "sub/Farm");
        File.Copy(memories + "Farm/Farm.txt", memories + "sub/Farm/Farm.txt");
        Run("click \"Picblock 0\"", "cat.png", "wait 2", "click Save", "sub/Farm/Farm.txt");
        Assert.Equal("cat.png", File.ReadAllLines(memories + "sub/Farm/Farm.txt")[0]);
        Assert.True(File.Exists(memories + "sub/Farm/cat.png"));
    }

    [Fact]
    public void LoadingAMissingPalaceKeepsTheRooms()
    {
        // A palace file that does not exist leaves the current rooms and their rotation as they
        // were.
        Run("click Rotate", "click Load", "Nowhere/Nowhere.txt", "wait 1");
        Assert.Equal(1, Room(0).curRotate);
        Assert.Equal(3, CameraTrack.me.myPicBlocks.Count);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Escape quits just as the Quit button does.
        Assert.DoesNotContain("Rig at", Run("key Escape", "look"));
    }
}
