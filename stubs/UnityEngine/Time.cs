// Stand-in for the Unity engine: the clock, which moves one frame at a time.
namespace UnityEngine
{
    /// <summary>
    /// The game's clock: frames of deltaTime, physics steps of fixedDeltaTime.
    /// </summary>
    public static class Time
    {
        internal static int frames;

        public static float deltaTime => 0.02f;

        public static float fixedDeltaTime => 0.02f;

        public static float time => frames * deltaTime;
    }
}
