// The start's input: one typed command a line, played into the engine stand-in as the phone would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Turns each typed line into input calls on Player, and runs simulated time after most
    /// commands so their effects happen before the next line is read.
    /// </summary>
    public static class Driver
    {
        /// <summary>Simulated seconds run after each command, so that what it set off settles.</summary>
        public const float Settle = 1f;

        /// <summary>
        /// The scene builders are registered before LoadScene, so the Load builder exists when the
        /// scene is asked for by name; one frame is then run.
        /// </summary>
        public static void Boot()
        {
            Player.Reset();
            Scenes.Register();
            SceneManager.LoadScene("Load");
            Player.RunFrame();
        }

        /// <summary>
        /// Looks an object up by id or name; on a miss it prints a note to the console and returns
        /// null, which each caller checks before using it.
        /// </summary>
        static GameObject Target(string idOrName)
        {
            GameObject go = Player.FindObject(idOrName);
            if (go == null) Console.WriteLine("no active object " + idOrName);
            return go;
        }

        /// <summary>Plays one command; returns what it prints.</summary>
        public static string Run(string line)
        {
            // Empty entries are dropped, so "  tap   X " yields ["tap","X"]; a blank line returns
            // "" and runs no time.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            GameObject go;
            switch (words[0])
            {
                case "tap":
                    if ((go = Target(words[1])) != null) Player.Tap(go);
                    break;
                case "drag":
                    // Each word after "drag" is resolved to an object; if any one is missing the
                    // whole drag is skipped, though the break still lets the settle time run.
                    GameObject[] path = words.Skip(1).Select(Target).ToArray();
                    if (path.Length == 0 || path.Contains(null)) break;
                    // Press on the first object, then enter each later one with a frame after
                    // every step, then release.
                    Player.PointerDown(path[0]);
                    Player.RunFrame();
                    foreach (GameObject next in path.Skip(1))
                    {
                        Player.PointerEnter(next);
                        Player.RunFrame();
                    }
                    Player.PointerUp();
                    break;
                case "key":
                    // The key word must be spelled as a KeyCode member; Enum.Parse here is
                    // case-sensitive.
                    Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "wait":
                    // The invariant culture makes "0.5" read the same on any locale; wait returns
                    // before the extra settle.
                    Player.RunFor(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "pause":
                    Player.Pause(true);
                    break;
                case "resume":
                    Player.Pause(false);
                    break;
                // screen and unknown commands return text at once and run no time.
                case "screen":
                    return Player.Screen();
                default:
                    return "unknown command: " + line + Environment.NewLine;
            }
            // Every command that leaves the switch by break gets Settle seconds, e.g. one "tap"
            // runs 1 simulated second.
            Player.RunFor(Settle);
            return "";
        }
    }
}
