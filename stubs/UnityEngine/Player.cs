// Stand-in for the Unity player (not Unity's code): the frame loop, coroutines, clicks, and a
// console screen that prints the UI as text and reads clicks from standard input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped;
        internal int frame;
        internal float time;

        /// <summary>
        /// Runs up to the next yield: null or an AsyncOperation waits a frame, WaitForSeconds until
        /// Time.time has moved on, an IEnumerator runs nested.
        /// </summary>
        internal void Resume()
        {
            while (!stopped)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    stopped = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    stack.Push((IEnumerator)top.Current);
                    continue;
                }
                WaitForSeconds wait = top.Current as WaitForSeconds;
                frame = Player.frame + 1;
                time = wait == null ? 0 : Time.time + wait.seconds;
                return;
            }
        }
    }

    public static class Player
    {
        /// <summary>
        /// Frame length of Step, in seconds.
        /// </summary>
        private const float StepLength = 0.05f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static bool quitting;

        /// <summary>
        /// True once the player has stopped, after Application.Quit or the end of input.
        /// </summary>
        public static bool ended { get; private set; }

        /// <summary>
        /// Clears the scene, the clock, the loaded bundles and prefs (the prefs file stays, as on a
        /// restart).
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            destroyed.Clear();
            coroutines.Clear();
            frame = 0;
            Time.time = 0;
            quitting = false;
            ended = false;
            PlayerPrefs.loaded = null;
            AssetBundle.loaded.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = owner;
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.stopped |= !coroutine.owner.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Runs frames of StepLength for the given seconds of game time.
        /// </summary>
        public static void Step(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / StepLength) && !ended; i++)
            {
                Frame((frame + 1) * StepLength);
            }
        }

        private static void Frame(float time)
        {
            frame++;
            Time.time = time;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, live);
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && frame >= coroutine.frame && Time.time >= coroutine.time)
                {
                    coroutine.Resume();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.stopped);
            foreach (GameObject gameObject in destroyed)
            {
                gameObject.transform.SetParent(null);
            }
            destroyed.Clear();
            ended = quitting;
        }

        private static void Collect(GameObject gameObject, List<MonoBehaviour> live)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour)
                {
                    live.Add((MonoBehaviour)component);
                }
            }
            foreach (Transform child in gameObject.transform.children)
            {
                Collect(child.gameObject, live);
            }
        }

        /// <summary>
        /// A click reaches an active Button that is interactable, or an active Toggle, whose Image
        /// has raycastTarget on.
        /// </summary>
        public static bool Click(GameObject gameObject)
        {
            if (!Reachable(gameObject))
            {
                return false;
            }
            Button button = gameObject.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.Invoke();
            }
            else
            {
                Toggle toggle = gameObject.GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged.Invoke(toggle.isOn);
            }
            return true;
        }

        private static bool Reachable(GameObject gameObject)
        {
            Button button = gameObject.GetComponent<Button>();
            Image image = gameObject.GetComponent<Image>();
            bool control = button != null ? button.interactable : gameObject.GetComponent<Toggle>() != null;
            return gameObject.inScene && gameObject.activeInHierarchy && control && image != null && image.raycastTarget;
        }

        /// <summary>
        /// Runs frames in real time, prints the screen when it changes and clicks the control whose
        /// number is typed, until Application.Quit or the end of input.
        /// </summary>
        public static void Run()
        {
            ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
            bool endOfInput = false;
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    typed.Enqueue(line);
                }
                Volatile.Write(ref endOfInput, true);
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            List<GameObject> controls = new List<GameObject>();
            string shown = null;
            while (!ended)
            {
                bool inputEnded = Volatile.Read(ref endOfInput);
                string line;
                while (typed.TryDequeue(out line))
                {
                    int number;
                    if (int.TryParse(line.Trim(), out number) && number >= 1 && number <= controls.Count)
                    {
                        Click(controls[number - 1]);
                    }
                }
                Frame((float)clock.Elapsed.TotalSeconds);
                controls = new List<GameObject>();
                StringBuilder screen = new StringBuilder();
                foreach (GameObject root in roots)
                {
                    Show(root, null, screen, controls);
                }
                if (screen.ToString() != shown)
                {
                    shown = screen.ToString();
                    Console.WriteLine();
                    Console.Write(shown);
                }
                if (inputEnded)
                {
                    break;
                }
                Thread.Sleep(33);
            }
        }

        private static void Show(GameObject gameObject, string path, StringBuilder screen, List<GameObject> controls)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            path = path == null ? gameObject.name : path + "/" + gameObject.name;
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            Toggle toggle = gameObject.GetComponent<Toggle>();
            if (text != null || image != null || toggle != null || gameObject.GetComponent<Button>() != null)
            {
                screen.Append(path);
                if (text != null)
                {
                    screen.Append(' ').Append(text.text);
                }
                if (image != null && image.sprite != null)
                {
                    screen.Append(' ').Append(image.sprite.name);
                }
                if (image != null && Math.Round(image.fillAmount, 1) < 1)
                {
                    screen.Append(" fill ").Append(image.fillAmount.ToString("0.0", CultureInfo.InvariantCulture));
                }
                if (toggle != null && toggle.isOn)
                {
                    screen.Append(" on");
                }
                if (Reachable(gameObject))
                {
                    controls.Add(gameObject);
                    screen.Append(" [").Append(controls.Count).Append(']');
                }
                screen.AppendLine();
            }
            foreach (Transform child in gameObject.transform.children)
            {
                Show(child.gameObject, path, screen, controls);
            }
        }
    }
}
