// The headset's part: reads a line of input and hands it to the scene as gaze, air tap, touch or
// passing time.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// One simulated frame of 1/60 s; each "wait" advances time in steps of this size, and
    /// ValveScene.Start runs its first frame with it.
    /// </summary>
    public const float FrameSeconds = 1f / 60f;

    public static void Main()
    {
        ValveScene.Start();
        string line;
        // Each input line is one command, and the loop ends at end of input, when ReadLine gives
        // null.
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    // PATH names an object from its root, shown or hidden; null when there is none.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        // Only the first path segment is matched, against objects that have no parent, inactive
        // ones included; e.g. "Valve/jzf_sl_sl" finds the root Valve and then its child jzf_sl_sl.
        Transform root = Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.parent == null && t.name == parts[0]);
        return (parts.Length == 1 ? root : root?.Find(parts[1]))?.gameObject;
    }

    public static void Execute(string line)
    {
        // The line splits into at most two words, so everything after the verb is kept as one path
        // or number; e.g. "wait 0.5" gives ["wait", "0.5"].
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length == 2 ? Find(words[1]) : null;
        Interactable interactable = target?.GetComponent<Interactable>();
        PressableButtonHoloLens2 pressable = target?.GetComponent<PressableButtonHoloLens2>();
        // The when guards send a verb whose target or component is missing to default, which
        // echoes the line as unreadable instead of throwing.
        switch (words.FirstOrDefault())
        {
            case "focus" when interactable != null:
            case "unfocus" when interactable != null:
                interactable.SetFocus(words[0] == "focus");
                break;
            case "press" when interactable != null:
            case "release" when interactable != null:
                interactable.SetPress(words[0] == "press");
                break;
            case "touch" when pressable != null:
            case "untouch" when pressable != null:
                pressable.SetTouch(words[0] == "touch");
                break;
            // The invariant culture makes "0.5" parse the same under any locale; negatives and
            // non-numbers fall to default.
            case "wait" when float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                // Whole frames run until the total reaches seconds, so "wait 0.02" runs two frames
                // of 1/60 s and "wait 0" runs none.
                for (float waited = 0; waited < seconds; waited += FrameSeconds)
                {
                    Time.RunFrame(FrameSeconds);
                }
                break;
            case "show" when target != null:
                Vector3 p = target.transform.localPosition;
                Vector3 r = target.transform.localEulerAngles;
                // The custom formats print up to four decimals for position and one for angles,
                // dropping trailing zeros, with a dot under any culture.
                Console.WriteLine(FormattableString.Invariant($"{words[1]} {(target.activeSelf ? "shown" : "hidden")} position ({p.x:0.####}, {p.y:0.####}, {p.z:0.####}) rotation ({r.x:0.#}, {r.y:0.#}, {r.z:0.#})"));
                break;
            default:
                Console.WriteLine("cannot read: " + line);
                break;
        }
    }
}
