/*
 * Reads one console line at a time, splits it into words and acts on the first word. click sends
 * OnClick to a named object a number of times, wait advances the engine by some seconds and prints
 * the player's day, show prints the state of the UI widgets, and quit quits. An unknown word, or
 * click or wait with no argument, prints the usage line. Host writes only to the TextWriter it was
 * given and reaches the scene through static calls.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does Unity's part for a player at a console: runs the typed commands click, wait, show and quit
/// against the loaded scene.
/// </summary>
public class Host
{
    private TextWriter m_output;

    public Host(TextWriter output)
    {
        m_output = output;
    }

    public void Execute(string line)
    {
        // Splitting on spaces and tabs and dropping empty entries means repeated blanks make no
        // empty words, and a blank line gives zero words and returns.
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "click":
                if (words.Length < 2)
                    goto default;
                // For example, "click Play 3" clicks three times. A count of zero or less clicks
                // nothing.
                int times = words.Length > 2 ? int.Parse(words[2]) : 1;
                // Both x and y must be present (five words) or neither is used. The position is
                // set once, before all the clicks.
                if (words.Length > 4)
                    UICamera.lastWorldPosition = new Vector3(Number(words[3]), Number(words[4]), 0f);
                for (int i = 0; i < times; i++)
                    Click(words[1]);
                break;
            case "wait":
                if (words.Length < 2)
                    goto default;
                EngineLoop.Run(Number(words[1]));
                m_output.WriteLine("Day " + Life.Player.Day());
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                m_output.WriteLine("Commands: click NAME [times] [x y], wait SECONDS, show, quit");
                break;
        }
    }

    /// <summary>
    /// Delivers OnClick as NGUI would, not to a disabled button, then runs a frame.
    /// </summary>
    private void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            m_output.WriteLine("No active object " + name);
            return;
        }
        UIButton button = go.GetComponent<UIButton>();
        // An object with no UIButton is always clicked. Only a button that exists and is disabled
        // is refused.
        if (button != null && !button.isEnabled)
            m_output.WriteLine(name + " is disabled");
        else
            go.SendMessage("OnClick");
        // A frame runs even when the click was refused, so each click costs one frame.
        EngineLoop.Frame();
    }

    /// <summary>
    /// Prints every active label, slider, toggle and blinking mark with its object's path.
    /// </summary>
    private void Show()
    {
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Behaviour)))
        {
            UILabel label = o as UILabel;
            UISlider slider = o as UISlider;
            UIToggle toggle = o as UIToggle;
            Animation animation = o as Animation;
            if (label != null && label.text != string.Empty)
                m_output.WriteLine(Path(label.transform) + ": " + label.text.Replace("\n", " / "));
            else if (slider != null)
                m_output.WriteLine(Path(slider.transform) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            else if (toggle != null)
                m_output.WriteLine(Path(toggle.transform) + ": " + (toggle.value ? "on" : "off"));
            else if (animation != null && animation.IsPlaying("NewActionMarkBlink"))
                m_output.WriteLine(Path(animation.transform) + ": blinking");
        }
    }

    private static string Path(Transform t)
    {
        string path = t.name;
        // The loop stops before the topmost ancestor, so the root's name is left out. For example,
        // UI Root/Stats/Mood/Label prints as "Stats/Mood/Label".
        for (Transform p = t.parent; p != null && p.parent != null; p = p.parent)
            path = p.name + "/" + path;
        return path;
    }

    private static float Number(string word)
    {
        // The invariant culture means "1.5" is read with a dot in any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
