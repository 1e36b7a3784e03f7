/*
 * Drives the game from standard input and prints text in place of a display. Main starts a run in
 * the named scene, MainMenu by default, then hands each non-blank line to Do until input ends or
 * the engine quits. Do acts on an enabled button named by the command, advances the engine and
 * returns what Screen reports. The held trigger carries a pointer press from one command to the
 * next, and Start clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game, runs its frames and takes typed commands, a line each:
/// click NAME, press NAME, release, key escape, wait SECONDS, quit.
/// After each command it prints the screen as a player would see it.
/// </summary>
public static class Host
{
    /// <summary>
    /// The EventTrigger of the button last pressed; null when nothing is held or that button had
    /// none.
    /// </summary>
    static EventTrigger held;

    static void Main(string[] args)
    {
        Console.Write(Start(args.Length > 0 ? args[0] : "MainMenu"));
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
            if (line.Trim() != "") Console.Write(Do(line));
        // Input that ends without a quit command still quits, so the preferences get saved.
        if (!Engine.Quitting) Engine.Quit();
    }

    /// <summary>A new run of the game, in the named scene; gives the screen after its first frame, or nothing if it can't load.</summary>
    public static string Start(string scene)
    {
        Scenes.Register();
        held = null;
        Engine.Start(scene);
        // A scene that fails to load sets Quitting, and then no frame runs and an empty string
        // comes back.
        if (!Engine.Quitting) Engine.Step();
        return Engine.Quitting ? "" : Screen();
    }

    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.enabled && b.name == arg);
        switch (words[0])
        {
            // A click sends pointer down and up to any trigger before the click listeners run, as
            // a tap would.
            case "click" when button != null:
                button.GetComponent<EventTrigger>()?.OnPointerDown();
                button.GetComponent<EventTrigger>()?.OnPointerUp();
                button.onClick.Invoke();
                break;
            case "press" when button != null:
                held = button.GetComponent<EventTrigger>();
                held?.OnPointerDown();
                break;
            case "release":
                held?.OnPointerUp();
                held = null;
                break;
            case "key" when arg == "escape":
                Engine.Press(KeyCode.Escape);
                break;
            case "wait" when float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds):
                // Every command already ends with one frame below, so the loop runs one fewer:
                // wait 1 gives Round(1 / (1/30)) = 30 frames, 29 here and 1 after; wait 0 still
                // steps once.
                for (int i = 1; i < Math.Round(seconds / Engine.FrameStep) && !Engine.Quitting; i++) Engine.Step();
                break;
            case "quit":
                Engine.Quit();
                return "";
            // Reached only when the guarded click or press above found no enabled button of that
            // name.
            case "click":
            case "press":
                return $"no button {arg} on screen\n";
            default:
                return "commands: click NAME, press NAME, release, key escape, wait SECONDS, quit\n";
        }
        if (!Engine.Quitting) Engine.Step();
        return Engine.Quitting ? "" : Screen();
    }

    /// <summary>What a player would see and hear now.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"[{SceneManager.GetActiveScene().name}]\n");
        void Line(string what, IEnumerable<string> items)
        {
            if (items.Any()) screen.Append($"  {what}: {string.Join(" | ", items)}\n");
        }
        // Button images are dropped, since every button made by Scenes carries an Image.
        var images = Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.GetComponent<Button>() == null).ToList();
        Line("texts", Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "").Select(t => $"{t.name} \"{t.text}\""));
        Line("buttons", Object.FindObjectsOfType<Button>().Where(b => b.enabled).Select(b => b.name));
        Line("icons", images.Where(i => i.type != Image.Type.Filled).Select(i => i.name));
        // Filled images read as bars with their fill from 0 to 1, such as LoadingBar 0.50 when
        // half full.
        Line("bars", images.Where(i => i.type == Image.Type.Filled).Select(i => $"{i.name} {i.fillAmount:0.00}"));
        Line("drawn", GUI.drawn);
        Line("camera", Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => $"{c.name} at {c.transform.position}"));
        // Each Animation shows its position and the first clip it reports playing; TrimEnd drops
        // the trailing space when none plays.
        Line("characters", Object.FindObjectsOfType<Animation>().Select(a =>
            $"{a.name} at {a.transform.position} {a.Cast<AnimationState>().FirstOrDefault(s => a.IsPlaying(s.name))?.name}".TrimEnd()));
        Line("playing", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s =>
            $"{s.clip.name}{(s.mute ? " (muted)" : "")} at volume {s.volume:0.##}"));
        return screen.ToString();
    }
}
