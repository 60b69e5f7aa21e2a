// Stand-in for the Unity engine: float math.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The float math that the scripts use.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Round(float f) => MathF.Round(f);

        public static int RoundToInt(float f) => (int)MathF.Round(f);

        public static float Max(float a, float b) => MathF.Max(a, b);

        public static int Min(params int[] values) => values.Min();
    }
}
