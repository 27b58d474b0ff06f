// Stand-in for the Unity engine, written from this game's calls; it is not the engine's code.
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// A zero vector comes back unchanged and a tiny non-zero one is still scaled to length 1,
        /// whereas Unity returns the zero vector for any magnitude below 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude == 0 ? this : this * (1 / magnitude);

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public static readonly Color red = new Color(1, 0, 0, 1);
        public static readonly Color blue = new Color(0, 0, 1, 1);
        public static readonly Color black = new Color(0, 0, 0, 1);
        public static readonly Color white = new Color(1, 1, 1, 1);
        public static readonly Color clear = new Color(0, 0, 0, 0);
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);

        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// The maximum is never returned here, whereas Unity's float Range includes both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        // A random hue, saturation and value, opaque.
        public static Color ColorHSV()
        {
            float h = Range(0f, 6f);
            float v = Range(0f, 1f);
            float c = v * Range(0f, 1f);
            float x = c * (1 - Math.Abs(h % 2 - 1));
            float m = v - c;
            switch ((int)h)
            {
                case 0: return new Color(c + m, x + m, m, 1);
                case 1: return new Color(x + m, c + m, m, 1);
                case 2: return new Color(m, c + m, x + m, 1);
                case 3: return new Color(m, x + m, c + m, 1);
                case 4: return new Color(x + m, m, c + m, 1);
                default: return new Color(c + m, m, x + m, 1);
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }
}
