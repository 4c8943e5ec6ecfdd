/*
 * Does the host's part: builds a scene, reads typed commands one a line until the input ends,
 * runs frames and prints what the screen shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // Invariant culture makes numbers parse and print with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var scenes = new Dictionary<string, Action> { ["arena"] = Arena.Build, ["dropdown"] = Samples.BuildDropdown, ["phone"] = Samples.BuildPhone };
        // With no argument the arena is built.
        var scene = args.Length > 0 ? args[0] : "arena";
        if (!scenes.TryGetValue(scene, out var build))
        {
            // An unknown scene ends with 1 before any input is read.
            Console.WriteLine("No scene named " + scene + "; the scenes are arena, dropdown and phone");
            return 1;
        }
        build();
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.Write(Run(line));
        }
        return 0;
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do not count; the name is the words after
        // the first, so "button Start  Game" looks for "Start Game".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = string.Join(" ", words.Skip(1));
        // A missing word throws IndexOutOfRangeException and a bad number FormatException; both
        // are caught below and the line is reported as unknown.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                // A blank line has no words and prints nothing.
                case null:
                    return "";
                case "move":
                    var (horizontal, vertical) = (Number(1), Number(2));
                    Input.SetAxis("Horizontal", horizontal);
                    Input.SetAxis("Vertical", vertical);
                    return "";
                case "mouse":
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    return "";
                case "click":
                    // The cast truncates, so "click 1.7" presses button 1.
                    Input.PressMouseButton((int)Number(1));
                    return "";
                // TryParse is case-sensitive and also accepts numbers, so IsDefined turns away
                // "key 3", which then reaches the plain key case and prints "Nothing named 3".
                case "key" when Enum.TryParse<KeyCode>(name, out var key) && Enum.IsDefined(key):
                    Input.PressKey(key);
                    return "";
                // A clicked button prints the screen at once, without running a frame.
                case "button" when GameObject.Find(name)?.GetComponent<Button>() is { } button:
                    button.onClick.Invoke();
                    Loop.Collect();
                    return Screen();
                // Only the second word names the dropdown, and the third gives the value.
                case "select" when GameObject.Find(words[1])?.GetComponent<TMP_Dropdown>() is { } dropdown:
                    dropdown.value = (int)Number(2);
                    return "";
                // Before the phone scene is built this case is skipped and the line ends as an
                // unknown command.
                case "type" when Samples.Field != null:
                    Samples.Type(name);
                    return "";
                case "frames":
                    // The count is truncated, so "frames 2.5" runs 2 frames.
                    Loop.Run((int)Number(1));
                    return Screen();
                // Here a key or button whose guard failed above is reported by name.
                case "key":
                case "button":
                    return "Nothing named " + name + "\n";
                case "select":
                    return "Nothing named " + words[1] + "\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
        }
        return "Unknown command: " + line + "\n";
    }

    /// <summary>What the screen shows: the frame, then each active object in the scene with its children.</summary>
    public static string Screen()
    {
        // Only roots that are active in the hierarchy are printed; a prefab at the root is not,
        // since activeInHierarchy is false for it.
        var text = new StringBuilder("frame " + Loop.frameCount + "\n");
        foreach (var obj in Loop.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy))
        {
            Print(obj, "", text);
        }
        return text.ToString();
    }

    private static void Print(GameObject obj, string indent, StringBuilder text)
    {
        // An inactive object prints as hidden and its children are skipped; each level indents two
        // more spaces.
        text.Append(indent + obj.name + (obj.activeSelf ? Describe(obj) : " hidden") + "\n");
        foreach (Transform child in obj.activeSelf ? obj.transform : Array.Empty<Transform>() as IEnumerable)
        {
            Print(child.gameObject, indent + "  ", text);
        }
    }

    /// <summary>A UI element's state, or a world object's place and, where it is not one, its scale.</summary>
    private static string Describe(GameObject obj)
    {
        // The first matching component decides the line; newlines are written as \n so each object
        // stays on one line, and only the phone field shows its caret.
        if (obj.GetComponent<TextMeshProUGUI>() is { } label)
        {
            return " \"" + label.text.Replace("\n", "\\n") + "\"" + (label == Samples.Field ? " caret " + Samples.Caret : "");
        }
        if (obj.GetComponent<Slider>() is { } slider)
        {
            // With 0.## a value of 75.5 out of 100 prints "75.5/100".
            return $" {slider.value:0.##}/{slider.maxValue:0.##}";
        }
        if (obj.GetComponent<Image>() is { } image)
        {
            // A missing sprite leaves the name empty; fill is printed only for a Filled image,
            // such as "fill 0.25".
            return " " + image.sprite?.name + (image.type == Image.Type.Filled ? $" fill {image.fillAmount:0.00}" : "");
        }
        if (obj.GetComponent<TMP_Dropdown>() is { } dropdown)
        {
            return " value " + dropdown.value;
        }
        if (obj.transform is RectTransform)
        {
            return "";
        }
        // Scale is printed only when it is not (1, 1, 1); the beam is the length of the line's
        // second point, so (6, 8, 0) prints "beam 10.00".
        var scale = obj.transform.localScale == Vector3.one ? "" : " scale " + obj.transform.localScale;
        var beam = obj.GetComponent<LineRenderer>() is { } line ? $" beam {line.GetPosition(1).magnitude:0.00}" : "";
        return " " + obj.transform.position + scale + beam;
    }
}
