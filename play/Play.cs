// The start: does the part of Unity's scenes (built as the Inspector sets them), input (one line of
// held keys a frame, sent as PlayerInput does) and screen (a line a frame).
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game as text: it builds each scene's objects when SceneManager asks, turns each input
/// line of held key names into the player's input actions, and prints one summary line per frame.
/// Begin must run first, since it registers Build with SceneManager and loads scene 0. Each Step
/// compares its keys with the previous line's, calls the matching player handlers, then advances
/// the engine by a fixed 0.1 step. held, moveX and lastPlayer carry input state from one Step to
/// the next.
/// </summary>
public static class Play
{
    const int ground = 3;
    const float deltaTime = 0.1f;
    static string[] held = { };
    static float moveX;
    static playerController lastPlayer;

    public static Scene Build(int index)
    {
        // Index 0 is the menu; 1 is the lower deck with the bed and day label added; any other
        // index gives the upper deck alone.
        if (index == 0)
        {
            // Each Button instance is both a part of its GameObject and the field its handler
            // script listens to.
            Button newGame = new(), newGameAgain = new(), quit = new();
            return new("mainMenu",
                new GameObject("NewGame", default, newGame, new newGameButton { newGame = newGame }),
                new GameObject("NewGameAgain", default, newGameAgain, new newGameTwice { newGameAgain = newGameAgain }),
                new GameObject("Quit", default, quit, new quitButton { quit = quit }));
        }
        // The mask 1 << 3 = 8 selects layer 3, the layer the Floor object is put on.
        var player = new playerController { moveSpeed = 3, jumpPower = 8, groundLayer = 1 << ground };
        var bed = new bedEnter { playerControllerScript = player };
        TMP_Text prompt = new() { text = "Ride the elevator" }, label = new();
        Image keyboardIcon = new(), gamepadIcon = new();
        GameObject[] deck =
        [
            new("Floor", default, new Collider2D { size = new(40, 1) }) { layer = ground },
            new("Player", new(0, 0.65f, 0), new Rigidbody2D(), new Collider2D { size = new(0.5f, 0.3f) }, player) { tag = "Player" },
            new("Elevator", new(6, 1, 0), Trigger(),
                new changeLevel { playerControllerScript = player, promptText = prompt, keyboardIcon = keyboardIcon, gamepadIcon = gamepadIcon }),
            new("Prompt", default, prompt),
            new("keyboard icon E", default, keyboardIcon),
            new("gamepad icon West", default, gamepadIcon),
        ];
        player.groundCheck = player.transform; // its center stands 0.15 above the floor
        return index == 1
            ? new("lowerInsideShip", [.. deck, new("Bed", new(-6, 1, 0), Trigger(), bed), new("Day label", default, label, new daysCounter { bedEnterScript = bed, textBed = label })])
            : new("upperInsideShip", deck);
    }

    static Collider2D Trigger() => new() { size = new(2, 1), isTrigger = true };

    /// <summary>
    /// Gives the first component of type T in the active scene's object order, or the default if no
    /// object has one.
    /// </summary>
    public static T Find<T>() => SceneManager.GetActiveScene().objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Loads scene 0 and runs the first frame.</summary>
    public static void Begin()
    {
        // Clears the keys held from an earlier run, so that none of them counts as already down.
        held = new string[0];
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        Engine.Frame(deltaTime);
    }

    /// <summary>
    /// True if any space-separated name is among keys; for example, "a d" against keys {d} is true.
    /// </summary>
    static bool On(IEnumerable<string> keys, string names) => names.Split(' ').Any(keys.Contains);

    /// <summary>Sends one input line's actions and runs a frame; false once the game quits.</summary>
    public static bool Step(string line)
    {
        var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var player = Find<playerController>();
        // A "click Name" line only presses that button and leaves held unchanged.
        if (keys is ["click", var name])
            SceneManager.GetActiveScene().objects.FirstOrDefault(o => o.name == name)?.GetComponent<Button>()?.onClick.Invoke();
        else if (player)
        {
            // A new scene's player gets Move again for keys still held, as a value action does.
            if (player != lastPlayer) (lastPlayer, moveX) = (player, 0);
            // Keys down this line that were not down on the previous one.
            var pressed = keys.Except(held);
            if (On(pressed, "a d space e")) player.Keyboard(new(true));
            if (On(pressed, "left right south west")) player.Gamepad(new(true));
            // Holding both d and a gives 1 - 1 = 0; holding only right gives 1.
            var x = (On(keys, "d right") ? 1 : 0) - (On(keys, "a left") ? 1 : 0);
            // Move is sent only when x changes, so holding d for three lines sends it once; a
            // return to 0 sends it with started false.
            if (x != moveX) player.Move(new(x != 0, new(x, 0)));
            moveX = x;
            if (On(pressed, "space south")) player.Jump(new(true));
            // Interact fires on both press and release and carries the current state.
            if (On(keys, "e west") != On(held, "e west")) player.Interact(new(On(keys, "e west")));
            held = keys;
        }
        return Engine.Frame(deltaTime);
    }

    static string Show(Vector2 v) => $"({v.x:0.##}, {v.y:0.##})";

    /// <summary>What the screen shows: the scene, the player, then each shown button, text and icon.</summary>
    public static string Screen()
    {
        var body = Find<Rigidbody2D>();
        var line = SceneManager.GetActiveScene().name;
        if (body) line += $" player {Show(body.transform.position)} velocity {Show(body.linearVelocity)}";
        // Only enabled Buttons, Images and texts are listed; a text shows its contents, and any
        // other part shows its object's name.
        foreach (var shown in SceneManager.GetActiveScene().objects.SelectMany(o => o.parts.OfType<Behaviour>()))
            if (shown is Button or Image or TMP_Text && shown.enabled)
                line += " | " + (shown is TMP_Text text ? text.text : shown.gameObject.name);
        return line;
    }

    public static void Main()
    {
        Begin();
        Console.WriteLine(Screen());
        // Stops at the end of input, or after the Step whose frame reports a quit; no screen is
        // printed for that frame.
        for (string line; (line = Console.ReadLine()) != null && Step(line);)
            Console.WriteLine(Screen());
    }
}
