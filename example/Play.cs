// Plays the engine's part: loads the level, then reads commands from standard input, one a line,
// runs the game between them and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// One frame of game time, 1/60 s. Press, click and each step of wait advance by this.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public static void Main()
    {
        Level.Start();
        string line;
        // The loop ends at the end of input, on a line that trims to quit, or once
        // Application.Quit has set Host.QuitRequested, which is checked before each line is read.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line, Console.Out);
    }

    /// <summary>Carries out one command: hold, press, mouse, click, type, wait or show.</summary>
    public static void Run(string line, TextWriter output)
    {
        // Empty entries are dropped, so extra spaces vanish, and rest joins the words after the
        // first with single spaces.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            // Every word but the first and last forms the axis name, so "hold Mouse ScrollWheel 1"
            // sets the Mouse ScrollWheel axis to 1. The value stays until set again, and no frame
            // runs. Two words or fewer fall through to the usage line.
            case "hold" when words.Length > 2:
                Input.SetAxis(string.Join(' ', words.Skip(1).SkipLast(1)), Number(words[^1]));
                break;
            case "press":
                // The name goes into the pressed set, which Input.EndFrame clears, so one frame
                // runs at once for the press to be seen.
                Input.PressButton(rest);
                Host.Frame(FrameTime);
                break;
            case "mouse" when words.Length == 3:
                // Screen pixels, counted from the bottom left as Camera.WorldToScreenPoint counts
                // them; no frame runs.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "click":
                // The button must be on an active object and interactable; otherwise a message is
                // printed and no frame runs.
                Button button = Find<Button>(rest);
                if (button == null)
                    output.WriteLine("no active button " + rest);
                else if (!button.interactable)
                    output.WriteLine(rest + " is not interactable");
                else
                    Host.Frame(FrameTime, button.onClick.Invoke);
                break;
            case "type" when words.Length > 1:
                // The field name is one word, and every word after it becomes the text: "type
                // NameField Ann Lee" sets "Ann Lee". No frame runs.
                TMP_InputField field = Find<TMP_InputField>(words[1]);
                if (field == null)
                    output.WriteLine("no active input field " + words[1]);
                else
                    field.text = string.Join(' ', words.Skip(2));
                break;
            case "wait" when words.Length == 2:
                // Seconds become frames by rounding: wait 1.5 runs 90 frames, and wait 0.005 runs
                // none. The loop stops early once quit is requested.
                for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0 && !Host.QuitRequested; frames--)
                    Host.Frame(FrameTime);
                break;
            case "show":
                Show(output);
                break;
            default:
                // Also printed for a known command given the wrong number of words.
                output.WriteLine("commands: hold AXIS VALUE, press BUTTON, mouse X Y, click NAME, type NAME TEXT, wait SECONDS, show, quit");
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so decimals are written with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Gives the first active match in Host.Objects order. Back and Quit each name more than one
    /// button, so this reaches whichever of them is active and listed first.
    /// </summary>
    static T Find<T>(string name) where T : Component =>
        Host.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>Prints every active object, indented under its parent, with what its UI shows, then the GUI labels.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine($"time scale {Time.timeScale}, cursor {(Cursor.texture ? Cursor.texture.name : "default")}");
        foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null))
            Show(root.transform, "", output);
        foreach (string label in Host.Labels)
            output.WriteLine("label: " + label);
    }

    static void Show(Transform transform, string indent, TextWriter output)
    {
        // An inactive object returns before printing, so its whole subtree is left out too, as
        // activeInHierarchy would.
        if (!transform.gameObject.activeSelf)
            return;
        string line = indent + transform.name + " " + transform.position;
        if (transform.localScale != Vector3.one)
            line += " scale " + transform.localScale;
        // Missing components come back null, match no pattern and add nothing; the rest are
        // appended in this fixed order.
        foreach (Component component in new Component[] { transform.GetComponent<TextMeshProUGUI>(), transform.GetComponent<TMP_InputField>(),
            transform.GetComponent<Slider>(), transform.GetComponent<Image>(), transform.GetComponent<Button>(),
            transform.GetComponent<Camera>(), transform.GetComponent<CanvasGroup>() })
        {
            line += component switch
            {
                TextMeshProUGUI text => $" text \"{text.text}\"",
                TMP_InputField field => $" field \"{field.text}\"",
                Slider slider => $" slider {slider.value:0.##}",
                Image image => " image " + (image.sprite ? image.sprite.name : "none"),
                Button button => button.interactable ? " [button]" : " [button, not interactable]",
                Camera camera => $" camera size {camera.orthographicSize}",
                CanvasGroup group => $" alpha {group.alpha:0.##}",
                _ => "",
            };
        }
        output.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), indent + "  ", output);
    }
}
