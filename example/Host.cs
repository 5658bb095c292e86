using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ParkingExample
{
    /// <summary>
    /// The host's part: registers the scenes, runs frames and turns typed commands into the taps,
    /// key presses, collisions and trigger contacts that a player and the physics engine cause.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// This is set at construction, so the first frame's delta spans all the time since then.
        /// </summary>
        private DateTime lastFrame = DateTime.Now;

        public bool ended { get; private set; }

        public Host(string playerPrefsFile)
        {
            // This is set before any scene loads, so saved progress goes to this file.
            PlayerPrefs.FilePath = playerPrefsFile;
            Application.identifier = "com.example.parking";
            // quitRequested is static. Clearing it keeps an earlier quit from ending this host at
            // once.
            Engine.quitRequested = false;
            Engine.RegisterScene("Start", StartScene.Build);
            Engine.RegisterScene("Garage", GarageScene.Build);
            Engine.RegisterScene("Missions", MissionsScene.Build);
            Engine.RegisterScene("Game", GameScene.Build);
        }

        public void Start()
        {
            SceneManager.LoadScene("Start");
            Frame();
        }

        public void Frame()
        {
            DateTime now = DateTime.Now;
            // Frames advance by real elapsed time, not by a fixed step.
            Engine.Frame((float)(now - lastFrame).TotalSeconds);
            lastFrame = now;
            // With |=, ended stays set once any quit has been seen.
            ended |= Engine.quitRequested;
        }

        /// <summary>Runs one command, then one frame; returns what the command prints.</summary>
        public string Run(string command)
        {
            string output = Execute(command);
            Frame();
            return output;
        }

        public string Execute(string command)
        {
            // Repeated spaces are dropped, and a blank command does nothing.
            string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse on any locale. A missing or
                    // non-numeric argument throws. The loop also stops early once the game has
                    // ended.
                    DateTime end = DateTime.Now.AddSeconds(double.Parse(arg, CultureInfo.InvariantCulture));
                    while (DateTime.Now < end && !ended)
                    {
                        Frame();
                        Thread.Sleep(10);
                    }
                    return "";
                case "click":
                    // Every Button on the object fires, not just the first.
                    return With<Button>(arg, b => b.onClick.Invoke());
                case "press":
                    return With<IPointerDownHandler>(arg, h => h.OnPointerDown(new PointerEventData()));
                case "key":
                    // Key names match without regard to case, and an unknown name throws.
                    Input.Press(Enum.Parse<KeyCode>(arg, true));
                    return "";
                case "choose":
                    // This needs a third word, the option index. Without it, the command throws.
                    return With<Dropdown>(arg, d => d.value = int.Parse(words[2]));
                case "hit":
                    return Player(p => Engine.Collide(p, Find(arg)));
                case "enter":
                case "leave":
                    GameObject trigger = Find(arg), other = Find(words.Length > 2 ? words[2] : "");
                    if (trigger == null || other == null)
                        return "no active object " + (trigger == null ? arg : words.Last());
                    Engine.Trigger(trigger, other, words[0] == "enter");
                    return "";
                case "drive":
                    return Player(p => p.GetComponent<RCC_CarControllerV3>().speed = float.Parse(arg, CultureInfo.InvariantCulture));
                case "show":
                    return Show();
                case "quit":
                    ended = true;
                    return "";
                default:
                    return "unknown command: " + words[0];
            }
        }

        /// <summary>An active object by name, or else by tag (so "Player" finds the player car).</summary>
        private static GameObject Find(string name) =>
            GameObject.Find(name) ?? Engine.sceneObjects.FirstOrDefault(o => o.activeInHierarchy && o.tag == name);

        private static string With<T>(string name, Action<T> act)
        {
            // A missing object counts as no targets, so the caller gets a message instead of an
            // exception.
            T[] targets = Find(name)?.GetComponents<T>() ?? new T[0];
            foreach (T target in targets)
                act(target);
            return targets.Length > 0 ? "" : "no active " + typeof(T).Name + " " + name;
        }

        private static string Player(Action<GameObject> act)
        {
            GameObject player = Find("Player");
            if (player == null)
                return "no player car";
            act(player);
            return "";
        }

        /// <summary>The scene, its visible texts, open dialogs, active buttons and readouts.</summary>
        public static string Show()
        {
            // Objects print in scene order, and the readouts follow after all objects.
            var text = new StringBuilder("scene " + Engine.sceneName);
            foreach (GameObject o in Engine.sceneObjects.Where(o => o.activeInHierarchy))
            {
                if (Scene.dialogs.Contains(o))
                    text.Append("\ndialog " + o.name);
                foreach (Text t in o.GetComponents<Text>().Where(t => t.enabled))
                    text.Append("\ntext " + o.name + ": " + t.text);
                if (o.GetComponent<Button>() != null)
                    text.Append("\nbutton " + o.name);
                foreach (Dropdown d in o.GetComponents<Dropdown>())
                    text.Append("\ndropdown " + o.name + ": " + d.options[d.value].text);
            }
            foreach (Func<string> readout in Scene.readouts)
                text.Append("\n" + readout());
            return text.ToString();
        }
    }
}
