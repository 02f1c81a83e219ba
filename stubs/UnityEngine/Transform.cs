// Stand-in for the Unity engine: Transform, local position, rotation and scale under a parent (world values go through TRS matrices).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Vector3 m_localPosition;
    internal Quaternion m_localRotation = Quaternion.identity;
    internal Vector3 m_localScale = Vector3.one;
    internal Transform m_parent;
    internal readonly List<Transform> m_children = new List<Transform>();

    internal Transform()
    {
    }

    public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
    public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value.normalized; } }
    public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
    public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

    public Vector3 position
    {
        get { return m_parent == null ? m_localPosition : m_parent.localToWorldMatrix.MultiplyPoint3x4(m_localPosition); }
        set { m_localPosition = m_parent == null ? value : m_parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
    }

    public Quaternion rotation
    {
        get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
        set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
    }

    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    /// <summary>
    /// Scales are multiplied axis by axis and rotation is ignored. Unity derives this from the
    /// world matrix, so the results differ under rotated parents with non-uniform scale.
    /// </summary>
    public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

    public Matrix4x4 localToWorldMatrix
    {
        get
        {
            Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
            return m_parent == null ? local : m_parent.localToWorldMatrix * local;
        }
    }

    public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
    public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
    public Transform root => m_parent == null ? this : m_parent.root;
    public int childCount => m_children.Count;
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity throws
    /// its own out-of-bounds exception.
    /// </summary>
    public Transform GetChild(int index) => m_children[index];
    public void SetParent(Transform parent) => SetParent(parent, true);

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (Object.IsNull(parent))
        {
            parent = null;
        }
        if (parent == m_parent)
        {
            return;
        }
        if (parent != null && (parent == this || parent.IsChildOf(this)))
        {
            Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
            return;
        }
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Vector3 worldScale = lossyScale;
        bool wasActive = gameObject.activeInHierarchy;
        m_parent?.m_children.Remove(this);
        m_parent = parent;
        parent?.m_children.Add(this);
        if (worldPositionStays)
        {
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
            m_localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
        }
        if (wasActive != gameObject.activeInHierarchy)
        {
            World.Reconcile(gameObject);
        }
    }

    private static float Divide(float a, float b) => b == 0f ? a : a / b;

    public bool IsChildOf(Transform parent)
    {
        for (Transform t = this; t != null; t = t.m_parent)
        {
            if (t == parent)
            {
                return true;
            }
        }
        return false;
    }

    public Transform Find(string n)
    {
        Transform current = this;
        foreach (string part in n.Split('/'))
        {
            Transform next = null;
            foreach (Transform child in current.m_children)
            {
                if (child.name == part)
                {
                    next = child;
                    break;
                }
            }
            if (next == null)
            {
                return null;
            }
            current = next;
        }
        return current;
    }

    public Transform FindChild(string n) => Find(n);
    /// <summary>
    /// A root reports 0 here, while Unity gives its index among the scene's root objects.
    /// </summary>
    public int GetSiblingIndex() => m_parent == null ? 0 : m_parent.m_children.IndexOf(this);

    public void SetSiblingIndex(int index)
    {
        // A root is left in place here, while Unity reorders it among the scene's root objects.
        if (m_parent == null)
        {
            return;
        }
        m_parent.m_children.Remove(this);
        m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
    }

    public void Translate(Vector3 translation) => position += TransformDirection(translation);
    public void Rotate(Vector3 eulers) => localRotation = m_localRotation * Quaternion.Euler(eulers);
    public Vector3 TransformPoint(Vector3 position) => localToWorldMatrix.MultiplyPoint3x4(position);
    public Vector3 InverseTransformPoint(Vector3 position) => worldToLocalMatrix.MultiplyPoint3x4(position);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
}
