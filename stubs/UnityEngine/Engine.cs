// Stand-in for the Unity engine: the player loop, which the host drives frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene's objects and runs each frame as the engine does: Start, the fixed steps
    /// with physics, Update, coroutines, LateUpdate, then the frame's destroys and scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> Destroyed = new List<Object>();

        private static bool _inFrame;
        private static bool _clearAtFrameEnd;
        private static float _fixedTime;

        /// <summary>
        /// Runs as many frames as fit in seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            _inFrame = true;
            Time.frames++;
            Input.NextFrame();
            List<MonoBehaviour> scripts = ScriptsUnder(null).ToList();

            foreach (MonoBehaviour script in scripts.Where(s => !s.started && s.Running))
            {
                script.started = true;
                Send(script, "Start");
            }

            for (_fixedTime += Time.deltaTime; _fixedTime >= Time.fixedDeltaTime - 0.0001f; _fixedTime -= Time.fixedDeltaTime)
            {
                Call(scripts, "FixedUpdate");
                Physics2D.Step();
            }

            Call(scripts, "Update");

            foreach (MonoBehaviour script in scripts.Where(s => !s.destroyed && s.gameObject.activeInHierarchy))
            {
                script.ResumeCoroutines();
            }

            Call(scripts, "LateUpdate");

            foreach (Object obj in Destroyed.ToList())
            {
                if (obj is GameObject root)
                {
                    Objects.Where(o => o.transform.IsChildOf(root.transform)).ToList().ForEach(Remove);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }

            Destroyed.Clear();
            _inFrame = false;

            if (_clearAtFrameEnd)
            {
                Clear();
            }
        }

        /// <summary>
        /// Destroys every object of the scene: at once between frames, at the frame's end within one.
        /// </summary>
        internal static void Clear()
        {
            _clearAtFrameEnd = _inFrame;

            if (!_inFrame)
            {
                Objects.ToList().ForEach(Remove);
                Destroyed.Clear();
            }
        }

        /// <summary>
        /// Sends Awake to each script on an active object that has not had it yet.
        /// </summary>
        internal static void Wake()
        {
            foreach (MonoBehaviour script in ScriptsUnder(null).Where(s => !s.awoken && s.gameObject.activeInHierarchy).ToList())
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        /// <summary>
        /// The scripts on root and the objects below it, or on every object when root is null.
        /// </summary>
        internal static IEnumerable<MonoBehaviour> ScriptsUnder(Transform root)
        {
            return Objects.Where(o => root == null || o.transform.IsChildOf(root)).SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        /// <summary>
        /// Calls the script's method of that name, private or inherited, if it has one.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            for (System.Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

                if (method != null)
                {
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                    return;
                }
            }
        }

        private static void Call(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts.Where(s => s.started && s.Running))
            {
                Send(script, message);
            }
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;

            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                (component as MonoBehaviour)?.StopAllCoroutines();
            }

            Objects.Remove(gameObject);
        }
    }
}
