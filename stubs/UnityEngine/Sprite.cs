// Stand-in for the Unity engine: a picture, known by its name.
namespace UnityEngine
{
    /// <summary>
    /// A placeholder picture with a name.
    /// </summary>
    public class Sprite : Object
    {
    }
}
