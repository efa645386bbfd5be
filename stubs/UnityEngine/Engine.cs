// Stand-in for Unity's player loop, the stand-in's own: the host runs frames, presses keys and
// unloads the scene through it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static List<(double due, int frame, MonoBehaviour owner, string method, IEnumerator routine)> waiting = new();
        static double now;
        static int frameCount;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            frameCount++;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in all)
            {
                if (b.live && b.started)
                {
                    b.Call("Update");
                }
            }
            Predicate<(double due, int frame, MonoBehaviour, string, IEnumerator)> isDue = w => w.due <= now && w.frame < frameCount;
            var due = waiting.FindAll(isDue);
            waiting.RemoveAll(isDue);
            foreach (var w in due)
            {
                if (w.routine == null)
                {
                    w.owner.Call(w.method);
                }
                else
                {
                    Resume(w.owner, w.routine);
                }
            }
            pressed.Clear();
        }

        /// <summary>
        /// Holds the key down for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>
        /// Disables every active component and forgets them all, so the next scene starts clean.
        /// </summary>
        public static void Unload()
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.live)
                {
                    b.live = false;
                    b.Call("OnDisable");
                }
            }
            behaviours.Clear();
            waiting.Clear();
            pressed.Clear();
        }

        internal static void Wait(MonoBehaviour owner, string method, IEnumerator routine, float seconds)
        {
            waiting.Add((now + seconds, frameCount, owner, method, routine));
        }

        // Runs the coroutine to its next yield: a WaitForSeconds resumes it after that time, any other yield next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Wait(owner, null, routine, routine.Current is WaitForSeconds w ? w.seconds : 0);
            }
        }
    }
}
