// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
// Unity's axes are left-handed (+x right, +y up, +z forward); its rotation formulas are those of
// System.Numerics, which this hands on to.
using System;
using Num = System.Numerics;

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
        internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return From(Num.Vector3.Cross(a.N, b.N));
        }

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 step = target - current;
            float distance = step.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + step / distance * maxDistanceDelta;
        }

        /// <summary>
        /// Turns the direction of a toward b and blends the length; t is clamped to 0..1.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float lengthA = a.magnitude;
            float lengthB = b.magnitude;
            Vector3 axis = Cross(a, b);
            if (lengthA < 1e-5f || lengthB < 1e-5f || axis.magnitude < 1e-6f * lengthA * lengthB)
            {
                return a + (b - a) * t;
            }
            float angle = (float)Math.Acos(Math.Clamp(Dot(a, b) / (lengthA * lengthB), -1f, 1f));
            Vector3 direction = Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * (a / lengthA);
            return direction * (lengthA + (lengthB - lengthA) * t);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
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

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        internal Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }
        static Quaternion From(Num.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

        /// <summary>
        /// a * b turns by b first, then by a.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return From(a.N * b.N);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return Vector3.From(Num.Vector3.Transform(point.N, rotation.N));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return From(Num.Quaternion.Inverse(rotation.N));
        }

        /// <summary>
        /// A turn of angle degrees about axis.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return From(Num.Quaternion.CreateFromAxisAngle(axis.normalized.N, angle * Mathf.Deg2Rad));
        }

        /// <summary>
        /// Unity's order: z degrees about forward, then x about right, then y about up.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                float x = (float)Math.Asin(Math.Clamp(-f.y, -1f, 1f));
                float y = (float)Math.Atan2(f.x, f.z);
                float z = (float)Math.Atan2((this * Vector3.right).y, (this * Vector3.up).y);
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(float radians)
        {
            float degrees = radians * Mathf.Rad2Deg;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        /// <summary>
        /// The rotation whose forward is along forward and whose up is as near upwards as it can be;
        /// a zero forward gives identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 z = forward.normalized;
            // A zero forward returns identity without any message here; Unity also returns
            // identity but logs that the look rotation viewing vector is zero.
            if (z.sqrMagnitude == 0)
            {
                return identity;
            }
            Vector3 x = Vector3.Cross(upwards, z).normalized;
            if (x.sqrMagnitude == 0)
            {
                x = Vector3.Cross(Vector3.Cross(z, Vector3.right), z).normalized;
            }
            Vector3 y = Vector3.Cross(z, x);
            var basis = new Num.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
            return From(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(basis)));
        }

        /// <summary>
        /// Turns from a toward b along the shorter way; t is clamped to 0..1.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return From(Num.Quaternion.Normalize(Num.Quaternion.Slerp(a.N, b.N, Mathf.Clamp01(t))));
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    /// <summary>
    /// Seeded, so a run repeats exactly.
    /// </summary>
    public static class Random
    {
        /// <summary>
        /// The generator starts from a fixed seed of 0, so every run draws the same numbers; Unity
        /// seeds its own generator differently at startup, so its runs differ unless InitState is
        /// called.
        /// </summary>
        static System.Random generator = new System.Random(0);

        /// <summary>
        /// This reseeds System.Random, not Unity's own generator, so a given seed gives a different
        /// sequence of values here than the same seed gives in Unity; only repeating a run within
        /// this stub holds.
        /// </summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// min to max - 1; max itself is never returned.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
