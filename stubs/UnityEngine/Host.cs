// Stand-in for the Unity player loop: runs frames on a simulated clock, resets the scene, feeds simulated input.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        public static event Action OnReset;
        internal static Vector2? PendingClick;

        // Fresh run: every object gone (unloaded as a scene is: OnDisable, OnDestroy), clock and input cleared,
        // PlayerPrefs deleted.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray())
                if (g && g.transform.parent == null) Object.DestroyImmediate(g);
            foreach (GameObject g in GameObject.all.ToArray()) g.MarkDead();
            GameObject.all.Clear();
            Object.ClearPending();
            MonoBehaviour.ResetAll();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PendingClick = null;
            PlayerPrefs.DeleteAll();
            SceneManager.active = "Main";
            SceneManager.pending = null;
            Screen.width = 1280;
            Screen.height = 720;
            OnReset?.Invoke();
        }

        public static void Step(float dt = 0.02f)
        {
            Time.Advance(dt);
            foreach (Component c in Snapshot())
                if (!c.started && c.awoken && c.Live) { c.started = true; Msg.Call(c, "Start"); }
            // FixedUpdate and the physics step run exactly once per Step, with that frame's
            // deltaTime, whatever dt is. Unity instead runs them zero or more times per frame on
            // its fixed timestep.
            Phase("FixedUpdate");
            Physics2D.InternalStep(Time.deltaTime);
            Phase("Update");
            MonoBehaviour.RunCoroutines(false);
            MonoBehaviour.RunInvokes();
            Phase("LateUpdate");
            Phase("OnGUI");
            MonoBehaviour.RunCoroutines(true);
            Object.ProcessPending();
            SceneManager.ProcessLoad();
            Input.EndFrame();
            PendingClick = null;
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < n; i++) Step(dt);
        }

        static List<Component> Snapshot()
        {
            List<Component> l = new List<Component>();
            foreach (GameObject g in GameObject.all) if (g.activeInHierarchy) l.AddRange(g.components);
            return l;
        }

        static void Phase(string message)
        {
            foreach (Component c in Snapshot()) if (c.started && c.Live) Msg.Call(c, message);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key)) Input.down.Add(key);
            if (!held) Input.held.Remove(key);
        }

        public static void SetMouseButton(int button, bool held) => Input.mouse[button] = held;

        public static Vector3 MousePosition { set => Input.mousePosition = value; }
        public static int TouchCount { set => Input.touchCount = value; }

        // A click in GUI coordinates (origin top-left), seen by GUI.Button during the next Step.
        public static void Click(Vector2 guiPoint) => PendingClick = guiPoint;
    }
}
