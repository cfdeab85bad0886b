// Stands in for Unity's value types (Vector3, Quaternion, Mathf, Color, Gradient); it draws nothing.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds only the fields and operators the program and tests use; Quaternion has no fields, so
    /// it holds no rotation and its normalized simply returns itself.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(float k, Vector3 a) => new Vector3(k * a.x, k * a.y, k * a.z);

        public override string ToString() => string.Format("({0:0.000}, {1:0.000}, {2:0.000})", x, y, z);
    }

    /// <summary>
    /// Rotation is not modelled: every object keeps its orientation.
    /// </summary>
    public struct Quaternion
    {
        public Quaternion normalized => this;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color blue => new Color(0, 0, 1);
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
    }
}
