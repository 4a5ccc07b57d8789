/*
 * Plays each script of the example's scene through Host.Frame and checks positions, animation
 * states, dialogue lines and flags afterwards. xUnit makes a new instance for each test, so the
 * constructor rebuilds the whole scene every time. PlayerController's static fields outlive any
 * scene, so the constructor also resets them by hand. All state is static and shared, so parallel
 * test runs are disabled at assembly level. With deltaTime fixed at 0.1, each played line stands
 * for a tenth of a second.
 */
using System;
using System.IO;
using Dravavex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each script of the example's scene, played frame by frame as the example plays it.</summary>
public class ScriptTests
{
    public ScriptTests()
    {
        // Build does not touch these statics, so a test that froze the player or changed the
        // transformation would otherwise leak into the next one.
        PlayerController.canMove = true;
        PlayerController.tranformationIndex = 0;
        Program.Build();
    }

    // One frame a line, holding the space-separated keys the line names.
    static void Play(params string[] frames)
    {
        foreach (string keys in frames)
        {
            Host.Frame(keys.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void At(float x, float y, float z, Vector3 actual)
    {
        // The last argument compares after rounding to two decimal places.
        Assert.Equal(x, actual.x, 2);
        Assert.Equal(y, actual.y, 2);
        Assert.Equal(z, actual.z, 2);
    }

    static string Animation => Program.player.GetComponent<Animator>().state;
    /// <summary>
    /// Null while the panel is hidden, so a test cannot tell a closed dialogue from one that never
    /// opened.
    /// </summary>
    static string Line => Program.panel.activeSelf ? Program.textbox.text : null;

    [Theory]
    [InlineData("up", 0, 0.76f, "Back")]
    [InlineData("down", 0, -0.76f, "Forward")]
    [InlineData("right", 0.8f, 0, "Left")]
    [InlineData("left", -0.8f, 0, "Right")]
    public void Walk_MovesAlongTheCameraFacingBySpriteSheetAndTurnsToTheCamera(string key, float x, float z, string facing)
    {
        // One frame moves 0.76 along z for up or down but 0.8 along x for left or right.
        Play(key);
        At(x, 1, z, Program.player.transform.position);
        Assert.Equal("playerWalk" + facing + "0", Animation);
        Play("");
        Assert.Equal("playerIdle" + facing + "0", Animation);
        // Whichever way the player walked, it ends turned 180 degrees about y.
        At(0, 180, 0, Program.player.transform.eulerAngles);
    }

    [Fact]
    public void Escape_QuitsAndTheExampleEndsSayingSo()
    {
        StringWriter output = new StringWriter();
        // Escape quits during the first frame, so the second line is never played.
        Console.SetIn(new StringReader("escape\nup\n"));
        Console.SetOut(output);
        Program.Main();
        Assert.StartsWith("1: ", output.ToString());
        Assert.EndsWith("quit" + Environment.NewLine, output.ToString());
        Assert.DoesNotContain("2: ", output.ToString());
    }

    [Fact]
    public void Interact_ReachesOnlyTheInteractableLayerWithinOneUnit()
    {
        // At z 1.6 the dialogue is out of reach; back at 1.2 but on the Default layer it is still
        // missed, which shows the layer mask doing its work.
        Program.text.transform.position = new Vector3(0, 1, 1.6f);
        // The empty frame releases space, so the next "space" counts again as a press for
        // GetKeyDown.
        Play("space", "");
        Assert.Null(Line);
        Program.text.transform.position = new Vector3(0, 1, 1.2f);
        Program.text.layer = LayerMask.NameToLayer("Default");
        Play("space", "");
        Assert.Null(Line);
        Program.text.layer = LayerMask.NameToLayer("Interactable");
        Play("space");
        Assert.Equal("Hello there.", Line);
    }

    [Fact]
    public void Dialogue_ShowsALineAPressFreezesThePlayerAndReopensOnlyAfterHalfASecond()
    {
        // Space is still held in the second frame, so it is no new press; the opened dialogue also
        // keeps "up" from moving the player.
        Play("space", "space up");
        Assert.Equal("Hello there.", Line);
        At(0, 1, 0, Program.player.transform.position);
        Play("", "space", "");
        Assert.Equal("Mind the switch.", Line);
        Play("space");
        Assert.Null(Line);
        Assert.True(PlayerController.canMove);
        Play("", "space", "");
        Assert.Null(Line);
        // Five idle frames, together with the ones before them, give the half second needed before
        // the next press reopens the first line.
        Play("", "", "", "", "", "space");
        Assert.Equal("Hello there.", Line);
    }

    [Fact]
    public void Dialogue_WithNoLinesOpensNothing()
    {
        Program.text.GetComponent<TextInteractable>().textArray = new string[0];
        Play("space", "up");
        Assert.Null(Line);
        // With no lines nothing opens, and the next frame's "up" moves the player normally.
        At(0, 1, 0.76f, Program.player.transform.position);
    }

    [Fact]
    public void Switch_WithIncrementIndexMovesToTheNextTransformationAndWraps()
    {
        // Right takes the player to x 0.8, 0.7 short of the switch; two space frames in a row
        // count as one press, so the index rises only once.
        Play("right", "space", "space", "");
        Assert.Equal(1, PlayerController.tranformationIndex);
        Assert.Equal("playerIdleLeft1", Animation);
        Play("space");
        Assert.Equal(0, PlayerController.tranformationIndex);
    }

    [Fact]
    public void Switch_WithoutIncrementIndexTakesEffectIndex()
    {
        Program.effectSwitch.incrementIndex = false;
        Program.effectSwitch.effectIndex = 1;
        Play("right", "space", "", "space", "up");
        Assert.Equal(1, PlayerController.tranformationIndex);
        Assert.Equal("playerWalkBack1", Animation);
    }

    [Fact]
    public void Girl_QuitsTheApplication()
    {
        // Left takes the player to x -0.8, within reach of the girl at x -1.5.
        Play("left", "space");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Camera_KeepsItsOffsetOnXAndZAndItsOwnHeight()
    {
        Play("right");
        // The player is raised by one, yet the camera still ends at height 2.7.
        Program.player.transform.position += Vector3.up;
        Play("up");
        At(0.8f, 2.7f, 0.76f - 3, Program.cam.transform.position);
    }

    [Fact]
    public void Fading_AlphaFallsWithDistanceToTheSprite()
    {
        Play("up");
        Color color = Program.sprite.GetComponent<SpriteRenderer>().color;
        // After one "up" the player is about 5.24 from the sprite at z 6, so the alpha is about 1
        // - 0.524 = 0.48, while the colour channels stay at 1.
        Assert.Equal(1 - (6 - 0.761f) / 10, color.a, 2);
        Assert.Equal(1, color.r * color.g * color.b);
    }

    [Fact]
    public void LoadScene_EnteringItsTriggerMakesTheSceneActive()
    {
        // Three steps down reach z -2.28, short of the load trigger's edge at -3; the fourth
        // reaches -3.04.
        Play("down", "down", "down");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Play("down");
        Assert.Equal("Room", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RoomExit_EnteringPlacesCameraAndPlayerLeavingHidesTheTexts()
    {
        // The second "left" brings x to -1.6, inside the exit box, which spans x -2.5 to -1.5 and
        // z -2.3 to -1.3.
        Play("down", "down", "left", "left");
        At(-1.7f, 0.8f, -31, Program.cam.transform.position);
        At(0, 0, 0, Program.cam.transform.eulerAngles);
        At(-2, 1, -1.8f, Program.player.transform.position);
        Assert.True(Program.text1.activeSelf && Program.text2.activeSelf);
        Play("left");
        At(-1.6f, 2.7f, -1.1f, Program.cam.transform.position);
        At(18, 0, 0, Program.cam.transform.eulerAngles);
        Assert.False(Program.text1.activeSelf);
        Assert.False(Program.text2.activeSelf);
    }

    [Fact]
    public void Reveal_EnteringItsTriggerShowsTheObject()
    {
        // The reveal trigger spans z -3 to -1, so one step down to z -0.76 stays outside and the
        // second, to -1.52, enters it.
        Play("down");
        Assert.False(Program.hidden.activeSelf);
        Play("down");
        Assert.True(Program.hidden.activeSelf);
    }
}
