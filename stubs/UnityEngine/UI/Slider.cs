// Stand-in for the Unity engine: Slider (value clamped to the range, rounded for whole numbers).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Slider : Selectable
{
    [Serializable]
    public class SliderEvent : UnityEvent<float>
    {
    }

    [SerializeField] private float m_minValue;
    [SerializeField] private float m_maxValue = 1f;
    [SerializeField] private bool m_wholeNumbers;
    [SerializeField] private float m_value;
    [SerializeField] private SliderEvent m_onValueChanged = new SliderEvent();

    protected Slider()
    {
    }

    public float minValue { get { return m_minValue; } set { m_minValue = value; Set(m_value); } }
    public float maxValue { get { return m_maxValue; } set { m_maxValue = value; Set(m_value); } }
    public bool wholeNumbers { get { return m_wholeNumbers; } set { m_wholeNumbers = value; Set(m_value); } }
    public virtual float value { get { return m_wholeNumbers ? Mathf.Round(m_value) : m_value; } set { Set(value); } }

    public float normalizedValue
    {
        get { return Mathf.Approximately(m_minValue, m_maxValue) ? 0f : Mathf.InverseLerp(m_minValue, m_maxValue, value); }
        set { this.value = Mathf.Lerp(m_minValue, m_maxValue, value); }
    }

    public SliderEvent onValueChanged { get { return m_onValueChanged; } set { m_onValueChanged = value; } }

    protected virtual void Set(float input) => Set(input, true);

    /// <summary>
    /// Unlike Unity, no fill or handle visuals are updated here. Only the stored value changes and
    /// the callback is sent.
    /// </summary>
    protected virtual void Set(float input, bool sendCallback)
    {
        float clamped = Mathf.Clamp(input, m_minValue, m_maxValue);
        if (m_wholeNumbers)
        {
            clamped = Mathf.Round(clamped);
        }
        if (m_value == clamped)
        {
            return;
        }
        m_value = clamped;
        if (sendCallback)
        {
            m_onValueChanged.Invoke(clamped);
        }
    }
}
