// A plain stand-in for the Unity engine so that the game's scripts can run here: vectors, rotations
// (Euler angles in degrees, turned about Z, then X, then Y) and interpolation.
using System;

namespace UnityEngine {
  public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 forward => new (0, 0, 1);
    public static Vector3 up => new (0, 1, 0);
    public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
    public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
    public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
  }

  public struct Quaternion {
    public float x, y, z, w;
    public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new (0, 0, 0, 1);

    public static Quaternion operator * (Quaternion a, Quaternion b) => new (
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator * (Quaternion q, Vector3 v) {
      var p = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
      return new Vector3 (p.x, p.y, p.z);
    }

    public static Quaternion Inverse (Quaternion q) => new (-q.x, -q.y, -q.z, q.w);

    static Quaternion Turn (float degrees, Vector3 axis) {
      float half = degrees * MathF.PI / 360, s = MathF.Sin (half);
      return new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (half));
    }

    public static Quaternion Euler (float x, float y, float z) =>
      Turn (y, Vector3.up) * Turn (x, new Vector3 (1, 0, 0)) * Turn (z, Vector3.forward);

    public static Quaternion LookRotation (Vector3 forward) {
      var m = forward.magnitude;
      if (m == 0) return identity;
      return Euler (Degrees (MathF.Asin (-forward.y / m)), Degrees (MathF.Atan2 (forward.x, forward.z)), 0);
    }

    static float Degrees (float radians) => (radians * 180 / MathF.PI + 360) % 360;

    public Vector3 eulerAngles { get {
      Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * Vector3.up;
      return new Vector3 (Degrees (MathF.Asin (Math.Clamp (-f.y, -1, 1))), Degrees (MathF.Atan2 (f.x, f.z)), Degrees (MathF.Atan2 (r.y, u.y)));
    } }

    public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
      t = Math.Clamp (t, 0, 1);
      float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1;
      float angle = MathF.Acos (Math.Min (d * sign, 1)), s = MathF.Sin (angle);
      float wa = s < 1e-5f ? 1 - t : MathF.Sin ((1 - t) * angle) / s;
      float wb = (s < 1e-5f ? t : MathF.Sin (t * angle) / s) * sign;
      return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
    }
  }

  public static class Mathf {
    public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
    // The short way round: the difference is taken into -180..180 first.
    public static float LerpAngle (float a, float b, float t) {
      // A difference of exactly 180 degrees comes out as -180 here, so the turn goes the negative
      // way. Unity's LerpAngle keeps +180.
      float d = ((b - a) % 360 + 540) % 360 - 180;
      return a + d * Math.Clamp (t, 0, 1);
    }
  }
}
