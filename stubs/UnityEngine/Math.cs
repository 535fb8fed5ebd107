// Stand-in for the Unity engine: vectors, quaternions, matrices, Mathf, Color and Random.
using System;
using System.Globalization;
using NV3 = System.Numerics.Vector3;
using NV4 = System.Numerics.Vector4;
using NQ = System.Numerics.Quaternion;
using NM = System.Numerics.Matrix4x4;

namespace UnityEngine {

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

    internal NV3 N => new NV3(x, y, z);
    internal static Vector3 From(NV3 v) => new Vector3(v.X, v.Y, v.Z);

    public float this[int index] {
      get {
        switch (index) {
          case 0: return x;
          case 1: return y;
          case 2: return z;
          default: throw new IndexOutOfRangeException("Invalid Vector3 index " + index);
        }
      }
      set {
        switch (index) {
          case 0: x = value; break;
          case 1: y = value; break;
          case 2: z = value; break;
          default: throw new IndexOutOfRangeException("Invalid Vector3 index " + index);
        }
      }
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public static Vector3 right => new Vector3(1f, 0f, 0f);

    public float magnitude => N.Length();
    public float sqrMagnitude => N.LengthSquared();
    public Vector3 normalized {
      get {
        float m = magnitude;
        return m < 1e-5f ? zero : this / m;
      }
    }

    public static Vector3 Cross(Vector3 a, Vector3 b) => From(NV3.Cross(a.N, b.N));
    public static float Dot(Vector3 a, Vector3 b) => NV3.Dot(a.N, b.N);
    public static Vector3 Scale(Vector3 a, Vector3 b) => From(a.N * b.N);
    public static float Distance(Vector3 a, Vector3 b) => NV3.Distance(a.N, b.N);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(NV3.Lerp(a.N, b.N, Mathf.Clamp01(t)));

    public static float Angle(Vector3 from, Vector3 to) {
      float denominator = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
      if (denominator < 1e-15f) {
        return 0f;
      }
      float cos = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
      return Mathf.Acos(cos) * Mathf.Rad2Deg;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
    public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
    public static Vector3 operator *(float d, Vector3 a) => From(a.N * d);
    public static Vector3 operator /(Vector3 a, float d) => From(a.N / d);

    // Approximate, as Unity's: equal when the difference is shorter than 1e-5.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    // Equals is exact (as Unity's), so it agrees with GetHashCode.
    public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => HashCode.Combine(x, y, z);

    public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0f);
    public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }

  public struct Vector4 {
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    internal NV4 N => new NV4(x, y, z, w);
    internal static Vector4 From(NV4 v) => new Vector4(v.X, v.Y, v.Z, v.W);

    public float this[int index] {
      get {
        switch (index) {
          case 0: return x;
          case 1: return y;
          case 2: return z;
          case 3: return w;
          default: throw new IndexOutOfRangeException("Invalid Vector4 index " + index);
        }
      }
      set {
        switch (index) {
          case 0: x = value; break;
          case 1: y = value; break;
          case 2: z = value; break;
          case 3: w = value; break;
          default: throw new IndexOutOfRangeException("Invalid Vector4 index " + index);
        }
      }
    }

    public float magnitude => N.Length();

    public static Vector4 Lerp(Vector4 a, Vector4 b, float t) => From(NV4.Lerp(a.N, b.N, Mathf.Clamp01(t)));
    public static float Distance(Vector4 a, Vector4 b) => NV4.Distance(a.N, b.N);

    public static Vector4 operator +(Vector4 a, Vector4 b) => From(a.N + b.N);
    public static Vector4 operator -(Vector4 a, Vector4 b) => From(a.N - b.N);
    public static Vector4 operator -(Vector4 a) => From(-a.N);
    public static Vector4 operator *(Vector4 a, float d) => From(a.N * d);
    public static Vector4 operator *(float d, Vector4 a) => From(a.N * d);
    public static Vector4 operator /(Vector4 a, float d) => From(a.N / d);

    public static bool operator ==(Vector4 a, Vector4 b) => (a - b).N.LengthSquared() < 1e-10f;
    public static bool operator !=(Vector4 a, Vector4 b) => !(a == b);

