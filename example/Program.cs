// The host's part: starts in the menu and plays the scenes from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // A numeric first argument seeds the random generator, so runs with the same seed
            // repeat their random choices; a non-numeric one throws before the menu loads.
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Start();
        string line;
        // quitRequested is checked before each read, so the loop ends right after a quit command
        // without reading the next line, or when input runs out.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Only the message is printed and the loop goes on, so a bad line, such as an
                // object name Find cannot see, costs just that command.
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Start()
    {
        // Invariant culture makes float.Parse read typed numbers with a dot, and makes printed
        // positions use one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Load(0);
    }

    public static void Run(string line)
    {
        // At most three parts, so everything after the object name stays one string and typed text
        // keeps its spaces.
        var word = line.Split(' ', 3);
        switch (word[0])
        {
            case "click": // a button: that public method on the object's behaviours, then a frame
                foreach (var b in GameObject.Find(word[1]).GetComponents<MonoBehaviour>())
                {
                    // Each behaviour on the object with a public method of that name runs it;
                    // behaviours without one are skipped.
                    b.GetType().GetMethod(word[2])?.Invoke(b, null);
                }
                Host.Frame();
                break;
            case "type":
                GameObject.Find(word[1]).GetComponent<TMP_InputField>().text = word.Length > 2 ? word[2] : "";
                break;
            case "move":
                Input.axes = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
                break;
            case "mouse":
                Input.mousePosition = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
                break;
            case "key": // down for the next frame, which runs
                Input.Press(word[1]);
                Host.Frame();
                break;
            case "wait":
                // Seconds become whole fixed steps, rounded: wait 1 is 50 frames of 0.02 and wait
                // 0.1 is 5.
                for (int frames = (int)Math.Round(float.Parse(word[1]) / Time.fixedDeltaTime); frames > 0; frames--)
                {
                    Host.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click OBJECT METHOD, type OBJECT TEXT, move X Y, mouse X Y, key K, wait SECONDS, show");
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host.scene);
        foreach (var g in Host.All())
        {
            if (g.transform.parent == null)
            {
                Console.WriteLine(g.name + " " + (Vector2)g.transform.position);
            }
            foreach (var c in g.GetComponents<Component>())
            {
                // Only enabled labels, input fields, sliders and sprite renderers give a value;
                // anything else, or a renderer with no sprite, gives null and prints nothing.
                string value = c switch
                {
                    TMP_Text { enabled: true } text => text.text,
                    TMP_InputField field => field.text,
                    Slider slider => slider.value + "/" + slider.maxValue,
                    SpriteRenderer sprite => sprite.sprite?.name,
                    _ => null
                };
                if (value != null)
                {
                    Console.WriteLine("  " + g.name + ": " + value);
                }
            }
        }
    }
}
