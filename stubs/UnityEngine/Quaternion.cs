// Stand-in for the Unity engine: a rotation, here only about z, as the game turns.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A rotation about the z axis, held as its angle in degrees.
    /// </summary>
    public struct Quaternion
    {
        internal readonly float angle;

        internal Quaternion(float angle)
        {
            this.angle = angle;
        }

        public static Quaternion identity => new Quaternion(0);

        public Vector3 eulerAngles => new Vector3(0, 0, (angle % 360 + 360) % 360);

        public static Quaternion Euler(Vector3 euler) => new Quaternion(euler.z);

        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(angle * axis.z);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.angle + b.angle);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float radians = rotation.angle * MathF.PI / 180;
            float cos = MathF.Cos(radians);
            float sin = MathF.Sin(radians);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }
}
