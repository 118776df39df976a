// The host's part of the engine: it registers the scenes, loads MainMenu, runs the frames at 60 a
// second and carries out a user's typed commands, printing what the game reports.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public sealed class Shell
    {
        public const float FrameTime = 1f / 60f;

        public const string Help = "commands: click NAME | type NAME TEXT | set NAME VALUE | press NAME | release NAME | key KEY | wait SECONDS | show";

        private readonly Action<string> write;
        private bool loaded;

        public Shell(Action<string> write)
        {
            this.write = write;
            Engine.Reset();
            Engine.Output += write;
            SceneManager.Builders.Clear();
            foreach (var (name, build) in new (string, Action)[] { ("MainMenu", MainMenuScene.Build), ("HomeInstance", HomeScene.Build), ("Tutorial", LevelScene.Build), ("Arena", ArenaScene.Build) })
                SceneManager.Builders[name] = () =>
                {
                    Kit.Controls.Clear();
                    build();
                };
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                write("[scene] " + scene.name);
                loaded = true;
            };
            SceneManager.LoadSceneAsync("MainMenu");
            Frames(1);
        }

        public bool Quit { get { return Engine.QuitRequested; } }

        /// <summary>Carries out one command line, then lets the game run a frame.</summary>
        public void Run(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            string verb = words[0], name = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
            switch (verb)
            {
                case "show":
                    Show();
                    return;
                case "wait":
                    if (float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0)
                        Frames(Mathf.RoundToInt(seconds / FrameTime));
                    else
                        write("wait needs a number of seconds");
                    return;
                case "key":
                    if (!Enum.TryParse<KeyCode>(name, true, out var key))
                    {
                        write("no key " + name);
                        return;
                    }
                    Input.Press(key);
                    break;
                case "click":
                    var button = Find<Button>(name);
                    if (button == null)
                        return;
                    if (button.interactable)
                        button.onClick.Invoke();
                    else
                        write(name + " can't be clicked now");
                    break;
                case "type":
                    var field = Find<InputField>(name);
                    if (field == null)
                        return;
                    field.text = rest;
                    break;
                case "set":
                    if (!Set(name, rest))
                        return;
                    break;
                case "press":
                case "release":
                    if (Find<Image>(name) == null)
                        return;
                    if (!Kit.Controls.TryGetValue(name, out var control))
                    {
                        write(name + " is not a control");
                        return;
                    }
                    (verb == "press" ? control.press : control.release)();
                    break;
                default:
                    write("unknown command: " + verb + ". " + Help);
                    return;
            }
            Frames(1);
        }

        /// <summary>Runs frames; a frame that loads a scene is followed by one more, so that its Start has run.</summary>
        public void Frames(int count)
        {
            for (int i = 0; i < count && !Quit; i++)
            {
                loaded = false;
                Engine.Step(FrameTime);
                if (loaded)
                    Engine.Step(FrameTime);
            }
            if (Quit)
                write("[quit]");
        }

        private bool Set(string name, string value)
        {
            var widget = Find<Selectable>(name);
            if (widget == null)
                return false;
            bool isNumber = float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number);
            if (widget is Slider slider && isNumber)
                slider.value = number;
            else if (widget is Toggle toggle && (value == "on" || value == "off"))
                toggle.isOn = value == "on";
            else if (widget is Dropdown dropdown && dropdown.options.Any(o => o.text == value))
                dropdown.value = dropdown.options.FindIndex(o => o.text == value);
            else
            {
                write("can't set " + name + " to " + value + " (a slider takes a number, a toggle on or off, a dropdown one of its options)");
                return false;
            }
            return true;
        }

        private T Find<T>(string name) where T : class
        {
            var found = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
            if (found == null)
                write("nothing called " + name + " to use here");
            return found;
        }

        /// <summary>Prints the screen: the UI that shows, the objects in the world, and what was drawn.</summary>
        public void Show()
        {
            write("== " + SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (time stopped)" : ""));
            var shown = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var go in shown.Where(g => g.transform.root.name == "Canvas"))
            {
                int depth = 0;
                for (var t = go.transform.parent; t != null; t = t.parent)
                    depth++;
                string line = Describe(go);
                if (line != null)
                    write(new string(' ', 2 * depth) + line);
            }
            foreach (var go in shown.Where(g => g.transform.root.name != "Canvas"))
            {
                var renderer = go.GetComponent<SpriteRenderer>();
                if (renderer != null || go.GetComponent<Collider2D>() != null)
                    write("world: " + go.name + " at " + go.transform.position + " scale " + go.transform.localScale
                        + (renderer == null ? "" : " sprite " + renderer.sprite?.name + (renderer.enabled ? "" : " (hidden)")));
            }
            foreach (var drawn in GUI.Drawn)
                write("drawn: " + drawn);
        }

        private static string Describe(GameObject go)
        {
            var parent = go.transform.parent;
            if (go.GetComponent<Text>() != null && parent != null && (parent.GetComponent<Button>() != null || parent.GetComponent<Dropdown>() != null))
                return null;
            var image = go.GetComponent<Image>();
            string colour = image != null && !IsWhite(image.color) ? " colour " + image.color : "";
            if (go.GetComponent<Button>() is Button button)
                return "button " + go.name + " \"" + button.GetComponentInChildren<Text>()?.text + "\"" + (button.interactable ? "" : " (can't click)") + colour;
            if (go.GetComponent<Dropdown>() is Dropdown dropdown)
                return "dropdown " + go.name + " = \"" + dropdown.captionText?.text + "\"";
            if (go.GetComponent<Slider>() is Slider slider)
                return "slider " + go.name + " = " + slider.value.ToString(CultureInfo.InvariantCulture);
            if (go.GetComponent<Toggle>() is Toggle toggle)
                return "toggle " + go.name + " = " + (toggle.isOn ? "on" : "off");
            if (go.GetComponent<InputField>() is InputField field)
                return "input " + go.name + " = \"" + field.text + "\"";
            if (go.GetComponent<Text>() is Text text)
                return "text " + go.name + ": \"" + text.text + "\"" + (IsWhite(text.color) ? "" : " colour " + text.color);
            if (image != null)
                return "image " + go.name + (image.enabled ? " shown" : " hidden") + " sprite " + (image.sprite?.name ?? "none") + " colour " + image.color;
            return go.name;
        }

        private static bool IsWhite(Color c) { return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1; }
    }
}
