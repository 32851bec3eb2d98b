// The touch screen's stand-in: reads typed commands and turns them into touches, clicks and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using DarkTonic.MasterAudio;

public static class Commands
{
    /// <summary>
    /// Reads commands one line at a time until the input ends or a line reads quit; surrounding
    /// blanks are trimmed, and empty lines and lines starting with # are skipped.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) { continue; }
            if (line == "quit") { break; }
            try
            {
                // Any exception from a command, including a name Need can't find or a number that
                // won't parse, becomes a single error line, and the next line is still read.
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                if (Environment.GetEnvironmentVariable("GAME_DEBUG") != null) { Console.Error.WriteLine(e); }
            }
            // Flushed after every line so a program reading the output sees each command's result
            // before it sends the next.
            Console.Out.Flush();
        }
    }

    static void Do(string line)
    {
        // Splits at the first space only: "type Name hi there" gives the command "type" and the
        // argument "Name hi there".
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        GameObject go;
        switch (parts[0])
        {
            case "tap":
                go = Need(arg.Length > 0 ? arg : "Touch_Panel");
                EngineLoop.Touch(go);
                EngineLoop.Frame();
                EngineLoop.Frame();
                break;
            case "swipe":
                // From the touch panel, or the first named object, onto the last named object.
                string[] ends = arg.Split(' ');
                // With three names, as in "A X B", the swipe runs from A to B and X is ignored.
                EngineLoop.Swipe(Need(ends.Length > 1 ? ends[0] : "Touch_Panel"), Need(ends[ends.Length - 1]));
                break;
            case "click":
                go = Need(arg);
                // A disabled collider takes no touch: NGUI's raycast misses it.
                Collider hit = go.GetComponent<Collider>();
                if (hit != null && !hit.enabled) { EngineLoop.Frame(); break; }
                // Press down, press up and click go out in that order before a single frame;
                // DontRequireReceiver lets an object without those handlers pass silently.
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                EngineLoop.Frame();
                break;
            case "press":
                Need(arg).SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                EngineLoop.Frame();
                break;
            case "release":
                Need(arg).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                EngineLoop.Frame();
                break;
            case "type":
                // The first word names the input field and the rest is its text: "type Name Ann
                // Lee" sets "Ann Lee", and with no text the field is emptied before Submit.
                string[] nameText = arg.Split(new[] { ' ' }, 2);
                UIInput field = Need(nameText[0]).GetComponent<UIInput>();
                field.value = nameText.Length > 1 ? nameText[1] : "";
                field.Submit();
                EngineLoop.Frame();
                break;
            case "wait":
                // Without an argument Run gets 1; the invariant culture keeps a decimal point such
                // as 0.5 readable.
                EngineLoop.Run(float.Parse(arg.Length > 0 ? arg : "1", CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(arg.Length > 0 ? Need(arg) : null);
                break;
            case "sound":
                Console.WriteLine("sounds: " + string.Join(", ", MasterAudio.Played));
                // Clearing after printing makes each report cover only the sounds played since the
                // previous sound command.
                MasterAudio.Played.Clear();
                break;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
    }

    /// <summary>A GameObject by name or by the end of its path, an active one first; "name#n" the n-th active one so named.</summary>
    public static GameObject Find(string name)
    {
        // "Button#2" asks for the second active object named Button; a count that is not a number
        // throws, and only the text before the first # is used as the name.
        string[] nth = name.Split('#');
        int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
        name = nth[0];
        GameObject inactive = null;
        foreach (GameObject root in EngineLoop.Roots)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                // A quick name check before building the path: the object's own name must equal
                // the query or end it after a slash.
                if (t.name != name && !name.EndsWith("/" + t.name)) { continue; }
                string path = Path(t);
                // Matches by name, by full path, or by a path tail: "Panel/OkBtn" finds "UI
                // Root/Panel/OkBtn".
                if (t.name == name || path == name || path.EndsWith("/" + name))
                {
                    // The count drops only on active matches, so without # the first active match
                    // wins.
                    if (t.gameObject.activeInHierarchy && --n == 0) { return t.gameObject; }
                    if (inactive == null) { inactive = t.gameObject; }
                }
            }
        }
        // With a # an unmet count returns null rather than the fallback; without one, the first
        // match found stands in when none is active.
        return nth.Length > 1 ? null : inactive;
    }

    static GameObject Need(string name)
    {
        GameObject go = Find(name);
        if (go == null) { throw new ArgumentException("no object named " + name); }
        return go;
    }

    public static string Path(Transform t)
    {
        StringBuilder sb = new StringBuilder(t.name);
        for (Transform p = t.parent; p != null; p = p.parent) { sb.Insert(0, p.name + "/"); }
        return sb.ToString();
    }

    /// <summary>Prints each active label under the object (all where none), as its path and text.</summary>
    static void Show(GameObject under)
    {
        List<GameObject> tops = new List<GameObject>();
        if (under != null) { tops.Add(under); } else { tops.AddRange(EngineLoop.Roots); }
        foreach (GameObject top in tops)
        {
            foreach (UILabel label in top.GetComponentsInChildren<UILabel>(false))
            {
                if (string.IsNullOrEmpty(label.text)) { continue; }
                Console.WriteLine(Path(label.transform) + ": " + label.text.Replace("\n", "\\n"));
            }
        }
    }
}
