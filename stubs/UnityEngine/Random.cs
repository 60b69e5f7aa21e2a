// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
    /// <summary>
    /// Random floats in a range.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
