// Stand-in for the Unity engine: a body that the physics step moves.
namespace UnityEngine
{
    /// <summary>
    /// Moves its transform by its velocity each physics step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (1 / mass);
        }
    }
}
