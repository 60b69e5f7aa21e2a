// Stand-in for the Unity engine: what a script learns of a contact.
namespace UnityEngine
{
    /// <summary>
    /// A contact, as seen by one of its two objects: gameObject is the other one.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }
}
