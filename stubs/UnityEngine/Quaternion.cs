// Stand-in for the Unity engine: Quaternion (Unity's conventions: Euler angles applied Z, then X, then Y).
using System;

namespace UnityEngine;

[Serializable]
public struct Quaternion : IEquatable<Quaternion>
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

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    public Vector3 eulerAngles
    {
        get
        {
            float m12 = 2f * (y * z - w * x);
            float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f));
            float ey;
            float ez = 0f;
            if (Math.Cos(ex) > 1E-04)
            {
                ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                ez = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
            }
            else
            {
                ey = Mathf.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
            }
            return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
        }
        set { this = Euler(value); }
    }

    public Quaternion normalized
    {
        get
        {
            float mag = (float)Math.Sqrt(Dot(this, this));
            return mag < Mathf.Epsilon ? identity : new Quaternion(x / mag, y / mag, z / mag, w / mag);
        }
    }

    private static float Wrap(float angle)
    {
        angle = Mathf.Repeat(angle, 360f);
        return angle >= 359.9999f ? 0f : angle;
    }

    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis.normalized * (float)Math.Sin(angle * Mathf.Deg2Rad * 0.5);
        return new Quaternion(axis.x, axis.y, axis.z, (float)Math.Cos(angle * Mathf.Deg2Rad * 0.5));
    }

    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Vector3 f = forward.normalized;
        Vector3 r = Vector3.Cross(upwards, f);
        // A zero forward gives identity silently here, while Unity also logs a message that the
        // viewing vector is zero.
        if (f == Vector3.zero)
        {
            return identity;
        }
        if (r.sqrMagnitude < 1E-10f)
        {
            r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
        }
        r = r.normalized;
        Vector3 u = Vector3.Cross(f, r);
        float trace = r.x + u.y + f.z;
        Quaternion q;
        if (trace > 0f)
        {
            float s = Mathf.Sqrt(trace + 1f) * 2f;
            q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
        }
        else if (r.x > u.y && r.x > f.z)
        {
            float s = Mathf.Sqrt(1f + r.x - u.y - f.z) * 2f;
            q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
        }
        else if (u.y > f.z)
        {
            float s = Mathf.Sqrt(1f + u.y - r.x - f.z) * 2f;
            q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
        }
        else
        {
            float s = Mathf.Sqrt(1f + f.z - r.x - u.y) * 2f;
            q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
        }
        return q.normalized;
    }

    public static Quaternion Inverse(Quaternion rotation)
    {
        float n = Dot(rotation, rotation);
        return n < Mathf.Epsilon ? rotation : new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
    }

    public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        float s = Dot(a, b) < 0f ? -t : t;
        return new Quaternion(a.x * (1f - t) + b.x * s, a.y * (1f - t) + b.y * s, a.z * (1f - t) + b.z * s, a.w * (1f - t) + b.w * s).normalized;
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        float dot = Dot(a, b);
        float sign = dot < 0f ? -1f : 1f;
        dot *= sign;
        if (dot > 0.9995f)
        {
            return Lerp(a, b, t);
        }
        double theta = Math.Acos(dot);
        float wa = (float)(Math.Sin((1 - t) * theta) / Math.Sin(theta));
        float wb = sign * (float)(Math.Sin(t * theta) / Math.Sin(theta));
        return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }

    public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
    {
        return new Quaternion(
            lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
            lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
            lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
            lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        Vector3 q = new Vector3(rotation.x, rotation.y, rotation.z);
        Vector3 t = Vector3.Cross(q, point) * 2f;
        return point + t * rotation.w + Vector3.Cross(q, t);
    }

    public static bool operator ==(Quaternion lhs, Quaternion rhs) => Dot(lhs, rhs) > 0.999999f;
    public static bool operator !=(Quaternion lhs, Quaternion rhs) => !(lhs == rhs);
    public override bool Equals(object other) => other is Quaternion q && Equals(q);
    public bool Equals(Quaternion other) => x == other.x && y == other.y && z == other.z && w == other.w;
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);
    public override string ToString() => string.Format(Vector3.Format, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}
