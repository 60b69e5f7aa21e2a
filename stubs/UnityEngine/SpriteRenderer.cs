// Stand-in for the Unity engine: what an object shows; nothing is drawn.
namespace UnityEngine
{
    /// <summary>
    /// The sprite that an object shows.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
