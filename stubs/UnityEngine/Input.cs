// Stand-in for the Unity engine: input, which the host sets between frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Axes, keys and the mouse as the host set them; a key is down or up for the one frame after
    /// it changed.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static KeyCode[] _last = new KeyCode[0];
        private static KeyCode[] _down = new KeyCode[0];
        private static KeyCode[] _up = new KeyCode[0];

        public static Vector3 mousePosition { get; set; }

        public static float GetAxisRaw(string axisName) => _axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        public static bool GetMouseButton(int button) => _held.Contains(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => _down.Contains(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => _up.Contains(KeyCode.Mouse0 + button);

        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                _held.Add(key);
            }
            else
            {
                _held.Remove(key);
            }
        }

        /// <summary>
        /// Lets go of every key and axis and puts the mouse at the screen's origin.
        /// </summary>
        public static void ResetInputAxes()
        {
            _axes.Clear();
            _held.Clear();
            mousePosition = default;
        }

        internal static void NextFrame()
        {
            _down = _held.Except(_last).ToArray();
            _up = _last.Except(_held).ToArray();
            _last = _held.ToArray();
        }
    }
}
