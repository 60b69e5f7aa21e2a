// Stand-in for the Unity engine: a box that the physics step tests for contacts.
namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of size around its transform's position.
    /// </summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }
}
