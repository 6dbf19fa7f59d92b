/*
 * Reads text commands and turns them into engine calls. The constructor resets the static Player
 * state, sets the save path and screen, registers the scenes and runs the first MainMenu frame, so
 * it must come before any Run. Each Run finds objects by name through a depth-first walk of the
 * active scene and performs one action. Bad input is reported on the console, and then Run
 * advances one frame or the requested count, stopping once the application has quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: starts the engine stand-in on the MainMenu scene, then turns each command
/// into what a player or the physics engine would do, and runs a frame after it.
/// </summary>
public class GameHost
{
    public bool HasQuit { get; private set; }
    /// <summary>
    /// Whether a drag is under way. The first drag after construction or after a release sends the
    /// joystick a pointer-down, later drags send OnDrag, and release clears the flag.
    /// </summary>
    bool pointerIsDown;

    public GameHost(string dataPath, int width, int height)
    {
        // Clears the scene builders, loaded scene, time and input held statically by Player, so a
        // second GameHost in the same process starts fresh.
        Player.Reset();
        if (dataPath != null)
        {
            Application.persistentDataPath = dataPath;
        }
        Screen.SetResolution(width, height, true);
        // Raising Application.quitting sets HasQuit, which ends both Run's frame loop and
        // Program's read loop.
        Application.quitting += () => HasQuit = true;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Player.RunFrame();
    }

    public void Run(string line)
    {
        // Empty words are dropped, so repeated spaces are allowed; a blank line returns at once
        // and runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Every command except frames advances one frame afterwards, even when it failed. frames N
        // replaces the count with N, so frames 0 runs none.
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "click":
                    // The optional third word picks the k-th active object of that name, counting
                    // from 1. For example, click LevelBox 3 presses the third active level box.
                    // Only PointerDown entries are invoked, because Scenes wires buttons that way,
                    // and they are copied first so a callback that changes the list cannot break
                    // the loop.
                    EventTrigger trigger = Named(words[1], words.Length > 2 ? int.Parse(words[2]) : 1).GetComponent<EventTrigger>();
                    foreach (EventTrigger.Entry entry in trigger.triggers.Where(t => t.eventID == EventTriggerType.PointerDown).ToList())
                    {
                        entry.callback.Invoke(new PointerEventData());
                    }
                    break;
                case "toggle":
                    Toggle toggle = Named(words[1], 1).GetComponent<Toggle>();
                    toggle.isOn = !toggle.isOn;
                    break;
                case "drag":
                    PointerEventData data = new PointerEventData { position = new Vector2(Number(words[1]), Number(words[2])) };
                    if (pointerIsDown)
                    {
                        Named("Joystick", 1).GetComponent<IDragHandler>().OnDrag(data);
                    }
                    else
                    {
                        Named("Joystick", 1).GetComponent<IPointerDownHandler>().OnPointerDown(data);
                    }
                    pointerIsDown = true;
                    break;
                case "release":
                    pointerIsDown = false;
                    Named("Joystick", 1).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                    break;
                case "key":
                    // Enum.Parse is case-sensitive, and an unknown key name throws
                    // ArgumentException, which is printed as an error line.
                    Player.KeyUp(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    // Axis values stay in Player until the next axis command. For example, axis 0
                    // 1 holds vertical input at 1 for every later frame.
                    Player.SetAxis("Horizontal", Number(words[1]));
                    Player.SetAxis("Vertical", Number(words[2]));
                    break;
                case "touch":
                    // The ball is always one side of the contact, and only the first active object
                    // of the other name is used.
                    Player.Touch(Named("Ball", 1), Named(words[1], 1));
                    break;
                case "frames":
                    frames = int.Parse(words[1]);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("error: " + e.Message);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        // HasQuit is checked before each frame, so a quit raised during one frame stops the rest.
        for (int i = 0; i < frames && !HasQuit; i++)
        {
            Player.RunFrame();
        }
    }

    /// <summary>
    /// The K-th active object of that name, in hierarchy order.
    /// </summary>
    static GameObject Named(string name, int k)
    {
        // k is 1-based. ElementAtOrDefault gives null past the end and for any k of 0 or less, and
        // that null becomes the ArgumentException.
        GameObject found = Tree().Select(p => p.Item1).Where(o => o.name == name).ElementAtOrDefault(k - 1);
        return found ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>
    /// Each active object of the scene with its depth, parents before their children.
    /// </summary>
    static IEnumerable<(GameObject, int)> Tree()
    {
        // Roots are pushed in reverse so the first root pops first, and children are pushed last
        // to first for the same reason. For roots A and B, where A has a child C, the order is A
        // at depth 0, C at 1, then B at 0.
        Stack<(Transform, int)> open = new Stack<(Transform, int)>(SceneManager.GetActiveScene().GetRootGameObjects().Reverse().Select(o => (o.transform, 0)));
        while (open.Count > 0)
        {
            (Transform node, int depth) = open.Pop();
            // An inactive object is skipped together with its whole subtree, even if its children
            // are active themselves.
            if (node.gameObject.activeSelf)
            {
                yield return (node.gameObject, depth);
                for (int i = node.childCount - 1; i >= 0; i--)
                {
                    open.Push((node.GetChild(i), depth + 1));
                }
            }
        }
    }

    static void Show()
    {
        // Music counts as on when any active object has a playing AudioSource.
        bool music = Tree().Any(p => p.Item1.GetComponent<AudioSource>()?.isPlaying == true);
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Format(Time.timeScale) + ", music " + (music ? "on" : "off"));
        foreach ((GameObject o, int depth) in Tree())
        {
            // Each line indents two spaces per depth, then adds only the properties that differ
            // from a default, so a plain container prints just its name.
            List<string> parts = new List<string> { new string(' ', 2 * depth) + o.name };
            if (o.GetComponent<Text>() != null)
            {
                parts.Add("\"" + o.GetComponent<Text>().text + "\"");
            }
            if (o.GetComponent<Toggle>() != null)
            {
                parts.Add(o.GetComponent<Toggle>().isOn ? "on" : "off");
            }
            // A SpriteRenderer's sprite wins. The Image sprite is used only when there is no
            // renderer or it has no sprite.
            Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite ?? o.GetComponent<Image>()?.sprite;
            if (sprite != null)
            {
                parts.Add("sprite " + sprite.name);
            }
            if (o.transform.position != Vector3.zero)
            {
                parts.Add("at " + Format(o.transform.position));
            }
            // This is an exact float test, and eulerAngles keeps angles in 0 to 360, so a turn of
            // -90 prints as rot 270.
            if (o.transform.rotation.eulerAngles.z != 0)
            {
                parts.Add("rot " + Format(o.transform.rotation.eulerAngles.z));
            }
            if (o.transform.localScale != new Vector3(1, 1, 1))
            {
                parts.Add("scale " + Format(o.transform.localScale));
            }
            // anchoredPosition is cast to Vector3 so the same tolerant == as position and scale
            // applies.
            if (o.GetComponent<RectTransform>() != null && (Vector3)o.GetComponent<RectTransform>().anchoredPosition != Vector3.zero)
            {
                parts.Add("anchored " + Format(o.GetComponent<RectTransform>().anchoredPosition));
            }
            if (o.GetComponent<Rigidbody2D>() != null)
            {
                parts.Add("velocity " + Format(o.GetComponent<Rigidbody2D>().velocity));
            }
            Console.WriteLine(string.Join(" ", parts));
        }
    }

    /// <summary>
    /// Invariant culture makes the decimal point a dot on every machine.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Format(float value)
    {
        // At most two decimals, with trailing zeros dropped: 3.14159 prints 3.14, 2.5 prints 2.5
        // and 4 prints 4.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Format(Vector3 value)
    {
        // Only x and y are printed and z is dropped, so a velocity of (1.5, -2, 0) prints as (1.5,
        // -2).
        return "(" + Format(value.x) + ", " + Format(value.y) + ")";
    }
}
