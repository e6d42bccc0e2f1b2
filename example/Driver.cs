/*
 * Turns one text command at a time into an action on the running scenes and reports what is
 * visible afterwards. Do splits the line, finds the named Button, EventTrigger or Dropdown among
 * active scene objects, fires it through Host.Call, then lets Host run for some seconds and
 * returns Screen. Screen reads each view's non-public ViewObject panel by reflection, lists that
 * panel's controls, then the cars and AI cars, and empties Host.Messages. The constructor must run
 * before Do or Screen, since it registers and loads the scenes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's part: runs one command, lets a few frames pass and tells what is on screen.
/// </summary>
public class Driver
{
    /// <summary>
    /// Handle on ViewMono's non-public ViewObject field, the same field Scenes.View fills; Screen
    /// reads each view's panel through it.
    /// </summary>
    static readonly FieldInfo viewObject = typeof(ViewMono).GetField("ViewObject", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Set by the quit command, and after each accepted command from Host.QuitRequested; Program
    /// stops reading input once it is true.
    /// </summary>
    public bool Quit;

    /// <summary>Registers the scenes and loads the Garage (scene 0).</summary>
    public Driver()
    {
        // Scenes must be registered before loading, since build index 0 is the first scene
        // Register adds, the Garage.
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Lets the Garage run briefly so the first Screen shows started views.
        Host.Run(0.1f);
    }

    /// <summary>
    /// tap NAME, press NAME, release NAME, pick NAME N, tilt X, wait SECONDS, quit. Returns the
    /// screen, or why the command was refused.
    /// </summary>
    public string Do(string commandLine)
    {
        // RemoveEmptyEntries keeps doubled spaces from making empty words; a blank line returns ""
        // and runs no frames.
        string[] word = commandLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
            return "";
        // For wait and tilt this word is a number, not an object name.
        string name = word.Length > 1 ? word[1] : "";
        // Every accepted command runs the game this long afterwards; only wait changes it.
        float seconds = 0.1f;
        switch (word[0])
        {
            case "quit":
                Quit = true;
                return "bye\n";
            case "wait":
                // "wait 2" runs two seconds. Text that is not a number makes Number throw
                // FormatException, which Program reports.
                seconds = Number(name);
                break;
            case "tilt":
                // Only x is set; InputSystem clamps it to -1..1 as steer when the tilt controls
                // are chosen. "tilt 0.5" steers half right.
                Input.acceleration = new Vector3(Number(name), 0, 0);
                break;
            case "tap":
                Button button = Find<Button>(name);
                if (button == null)
                    return "no button \"" + name + "\" on screen\n";
                // Refused like a real click on a disabled button, so nothing runs.
                if (!button.interactable)
                    return "button \"" + name + "\" is not interactable\n";
                Host.Call(() => button.onClick.Invoke());
                break;
            case "press":
            case "release":
                // GetComponent also returns subclasses, so this finds EventTriggerListener objects
                // such as the held throttle and brake buttons.
                EventTrigger trigger = Find<EventTrigger>(name);
                if (trigger == null)
                    return "no button \"" + name + "\" to press on screen\n";
                if (word[0] == "press")
                    Host.Call(() => trigger.OnPointerDown(new PointerEventData()));
                else
                    Host.Call(() => trigger.OnPointerUp(new PointerEventData()));
                break;
            case "pick":
                Dropdown dropdown = Find<Dropdown>(name);
                if (dropdown == null)
                    return "no dropdown \"" + name + "\" on screen\n";
                // A missing option number parses "" and throws FormatException; the cast
                // truncates, so "pick dropCamera 2.7" picks option 2.
                int option = (int)Number(word.Length > 2 ? word[2] : "");
                // Rejects indexes outside the dropdown's options before anything changes.
                if (option < 0 || option >= dropdown.options.Count)
                    return "dropdown \"" + name + "\" has no option " + option + "\n";
                // Setting Dropdown.value fires its onValueChanged listeners when the value
                // differs.
                Host.Call(() => dropdown.value = option);
                break;
            default:
                return "unknown command \"" + word[0] + "\"\n";
        }
        Host.Run(seconds);
        Quit = Host.QuitRequested;
        return Screen();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>The topmost (last made) such component on an object active in the scene.</summary>
    static T Find<T>(string name) where T : Component
    {
        // Only active objects with exactly that name count; if more than one matches, the last in
        // SceneObjects wins. The Garage's CarsView and MapView panels both have btnBack, but only
        // the shown panel's one is active.
        return Host.SceneObjects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    /// <summary>
    /// Each shown panel with its texts, buttons ("(off)": not interactable), images (with the fill
    /// amount when not full) and dropdowns; the car models in view; the AI cars on the road; what
    /// was logged or played since the last screen.
    /// </summary>
    public string Screen()
    {
        // The header is the scene name, marked paused when time is stopped.
        var s = new StringBuilder("== " + SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (paused)" : "") + "\n");
        foreach (GameObject go in Host.SceneObjects)
        {
            ViewMono view = go.GetComponent<ViewMono>();
            // Manager objects stay active, so a view counts as shown only when its panel is
            // active.
            GameObject panel = view == null ? null : (GameObject)viewObject.GetValue(view);
            if (panel == null || !panel.activeInHierarchy)
                continue;
            s.Append("[" + view.GetType().Name + "]\n");
            Line(s, "texts", panel.GetComponentsInChildren<Text>().Select(t => t.name + ": " + t.text));
            Line(s, "buttons", panel.GetComponentsInChildren<Button>().Select(b => b.interactable ? b.name : b.name + "(off)"));
            // Only images named with the ViewMono.IMG prefix are listed, with the fill added when
            // below full, e.g. "imgSpeed 0.25"; "0.###" drops trailing zeros.
            Line(s, "images", panel.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith(ViewMono.IMG))
                .Select(i => i.fillAmount == 1 ? i.name : i.name + " " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture)));
            // The number is the chosen option's index.
            Line(s, "dropdowns", panel.GetComponentsInChildren<Dropdown>().Select(d => d.name + " " + d.value));
        }
        foreach (GameObject go in Host.SceneObjects)
        {
            PlayShare car = go.GetComponent<PlayShare>();
            if (car == null || !go.activeInHierarchy)
                continue;
            LineCarControl control = go.GetComponent<LineCarControl>();
            // activeSelf, so each part is listed by its own switch even while the car itself is
            // shown.
            string shown = string.Join(", ", new[] { control.backCamera, control.rearLight, control.flame }.Where(p => p.activeSelf).Select(p => p.name));
            s.Append("car " + go.name + " at " + go.transform.position + " colour " + car.bodyMaterial.GetColor("_DiffuseColor")
                + " shows " + (shown.Length > 0 ? shown : "none"));
            Transform holder = control.cameraContnier.parent;
            // GamePlay.Instance is set only in a race scene, so the camera holder is named only
            // there.
            if (GamePlay.Instance)
                s.Append(" camera on " + holder.parent.name + "/" + holder.name);
            s.Append("\n");
        }
        if (GamePlay.Instance)
            s.Append("AI cars on the road: " + Host.SceneObjects.Count(o => o.name.StartsWith("AICar") && o.activeInHierarchy) + "\n");
        foreach (string message in Host.Messages)
            s.Append("> " + message + "\n");
        // Cleared after printing so each message appears on one screen only.
        Host.Messages.Clear();
        return s.ToString();
    }

    static void Line(StringBuilder s, string label, IEnumerable<string> items)
    {
        string text = string.Join(", ", items);
        // A label with no items is left out.
        if (text.Length > 0)
            s.Append("  " + label + ": " + text + "\n");
    }
}
