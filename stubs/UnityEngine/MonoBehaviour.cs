// Stand-in for the game engine (not the engine itself): behaviours and the frame loop that a host
// drives through EngineLoop (frames of a fixed Time.deltaTime, Start before the first Update,
// Invoke, coroutines and key presses).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal object Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
            {
                Call("OnEnable");
            }
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.owner == this);

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new EngineLoop.Routine { owner = this, body = routine };
            EngineLoop.routines.Add(r);
            EngineLoop.Step(r);
        }

        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Call(methodName, value));

        public void StopCoroutine(IEnumerator routine) => EngineLoop.Stop(r => r.body == routine);

        public void StopAllCoroutines() => EngineLoop.Stop(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class EngineLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public bool stopped; }

        internal static int scene, frame;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // Ends the scene: its objects, routines, pending invokes, keys, PlayerPrefs and time.
        public static void Reset()
        {
            scene++;
            frame = 0;
            Time.time = 0;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            pressed.Clear();
            down.Clear();
            PlayerPrefs.prefs.Clear();
        }

        // Takes an object out of the scene, as a prefab asset is: it runs only through its copies.
        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject;
        }

        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            Time.time = ++frame * Time.deltaTime;
            (down, pressed) = (pressed, down);
            pressed.Clear();
            var live = objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Safe(() => b.Call("Start"));
            }
            foreach (var b in live.Where(b => b.gameObject.activeSelf && b.enabled))
            {
                Safe(() => b.Call("Update"));
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time + 0.001f).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                Safe(() => i.owner.Call(i.method));
            }
            foreach (var r in routines.Where(r => r.wake <= Time.time + 0.001f).ToList())
            {
                if (!r.stopped)
                {
                    Safe(() => Step(r));
                }
            }
        }

        // Runs a routine up to its next yield; WaitForSeconds wakes it after that time, any other
        // yield (null, a finished WWW) on the next frame.
        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext() || r.stopped)
            {
                Stop(x => x == r);
                return;
            }
            r.wake = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        internal static void Stop(Predicate<Routine> match)
        {
            routines.Where(r => match(r)).ToList().ForEach(r => r.stopped = true);
            routines.RemoveAll(match);
        }

        // As the engine does, an exception in a script is logged and the frame goes on.
        static void Safe(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetBaseException());
            }
        }
    }
}
