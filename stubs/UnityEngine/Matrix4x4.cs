// Stand-in for the Unity engine: Matrix4x4 (column vectors, m<row><column>, stored column by column).
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// Unity's Matrix4x4 also has the == and != operators, determinant, transpose, GetRow and
/// projection builders such as Perspective and Ortho, none of which exist in this stub.
/// </summary>
[Serializable]
public struct Matrix4x4
{
    public float m00, m10, m20, m30;
    public float m01, m11, m21, m31;
    public float m02, m12, m22, m32;
    public float m03, m13, m23, m33;

    public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
    {
        this = default(Matrix4x4);
        SetColumn(0, column0);
        SetColumn(1, column1);
        SetColumn(2, column2);
        SetColumn(3, column3);
    }

    public static Matrix4x4 zero => new Matrix4x4();
    public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };
    public float this[int row, int column] { get { return this[row + column * 4]; } set { this[row + column * 4] = value; } }
    public float this[int index] { get { return Unsafe.Add(ref m00, Check(index)); } set { Unsafe.Add(ref m00, Check(index)) = value; } }

    private static int Check(int index) => index >= 0 && index < 16 ? index : throw new IndexOutOfRangeException("Invalid matrix index!");

    public Matrix4x4 inverse
    {
        get
        {
            double[,] a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    a[r, c] = this[r, c];
                }
                a[r, r + 4] = 1.0;
            }
            for (int c = 0; c < 4; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < 4; r++)
                {
                    pivot = Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]) ? r : pivot;
                }
                if (Math.Abs(a[pivot, c]) < 1e-12)
                {
                    return zero;
                }
                double p = a[pivot, c];
                for (int k = 0; k < 8; k++)
                {
                    double t = a[c, k];
                    a[c, k] = a[pivot, k] / p;
                    a[pivot, k] = pivot == c ? a[c, k] : t;
                }
                for (int r = 0; r < 4; r++)
                {
                    double f = r == c ? 0.0 : a[r, c];
                    for (int k = 0; k < 8; k++)
                    {
                        a[r, k] -= f * a[c, k];
                    }
                }
            }
            Matrix4x4 result = new Matrix4x4();
            for (int i = 0; i < 16; i++)
            {
                result[i] = (float)a[i % 4, i / 4 + 4];
            }
            return result;
        }
    }

    public Vector4 GetColumn(int index) => new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);

    public void SetColumn(int index, Vector4 column)
    {
        this[0, index] = column.x;
        this[1, index] = column.y;
        this[2, index] = column.z;
        this[3, index] = column.w;
    }

    public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) => this = TRS(pos, q, s);

    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
    {
        return new Matrix4x4(q * new Vector3(s.x, 0f, 0f), q * new Vector3(0f, s.y, 0f), q * new Vector3(0f, 0f, s.z), new Vector4(pos.x, pos.y, pos.z, 1f));
    }

    public Vector3 MultiplyPoint(Vector3 point)
    {
        Vector4 v = this * new Vector4(point.x, point.y, point.z, 1f);
        // When the w component is 0, the point is returned without division here, whereas Unity
        // divides by w anyway and so gives infinite or NaN components.
        return (Vector3)v / (v.w != 0f ? v.w : 1f);
    }

    public Vector3 MultiplyPoint3x4(Vector3 point) => (Vector3)(this * new Vector4(point.x, point.y, point.z, 1f));
    public Vector3 MultiplyVector(Vector3 vector) => (Vector3)(this * new Vector4(vector.x, vector.y, vector.z, 0f));

    public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
    {
        Matrix4x4 result = new Matrix4x4();
        for (int c = 0; c < 4; c++)
        {
            result.SetColumn(c, lhs * rhs.GetColumn(c));
        }
        return result;
    }

    public static Vector4 operator *(Matrix4x4 m, Vector4 v)
    {
        return new Vector4(
            m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
            m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
            m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
            m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
    }
}
