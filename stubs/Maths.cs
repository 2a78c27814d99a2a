// Stand-in for Unity's maths types: Vector2, Vector3, Vector4, Quaternion, Matrix4x4, Mathf and Random.
// The matrix inverse and the quaternion maths are handed on to System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3();
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
        /// <summary>
        /// Compares components exactly, whereas Unity's == also counts vectors that differ by less
        /// than about 1e-5 as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Dot(a - b, a - b));
        /// <summary>
        /// A zero vector becomes NaN here, whereas Unity sets a vector too small to normalize to
        /// zero.
        /// </summary>
        public void Normalize() => this = this / (float)Math.Sqrt(Dot(this, this));

        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Vector4 operator *(Vector4 a, float f) => new Vector4(a.x * f, a.y * f, a.z * f, a.w * f);
        public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        const float Rad = (float)(Math.PI / 180);

        static Num.Quaternion Turn(float x, float y, float z, float degrees) => Num.Quaternion.CreateFromAxisAngle(new Num.Vector3(x, y, z), degrees * Rad);

        /// <summary>In degrees; turns about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => From(Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z));

        /// <summary>The angles that Euler takes, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
                float ax = (float)Math.Asin(Math.Clamp(-f.y, -1, 1)), ay, az = 0;
                if (Math.Abs(f.y) > 0.99999f) ay = (float)Math.Atan2(-r.z, r.x);
                else { ay = (float)Math.Atan2(f.x, f.z); az = (float)Math.Atan2(r.y, u.y); }
                return new Vector3(Wrap(ax / Rad), Wrap(ay / Rad), Wrap(az / Rad));
            }
        }

        static float Wrap(float degrees) => ((degrees % 360) + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, q.N));
        public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.N));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Num.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0, 1)));

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Num.Vector3 f = Num.Vector3.Normalize(from.N), t = Num.Vector3.Normalize(to.N);
            float d = Num.Vector3.Dot(f, t);
            if (d > 0.999999f) return identity;
            Num.Vector3 axis = Num.Vector3.Cross(f, t);
            if (axis.Length() < 1e-6f) axis = Num.Vector3.Cross(f, Math.Abs(f.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitY);
            return From(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), (float)Math.Acos(Math.Clamp(d, -1, 1))));
        }
    }

    /// <summary>Column-major: this[i] is row i % 4, column i / 4.</summary>
    public struct Matrix4x4
    {
        Num.Matrix4x4 m;

        public float this[int i]
        {
            get => m[i % 4, i / 4];
            set => m[i % 4, i / 4] = value;
        }

        internal float this[int row, int column]
        {
            get => m[row, column];
            set => m[row, column] = value;
        }

        public Matrix4x4 inverse
        {
            get
            {
                Num.Matrix4x4.Invert(m, out Num.Matrix4x4 r);
                return new Matrix4x4 { m = r };
            }
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            float Row(int i) => a[i, 0] * v.x + a[i, 1] * v.y + a[i, 2] * v.z + a[i, 3] * v.w;
            return new Vector4(Row(0), Row(1), Row(2), Row(3));
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
            return new Vector3(r.x, r.y, r.z) / r.w;
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            Vector4 r = this * v;
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        /// <summary>Halves round to even.</summary>
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Never returns max, since NextDouble is below 1, whereas Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        /// <summary>Never returns max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
