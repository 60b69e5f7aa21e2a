// Stand-in for the Unity engine: an image, known by its name and size.
namespace UnityEngine
{
    /// <summary>
    /// A placeholder image with a name and a size in pixels.
    /// </summary>
    public class Texture : Object
    {
        public int width;
        public int height;
    }
}
