// Stand-in for the Unity engine: the keys that the scripts read.
namespace UnityEngine
{
    /// <summary>
    /// Keys and mouse buttons.
    /// </summary>
    public enum KeyCode
    {
        Q,
        E,
        R,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        Mouse0
    }
}
