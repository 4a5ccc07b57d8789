/*
 * Builds a fixed scene of player, camera, interactables, a fading sprite, trigger boxes and a
 * dialogue UI, then drives it one frame per input line and prints a status line after each frame.
 * Build must run before any frame; it calls Host.Reset first, so calling it again, as the tests
 * do, drops the previous scene. The public static fields keep handles on the built objects so the
 * loop's printout and the tests can read and move them. The loop ends when input runs out or when
 * a frame sets Host.quit.
 */
using System;
using Dravavex;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host: builds one scene holding every script of src/, then runs a frame for each line
/// of standard input, holding the keys the line names.
/// </summary>
public static class Program
{
    /// <summary>
    /// Reassigned on every Build call; between calls they still point at the previous scene's
    /// objects.
    /// </summary>
    public static GameObject player, cam, text, sprite, panel, hidden, text1, text2;
    public static InteractSwitchEffect effectSwitch;
    public static TextMeshProUGUI textbox;

    public static void Main()
    {
        Build();
        string line;
        // Frames are counted from 1, and a null ReadLine means the end of input, so an empty input
        // prints nothing.
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            // A blank line becomes an empty key array and so a frame with no keys held; extra
            // spaces are dropped, so "space  up" holds two keys.
            Host.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Console.WriteLine(
                $"{frame}: player {player.transform.position} {player.GetComponent<Animator>().state}, camera {cam.transform.position}, " +
                $"alpha {sprite.GetComponent<SpriteRenderer>().color.a:F2}, scene {SceneManager.GetActiveScene().name}" +
                (panel.activeSelf ? $", says \"{textbox.text}\"" : "") +
                $", shown: panel {panel.activeSelf}, hidden {hidden.activeSelf}, text1 {text1.activeSelf}, text2 {text2.activeSelf}");
            // Checked after printing, so the quitting frame is still reported; input "escape\nup"
            // prints "1: ..." then "quit" and never plays the second line.
            if (Host.quit)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    public static void Build()
    {
        Host.Reset();
        // Host.Frame updates objects in creation order, so the player is created first and its
        // scripts run before the camera's.
        player = Make(0, 1, 0);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.animator = player.AddComponent<Animator>();
        cam = Make(0, 2.7f, -3);
        // Camera.main finds the camera by this tag.
        cam.tag = "MainCamera";
        cam.transform.eulerAngles = new Vector3(18, 0, 0);
        controller.cam = cam.AddComponent<Camera>();
        // Host.Set finds the field by name through reflection; a misspelled name makes GetField
        // return null and the call throw.
        Host.Set(cam.AddComponent<CameraController>(), "followTarget", player.transform);

        // At z 1.2 the dialogue box sits within the player's reach; the tests find it out of reach
        // at 1.6.
        TextInteractable dialogue = Interactable<TextInteractable>(0, 1.2f);
        dialogue.textArray = new[] { "Hello there.", "Mind the switch." };
        text = dialogue.gameObject;
        effectSwitch = Interactable<InteractSwitchEffect>(1.5f, 0);
        effectSwitch.incrementIndex = true;
        Interactable<GirlScript>(-1.5f, 0);

        sprite = Make(0, 1, 6);
        sprite.AddComponent<SpriteRenderer>();
        DistanceFading fading = sprite.AddComponent<DistanceFading>();
        // With a fade distance of 10 and the sprite 6 units away, the first frame's alpha is about
        // 0.4.
        Host.Set(fading, "target", player);
        Host.Set(fading, "fadeDistance", 10f);

        // Starts inactive, so it takes no updates until the trigger at z 2 turns it on.
        hidden = new GameObject();
        hidden.SetActive(false);
        Host.Set(Trigger<SetActiveOnTrigger>(0, -2, 2), "activeObject", hidden);
        text1 = new GameObject();
        text2 = new GameObject();
        RoomExitTrigger exit = Trigger<RoomExitTrigger>(-2, -1.8f, 1);
        Host.Set(exit, "player", player);
        Host.Set(exit, "cam", cam);
        Host.Set(exit, "text1", text1);
        Host.Set(exit, "text2", text2);
        // A width of 2 centred at z -4 spans z -5 to -3.
        Host.Set(Trigger<LoadSceneOnEnter>(0, -4, 2), "sceneName", "Room");

        // The UI updates last, after the player whose Space press opens its dialogue.
        UIManager ui = new GameObject().AddComponent<UIManager>();
        panel = new GameObject();
        panel.SetActive(false);
        textbox = new GameObject().AddComponent<TextMeshProUGUI>();
        Host.Set(ui, "textboxHelper", textbox);
        Host.Set(ui, "panelHelper", panel);
    }

    static GameObject Make(float x, float y, float z)
    {
        GameObject made = new GameObject();
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    // A unit box at the player's height, on the "Interactable" layer.
    static T Interactable<T>(float x, float z) where T : Component, new()
    {
        GameObject made = Make(x, 1, z);
        made.AddComponent<BoxCollider>();
        // In the stub's layer table this resolves to layer 8.
        made.layer = LayerMask.NameToLayer("Interactable");
        return made.AddComponent<T>();
    }

    // A trigger box this wide and deep, two units high.
    static T Trigger<T>(float x, float z, float width) where T : Component, new()
    {
        GameObject made = Make(x, 1, z);
        BoxCollider box = made.AddComponent<BoxCollider>();
        // The box is centred at y 1, so its height of 2 spans y 0 to 2 and takes in the player's
        // height of 1.
        box.size = new Vector3(width, 2, width);
        box.isTrigger = true;
        return made.AddComponent<T>();
    }
}
