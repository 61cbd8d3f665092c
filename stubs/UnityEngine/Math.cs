// Stands in for the Unity engine: the vector, rotation and colour values that the game uses.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero = new Vector3(0, 0, 0);
        public static Vector3 one = new Vector3(1, 1, 1);
        public static Vector3 up = new Vector3(0, 1, 0);
        public static Vector3 down = new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(float f, Vector3 v)
        {
            return new Vector3(f * v.x, f * v.y, f * v.z);
        }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return f * v;
        }
    }

    // Kept as its Euler angles in degrees, which is all that the game reads back.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity = Euler(0, 0, 0);

        public static Quaternion Euler(float x, float y, float z)
        {
            return Euler(new Vector3(x, y, z));
        }

        /// <summary>
        /// The angles come back exactly as given, wrapped into 0 to 360 (-90 reads 270). Unity
        /// derives them back from the rotation and may return another triple for the same turn.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            Func<float, float> wrap = a => ((a % 360) + 360) % 360;
            return new Quaternion { eulerAngles = new Vector3(wrap(euler.x), wrap(euler.y), wrap(euler.z)) };
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
    }
}
