// Stand-in for the Unity engine: the root of the UI.
namespace UnityEngine
{
    /// <summary>
    /// The UI's root, with the scale of its pixels to the screen's.
    /// </summary>
    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }
}
