// Host program: does Unity's part for the game. Loads the first scene (or the one named on the command
// line), runs frames, feeds the commands typed on stdin as input, and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Drives the game from a command script: after registering the scenes and loading the first
    /// one, it reads stdin line by line and turns each command into frames, taps, clicks, key
    /// presses, pause changes or a printout of what is visible. Frames are stepped only through
    /// Frame, which stops stepping once a quit is requested, and the read loop ends on that flag,
    /// at end of input or on the quit command. Click and Screen both walk up the transform chain
    /// through CanvasGroups, one to decide whether input gets through and the other to decide what
    /// is drawn.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // UTF-8 without a byte order mark, so no marker bytes precede the first printed line.
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Scenes.Register();
            EngineHost.LoadScene(args.Length > 0 ? args[0] : "InitScene");

            string line;
            while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
            {
                // At most two words: the command, then the rest of the line as its argument; blank
                // lines and lines starting with # are skipped.
                var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
                switch (words[0])
                {
                    case "wait":
                        // Seconds become a frame count rounded to the nearest frame and at least
                        // one: with a deltaTime of 0.02, "wait 0.5" runs 25 frames and "wait 0"
                        // still runs one. The invariant culture means a decimal point is always
                        // expected.
                        var frames = Math.Max(1, (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / EngineHost.deltaTime));
                        for (int i = 0; i < frames; i++)
                        {
                            Frame();
                        }
                        break;
                    case "click":
                        Click(argument);
                        break;
                    case "tap":
                        var target = Find(argument);
                        if (target != null)
                        {
                            // A tap gets one frame to be handled; an unknown name only logs a
                            // warning and runs no frame.
                            EngineHost.Tap(target.transform.position);
                            Frame();
                        }
                        break;
                    case "key":
                        // The key name matches a KeyCode ignoring case; the key is held for one
                        // frame and released in the next, so the press and the release each land
                        // in their own frame.
                        var code = (KeyCode)Enum.Parse(typeof(KeyCode), argument, true);
                        EngineHost.KeyDown(code);
                        Frame();
                        EngineHost.KeyUp(code);
                        Frame();
                        break;
                    case "pause":
                    case "resume":
                        // Pause and resume change only the pause state and run no frame.
                        EngineHost.ApplicationPause(words[0] == "pause");
                        break;
                    case "screen":
                        Screen();
                        break;
                    case "quit":
                        EngineHost.Quit();
                        // Quits at once without reading further lines; end of input reaches the
                        // same Quit below.
                        return 0;
                    default:
                        Debug.LogWarning("host: unknown command " + words[0]);
                        break;
                }
            }
            EngineHost.Quit();
            return 0;
        }

        static void Frame()
        {
            // Once a quit is requested no step runs, so the rest of a wait loop does nothing.
            if (!EngineHost.quitRequested)
            {
                EngineHost.Step();
            }
        }

        static GameObject Find(string name)
        {
            // When names repeat, the first match in liveObjects order wins; inactive objects never
            // match.
            var found = EngineHost.liveObjects.FirstOrDefault(x => x.name == name && x.activeInHierarchy);
            if (found == null)
            {
                Debug.LogWarning("host: no live object " + name);
            }
            return found;
        }

        /// <summary>
        /// Presses the button if it, every CanvasGroup above it and its canvas raycaster let input
        /// through, as Unity's event system does; then runs one frame.
        /// </summary>
        static void Click(string name)
        {
            var target = Find(name);
            var button = target == null ? null : target.GetComponent<Button>();
            if (button == null)
            {
                return;
            }
            // The button must itself be interactable and active; then any non-interactable
            // CanvasGroup or disabled GraphicRaycaster on it or an ancestor blocks the press. A
            // blocked click still runs its frame, while a missing object or one without a Button
            // runs none.
            var open = button.interactable && button.isActiveAndEnabled;
            for (var t = target.transform; t != null && open; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                var raycaster = t.GetComponent<GraphicRaycaster>();
                open = (group == null || group.interactable) && (raycaster == null || raycaster.isActiveAndEnabled);
            }
            if (open)
            {
                button.onClick.Invoke();
            }
            Frame();
        }

        static string ColorName(Color color)
        {
            var names = new Dictionary<string, Color> { { "green", Color.green }, { "grey", Color.grey }, { "black", Color.black } };
            // Only exact equality with green, grey or black gives a name; any other color prints
            // in Color's own format.
            return names.Where(x => x.Value.Equals(color)).Select(x => x.Key).FirstOrDefault() ?? color.ToString();
        }

        /// <summary>True under a CanvasGroup that is fully transparent, where nothing shows.</summary>
        static bool Faded(Transform transform)
        {
            // Starts at the given transform itself; a null transform, as passed for a root object,
            // is never faded.
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Prints each live object that shows something, with its state.</summary>
        static void Screen()
        {
            // Faded is checked from the parent, so a panel whose own group is transparent still
            // prints with its alpha while its children are left out. The list is copied before the
            // loop runs.
            foreach (var go in EngineHost.liveObjects.Where(x => x.activeInHierarchy && !Faded(x.transform.parent)).ToList())
            {
                var parts = new List<string>();
                var text = go.GetComponent<Text>();
                if (text != null)
                {
                    parts.Add((text.enabled ? "text=" : "hidden-text=") + "\"" + text.text + "\"");
                }
                var image = go.GetComponent<Image>();
                if (image != null)
                {
                    parts.Add((image.enabled ? "image=" : "hidden-image=") + (image.sprite == null ? "none" : image.sprite.name));
                    // White is the default tint, so only other colors are printed.
                    if (!image.color.Equals(Color.white))
                    {
                        parts.Add("color=" + ColorName(image.color));
                    }
                }
                var button = go.GetComponent<Button>();
                if (button != null)
                {
                    parts.Add(button.interactable ? "button" : "button(off)");
                }
                var group = go.GetComponent<CanvasGroup>();
                if (group != null)
                {
                    parts.Add(string.Format(CultureInfo.InvariantCulture, "alpha={0:0.##} interactable={1}", group.alpha, group.interactable));
                }
                var animator = go.GetComponent<Animator>();
                if (animator != null)
                {
                    parts.AddRange(animator.parameters.Select(x => x.Key + "=" + x.Value));
                }
                var audio = go.GetComponent<AudioSource>();
                if (audio != null)
                {
                    parts.Add(string.Format("clip={0} playing={1} mute={2}", audio.clip == null ? "none" : audio.clip.name, audio.isPlaying, audio.mute));
                    if (audio.lastOneShot != null)
                    {
                        parts.Add("oneShot=" + audio.lastOneShot.name);
                    }
                }
                if (parts.Count > 0)
                {
                    // Each line names the object and its world x with at most one decimal, then
                    // its parts; an object with none of these components prints nothing.
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x={1:0.#} {2}", go.name, go.transform.position.x, string.Join(" ", parts)));
                }
            }
        }
    }
}
