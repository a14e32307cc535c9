// A stand-in for the Unity engine (UnityEngine): vectors, rotations, colours and the maths that
// the game calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// These value types imitate Unity's vectors, quaternion and colour, plus the few Mathf and
    /// Random members used. Because they are record structs, == compares their fields exactly,
    /// whereas Unity's Vector2 and Vector3 count nearly equal vectors as equal.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static float Distance(Vector2 a, Vector2 b) => ((Vector3)a - b).magnitude;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public float this[int index]
        {
            // Any index but 0 or 1 reads or writes z here, where Unity throws for an index outside
            // 0 to 2.
            get => index == 0 ? x : index == 1 ? y : z;
            set
            {
                if (index == 0)
                {
                    x = value;
                }
                else if (index == 1)
                {
                    y = value;
                }
                else
                {
                    z = value;
                }
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>
        /// Moves at most maxDistanceDelta toward target, and stops exactly on it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var step = target - current;
            return step.magnitude <= maxDistanceDelta ? target : current + step * (maxDistanceDelta / step.magnitude);
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>
        /// Turns by z degrees about z, then x about x, then y about y, in Unity's order.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

        private static Quaternion Turn(float axisX, float axisY, float axisZ, float degrees)
        {
            float sin = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(axisX * sin, axisY * sin, axisZ * sin, MathF.Cos(degrees * MathF.PI / 360));
        }
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Min(float a, float b) => MathF.Min(a, b);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper end is left out, as in Unity.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
