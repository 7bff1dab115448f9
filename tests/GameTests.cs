/*
 * Plays the game through Play one input line a frame and checks the scene name, the player's
 * velocity and position, the bed's day count, the screen text and the console log. The constructor
 * captures console output, starts play and clicks NewGame, so most facts begin in the scene that
 * button loads. The theory and the quit fact call Play.Begin again to reach the menu buttons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Plays the program's own scenes through its frame function, one input line a frame.
public class GameTests
{
    /// <summary>
    /// Debug.Log and the gizmo stub both write through Console, so their output can be searched
    /// here.
    /// </summary>
    readonly StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
        Play.Begin();
        Run("click NewGame");
    }

    static void Run(string line, int frames = 1)
    {
        for (var i = 0; i < frames; i++) Play.Step(line);
    }

    static playerController Player => Play.Find<playerController>();
    static bedEnter Bed => Play.Find<bedEnter>();

    [Theory]
    [InlineData("NewGame")]
    [InlineData("NewGameAgain")]
    public void NewGameButtonsLoadTheLowerDeck(string button)
    {
        Play.Begin();
        Run("click " + button);
        Assert.Equal("lowerInsideShip", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Play.Begin();
        Assert.False(Play.Step("click Quit"));
    }

    [Fact]
    public void WalkMovesWhileHeldAndStopsOnRelease()
    {
        Run("d", 2);
        Assert.Equal(new Vector2(3, 0), Player.rb.linearVelocity);
        Assert.Equal(0.6f, Player.transform.position.x, 3);
        Run("left");
        Assert.Equal(-3, Player.rb.linearVelocity.x);
        Run("");
        Assert.Equal(0, Player.rb.linearVelocity.x);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndKeepsWalking()
    {
        Run("");
        // A blank frame comes first, and the jump then gives y 6. On the next press the player is
        // airborne, so y only keeps falling by 2 a frame, from 6 to 4 to 2.
        Run("space d");
        Assert.Equal(new Vector2(3, 6), Player.rb.linearVelocity);
        Run("d");
        Run("space d");
        Assert.Equal(2, Player.rb.linearVelocity.y, 3);
    }

    [Fact]
    public void NewlyPressedKeysPickTheDevice()
    {
        Run("d");
        Assert.True(Player.isKeyboard && !Player.isGamepad);
        // On the first frame right is newly pressed and switches to gamepad. On the second both
        // keys are held and nothing flips back, so the log gets exactly one Keyboard and one
        // Gamepad line.
        Run("d right", 2);
        Assert.True(Player.isGamepad && !Player.isKeyboard);
        Assert.EndsWith("Keyboard" + Environment.NewLine + "Gamepad" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void BedAddsOneDayAPressInRange()
    {
        // The day starts at 1, as the next fact shows. This first press is out of range, and the
        // three held frames of e count as one press. After the release, the last press adds the
        // second day, which gives 3.
        Run("e");
        Run("a", 17);
        Run("e", 3);
        Run("");
        Run("e");
        Assert.Equal(3, Bed.currentDay);
        Assert.Contains("Today is day 3", log.ToString());
    }

    [Fact]
    public void BedIgnoresCollidersNotTaggedPlayer()
    {
        // With the tag changed, a press in range adds no day.
        Player.gameObject.tag = "Untagged";
        Run("a", 17);
        Run("e");
        Assert.Equal(1, Bed.currentDay);
    }

    [Fact]
    public void DayLabelShowsTheBedsDay()
    {
        Bed.currentDay = 5;
        Run("");
        Assert.EndsWith("| DAY 5", Play.Screen());
    }

    [Fact]
    public void ElevatorPromptShowsInRangeWithTheLastDevicesIcon()
    {
        Assert.DoesNotContain("elevator", Play.Screen());
        Player.transform.position = new(6, 0.65f, 0);
        Run("", 2);
        Assert.Contains("| Ride the elevator | DAY", Play.Screen());
        // The icon follows the last device used: right shows the gamepad's West and d the
        // keyboard's E. Moving out of range clears both the prompt and the icon.
        Run("right");
        Assert.Contains("| Ride the elevator | gamepad icon West | DAY", Play.Screen());
        Run("d");
        Assert.Contains("| Ride the elevator | keyboard icon E | DAY", Play.Screen());
        Player.transform.position = new(0, 0.65f, 0);
        Run("", 2);
        Assert.DoesNotContain("elevator", Play.Screen());
        Assert.DoesNotContain("icon", Play.Screen());
    }

    [Fact]
    public void ElevatorRidesBetweenTheDecks()
    {
        // Each deck takes 18 frames of walking right to reach the elevator.
        Run("d", 18);
        Run("e");
        Assert.Equal("upperInsideShip", SceneManager.GetActiveScene().name);
        Run("d", 18);
        Run("e");
        Assert.Equal("lowerInsideShip", SceneManager.GetActiveScene().name);
        Assert.Contains("Rode the elevator to upper ship", log.ToString());
        Assert.Contains("Rode the elevator to lower ship", log.ToString());
    }

    [Fact]
    public void GroundCheckGizmoIsACyanWireSphere()
    {
        // Frame never sends OnDrawGizmosSelected, so it is sent directly here.
        Engine.Send(Player.gameObject.parts, "OnDrawGizmosSelected");
        Assert.Contains($"wire sphere {Color.cyan} at {Player.groundCheck.position} radius 0.2", log.ToString());
    }
}
