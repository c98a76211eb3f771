// Stand-in for the Unity engine: its value types and helpers, only the members that src/ calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float p_X, float p_Y)
        {
            x = p_X;
            y = p_Y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float p_X, float p_Y, float p_Z = 0)
        {
            x = p_X;
            y = p_Y;
            z = p_Z;
        }

        public static Vector3 operator +(Vector3 p_A, Vector3 p_B)
        {
            return new Vector3(p_A.x + p_B.x, p_A.y + p_B.y, p_A.z + p_B.z);
        }

        public static Vector3 operator -(Vector3 p_A, Vector3 p_B)
        {
            return new Vector3(p_A.x - p_B.x, p_A.y - p_B.y, p_A.z - p_B.z);
        }

        public static implicit operator Vector3(Vector2 p_V)
        {
            return new Vector3(p_V.x, p_V.y);
        }

        public static implicit operator Vector2(Vector3 p_V)
        {
            return new Vector2(p_V.x, p_V.y);
        }
    }

    /// <summary>
    /// Kept as Euler angles within 0..360, so equal angles give equal values.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// A default Quaternion here already means no rotation, so identity is just the default
        /// value. In Unity the default is all zeros, which is not the identity.
        /// </summary>
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float p_X, float p_Y, float p_Z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(p_X), Wrap(p_Y), Wrap(p_Z)) };
        }

        private static float Wrap(float p_Angle)
        {
            p_Angle %= 360;
            return (p_Angle < 0) ? p_Angle + 360 : p_Angle;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Abs(float p_Value)
        {
            return Math.Abs(p_Value);
        }

        public static float Floor(float p_Value)
        {
            return MathF.Floor(p_Value);
        }
    }

    public static class Random
    {
        private static readonly System.Random m_Random = new System.Random();

        /// <summary>
        /// The max is excluded.
        /// </summary>
        public static int Range(int p_Min, int p_Max)
        {
            return m_Random.Next(p_Min, p_Max);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, not to Unity's log and console.
        /// </summary>
        public static void Log(object p_Message)
        {
            Console.WriteLine(p_Message);
        }
    }
}
