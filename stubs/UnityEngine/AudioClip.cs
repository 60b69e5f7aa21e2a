// Stand-in for the Unity engine: a sound, known by its name and length.
namespace UnityEngine
{
    /// <summary>
    /// A sound of length seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
    }
}
