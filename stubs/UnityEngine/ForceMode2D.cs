// Stand-in for the Unity engine: how a force is applied.
namespace UnityEngine
{
    /// <summary>
    /// Impulse: the force changes the velocity at once, by force / mass.
    /// </summary>
    public enum ForceMode2D
    {
        Impulse
    }
}
