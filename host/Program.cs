/*
 * Runs the game without a player, reading commands from standard input. Main loads saved
 * preferences from a file (the first argument, or PlayerPrefs.txt), and Start registers the scene
 * builders and runs two frames. Each input line then goes to Command, until input ends or
 * Engine.QuitRequested is set. Commands act on the same objects a player would touch: click calls
 * a public script method as a UI button does, key queues a press for the next frame, and screen
 * lists the active UI texts and what OnGUI drew.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: stands in for the Unity player. Loads MainMenu, then runs one typed command a line.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Loads MainMenu and runs the frame in which its scripts start.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // The first frame ends with the pending load, which builds MainMenu and sends Awake and
        // OnEnable; Start and the first Update come only in the second frame.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line splits into no words and reaches the empty case, so it does nothing
            // instead of printing the help.
            switch (words.Length > 0 ? words[0] : string.Empty)
            {
                case "":
                    break;
                case "frames":
                    // A missing or non-numeric N throws and is reported by the catch; zero or a
                    // negative number runs no frame.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "click":
                    Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key":
                    // Enum.Parse is case-sensitive here, so the name must match a KeyCode member
                    // exactly.
                    Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "move":
                    // Four or more words take the coordinate form; fewer move the object onto the
                    // second named object. 'move Bike 1 2' has four words, so it takes the
                    // coordinate form, fails on the missing Z and is reported by the catch.
                    Find(words[1]).transform.position = words.Length > 3 ? new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4])) : Find(words[2]).transform.position;
                    break;
                case "screen":
                    Screen();
                    break;
                case "where":
                    Transform where = Find(words[1]).transform;
                    Console.WriteLine(words[1] + " at " + where.position + " facing " + where.forward);
                    break;
                default:
                    Console.WriteLine("commands: frames N | click NAME METHOD [ARG] | key KEY | move NAME X Y Z | move NAME OTHER | screen | where NAME");
                    break;
            }
        }
        catch (Exception e)
        {
            // Missing words, unknown objects and bad numbers end up here and the loop goes on;
            // exceptions thrown inside script code are logged by Engine.Run and never reach this
            // catch.
            Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go)
        {
            throw new ArgumentException("no active object " + name);
        }
        return go;
    }

    /// <summary>What a UI button does: calls the public method of the object's script that has it.</summary>
    static void Click(GameObject go, string method, string arg)
    {
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods are found, and the first script that has one wins; if a
            // type has overloads of that name, GetMethod throws AmbiguousMatchException.
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m != null)
            {
                bool flag;
                // The argument becomes a bool if it parses as one ('true', 'False'), otherwise an
                // int. 'click X M 3' passes 3, and 'click X M abc' fails in int.Parse.
                object[] args = arg == null ? new object[0] : new object[] { bool.TryParse(arg, out flag) ? (object)flag : int.Parse(arg) };
                // A parameter type mismatch or an exception from the method is logged by Run, as
                // in a frame, rather than printed by Command.
                Engine.Run(() => m.Invoke(script, args), script.GetType().Name + "." + method);
                return;
            }
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    static void Screen()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // The list keeps every object Scenes made across loads, so destroyed ones are pruned
        // first.
        Scenes.ui.RemoveAll(go => !go);
        foreach (GameObject go in Scenes.ui)
        {
            Text text = go.GetComponent<Text>();
            // Inactive objects, and any object under an inactive parent, are skipped.
            if (go.activeInHierarchy)
            {
                Console.WriteLine("  " + go.name + (text != null ? " \"" + text.text + "\"" : string.Empty));
            }
        }
        foreach (string drawn in Engine.Drawn)
        {
            Console.WriteLine("  gui " + drawn);
        }
    }
}
