/*
 * Runs the game headless from the console. It reads option pairs, starts a fresh player whose
 * PlayerPrefs live in the data folder, and loads the starting scene. It then reads one command a
 * line until input ends or the player quits. Each line is echoed with "> " and handed to Run,
 * which turns it into Engine input calls and moves time on through Host.Wait; a line Run does not
 * understand is echoed again with "? ". Show and Print dump the active object tree with the UI
 * state a player would see.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityHost
{
    /// <summary>
    /// dotnet run --project examples/UnityHost -- [--data DIR] [--scene NAME] [--seed N]
    /// then one command a line: wait SECONDS, key CODE, click NAME, gui TEXT, type N TEXT,
    /// show NAME, pause, resume, quit.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Path.Combine(Environment.CurrentDirectory, "player-data"), scene = "Loading";
            // Options are read in pairs, so a last option with no value is ignored, and an unknown
            // option is skipped together with the word after it.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
                else if (args[i] == "--scene") scene = args[i + 1];
                else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            }
            Directory.CreateDirectory(data);
            Host.Fresh(data);
            Engine.LoadScene(scene);
            string line;
            // Host.Quitted is checked before reading, so once a quit command or a quit during a
            // wait has happened, no further line is consumed.
            while (!Host.Quitted && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Run(line.Trim())) Console.WriteLine("? " + line);
            }
            // When input ends without a quit, the engine is still shut down through Host.Quit.
            if (!Host.Quitted) Host.Quit();
        }

        /// <summary>Carries out one command; false when it is not understood or its value is not.</summary>
        public static bool Run(string line)
        {
            // The count of 2 splits off only the command word, so "gui Start Game" keeps "Start
            // Game" as one argument.
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line counts as understood, so it gets no "?" echo.
            if (words.Length == 0) return true;
            string rest = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    // InvariantCulture makes "0.5" parse the same on every machine locale; a bad
                    // number returns false without running any frame.
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;
                    Host.Wait(seconds);
                    return true;
                case "key":
                    KeyCode key;
                    // Enum.TryParse ignores case and also accepts numbers such as "9999" that name
                    // no KeyCode; IsDefined rejects those.
                    if (!Enum.TryParse(rest, true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) return false;
                    Engine.PressKey(key);
                    // Each input is followed by one frame, so the scripts see it in an update
                    // before the next command.
                    Host.Wait(Host.FrameTime);
                    return true;
                case "click":
                    // A missing object gives null from Find; the note is printed, but the command
                    // still counts as understood.
                    if (!UICamera.Click(GameObject.Find(rest))) Console.WriteLine("(no click reaches " + rest + ")");
                    Host.Wait(Host.FrameTime);
                    return true;
                case "gui":
                    Engine.PressButton(rest);
                    Host.Wait(Host.FrameTime);
                    return true;
                case "type":
                    // "type 2 hello world" types "hello world" into field 2, and "type 2" types an
                    // empty text.
                    string[] field = rest.Split(new[] { ' ' }, 2);
                    int number;
                    if (!int.TryParse(field[0], out number)) return false;
                    Engine.TypeText(number, field.Length > 1 ? field[1] : string.Empty);
                    Host.Wait(Host.FrameTime);
                    return true;
                case "show":
                    Show(rest);
                    return true;
                case "pause":
                    // Pause sends focus loss first and then pause; resume sends the same two
                    // messages in reverse order.
                    Engine.SendToAll("OnApplicationFocus", false);
                    Engine.SendToAll("OnApplicationPause", true);
                    return true;
                case "resume":
                    Engine.SendToAll("OnApplicationPause", false);
                    Engine.SendToAll("OnApplicationFocus", true);
                    return true;
                case "quit":
                    Host.Quit();
                    return true;
            }
            return false;
        }

        /// <summary>Prints the active objects under name (all roots for "*") with what a player sees.</summary>
        public static void Show(string name)
        {
            // The name "gui" is taken before any object lookup, so an object called "gui" cannot
            // be shown.
            if (name == "gui")
            {
                Console.WriteLine(string.Join(" ", GUI.LastFrame));
                return;
            }
            // "*" or an empty name lists every root Transform; any other name gives a single Find
            // result, which may be null.
            GameObject[] tops = name == "*" || name.Length == 0
                ? UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToArray()
                : new[] { GameObject.Find(name) };
            foreach (GameObject top in tops)
            {
                if (top == null) { Console.WriteLine("(no active object " + name + ")"); continue; }
                Print(top.transform, 0);
            }
        }

        private static void Print(Transform t, int depth)
        {
            // activeSelf is checked first, so an inactive object is skipped together with its
            // whole subtree.
            if (!t.gameObject.activeSelf) return;
            string text = new string(' ', depth * 2) + t.name;
            UILabel label = t.GetComponent<UILabel>();
            UIBasicSprite sprite = t.GetComponent<UIBasicSprite>();
            UIRect rect = t.GetComponent<UIRect>();
            UIPanel panel = t.GetComponent<UIPanel>();
            UIToggle toggle = t.GetComponent<UIToggle>();
            if (label != null) text += " \"" + label.text + "\"";
            if (sprite != null) text += " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            // Alpha is printed only when it is not 1, so a hidden panel reads "alpha=0.00".
            if (rect != null && rect.alpha != 1f) text += " alpha=" + rect.alpha.ToString("0.00", CultureInfo.InvariantCulture);
            // The clip offset is printed only when it is nonzero, with at most one decimal, for
            // example "clip=0,-110".
            if (panel != null && (panel.clipOffset.x != 0f || panel.clipOffset.y != 0f))
                text += " clip=" + panel.clipOffset.x.ToString("0.#", CultureInfo.InvariantCulture) + "," + panel.clipOffset.y.ToString("0.#", CultureInfo.InvariantCulture);
            if (toggle != null && toggle.value) text += " (on)";
            // Only objects with a SpriteRenderer get their local position, such as the Hero of the
            // shooting scene.
            if (t.GetComponent<SpriteRenderer>() != null) text += " at " + t.localPosition;
            Console.WriteLine(text);
            // Children recurse one level deeper, and each level indents the name by two spaces.
            foreach (Transform child in t) Print(child, depth + 1);
        }
    }
}