    public override bool Equals(object other) => other is Vector4 v && N.Equals(v.N);
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);
  }

  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    internal NQ N => new NQ(x, y, z, w);
    internal static Quaternion From(NQ q) => new Quaternion(q.X, q.Y, q.Z, q.W);

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    // Hamilton product: b is applied first, then a.
    public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
    public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(NV3.Transform(v.N, q.N));

    public static Quaternion Inverse(Quaternion q) => From(NQ.Inverse(q.N));

    public static float Angle(Quaternion a, Quaternion b) {
      float dot = Math.Min(Math.Abs(NQ.Dot(a.N, b.N)), 1f);
      return dot > 0.999999f ? 0f : 2f * Mathf.Acos(dot) * Mathf.Rad2Deg;
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      if (axis.sqrMagnitude < 1e-20f) {
        return identity;
      }
      return From(NQ.CreateFromAxisAngle(NV3.Normalize(axis.N), angle * Mathf.Deg2Rad));
    }

    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
      Vector3 from = fromDirection.normalized;
      Vector3 to = toDirection.normalized;
      if (from == Vector3.zero || to == Vector3.zero) {
        return identity;
      }
      float dot = Vector3.Dot(from, to);
      if (dot < -0.999999f) {
        // Opposite directions: half a turn about any axis perpendicular to from.
        Vector3 axis = Vector3.Cross(Vector3.right, from);
        if (axis.sqrMagnitude < 1e-6f) {
          axis = Vector3.Cross(Vector3.up, from);
        }
        return AngleAxis(180f, axis);
      }
      Vector3 c = Vector3.Cross(from, to);
      return From(NQ.Normalize(new NQ(c.x, c.y, c.z, 1f + dot)));
    }

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
      Vector3 zAxis = forward.normalized;
      if (zAxis == Vector3.zero) {
        // Unity also returns identity for a zero forward vector, but it logs a message, and
        // nothing is logged here.
        return identity;
      }
      Vector3 xAxis = Vector3.Cross(upwards, zAxis).normalized;
      if (xAxis == Vector3.zero) {
        // Up parallel to forward: the shortest turn that takes forward to the wanted direction.
        return FromToRotation(Vector3.forward, zAxis);
      }
      Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
      // System.Numerics takes row vectors, so the basis vectors go in as rows.
      NM basis = new NM(xAxis.x, xAxis.y, xAxis.z, 0f,
                        yAxis.x, yAxis.y, yAxis.z, 0f,
                        zAxis.x, zAxis.y, zAxis.z, 0f,
                        0f, 0f, 0f, 1f);
      return From(NQ.Normalize(NQ.CreateFromRotationMatrix(basis)));
    }
  }

  // Column-vector convention (M * v). Holds the transpose as a System.Numerics matrix (row vectors),
  // so default(Matrix4x4) is the zero matrix.
  public struct Matrix4x4 {
    NM t;

    public static Matrix4x4 identity => new Matrix4x4 { t = NM.Identity };

    public float this[int row, int column] {
      get { Check(row, column); return t[column, row]; }
      set { Check(row, column); t[column, row] = value; }
    }

    static void Check(int row, int column) {
      if (row < 0 || row > 3 || column < 0 || column > 3) {
        throw new IndexOutOfRangeException("Invalid matrix index " + row + "," + column);
      }
    }

    // (A B)^T = B^T A^T
    public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4 { t = b.t * a.t };
    public static Vector4 operator *(Matrix4x4 m, Vector4 v) => Vector4.From(NV4.Transform(v.N, m.t));
  }

  public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Infinity = float.PositiveInfinity;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Asin(float f) => MathF.Asin(f);
    public static float Acos(float f) => MathF.Acos(f);
    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Sign(float f) => f >= 0f ? 1f : -1f;
    public static int FloorToInt(float f) => (int)Math.Floor(f);

    public static float Clamp(float value, float min, float max) {
      if (value < min) return min;
      if (value > max) return max;
      return value;
    }

    public static float Clamp01(float value) => Clamp(value, 0f, 1f);

    public static float SmoothStep(float from, float to, float t) {
      t = Clamp01(t);
      t = -2f * t * t * t + 3f * t * t;
      return from + (to - from) * t;
    }
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color red => new Color(1f, 0f, 0f, 1f);
    public static Color blue => new Color(0f, 0f, 1f, 1f);
    public static Color white => new Color(1f, 1f, 1f, 1f);

    public static Color Lerp(Color a, Color b, float t) {
      t = Mathf.Clamp01(t);
      return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
  }

  public static class Random {
    /// <summary>
    /// The generator is seeded by System.Random's parameterless constructor, and nothing here sets
    /// the seed, while Unity's Random can be seeded through Random.InitState.
    /// </summary>
    static readonly System.Random gen = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) {
      if (maxExclusive <= minInclusive) {
        return minInclusive;
      }
      return gen.Next(minInclusive, maxExclusive);
    }
  }
}
