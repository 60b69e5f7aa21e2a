// Stand-in for the Unity engine: a component that can be turned off.
namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled flag.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool Running => enabled && !destroyed && gameObject.activeInHierarchy;
    }
}
