// Stand-in for the Unity engine: Animator; parameters are kept and readable, Play sets the current state of a layer and
// calls the StateMachineBehaviours of the states left and entered (added with EngineHost.AddStateMachineBehaviour).
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Behaviour
{
    [System.NonSerialized] private Dictionary<string, object> m_parameters = new Dictionary<string, object>();
    [System.NonSerialized] private Dictionary<int, string> m_states = new Dictionary<int, string>();
    [System.NonSerialized] private List<KeyValuePair<string, StateMachineBehaviour>> m_behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();

    public float speed { get; set; } = 1f;

    /// <summary>
    /// A trigger stays true until ResetTrigger here, as no state machine consumes it, unlike Unity,
    /// which clears it when a transition uses it.
    /// </summary>
    public void SetTrigger(string name) => m_parameters[name] = true;
    public void ResetTrigger(string name) => m_parameters[name] = false;
    public void SetBool(string name, bool value) => m_parameters[name] = value;
    public void SetInteger(string name, int value) => m_parameters[name] = value;
    public void SetFloat(string name, float value) => m_parameters[name] = value;
    public bool GetBool(string name) => Get<bool>(name);
    public int GetInteger(string name) => Get<int>(name);
    public float GetFloat(string name) => Get<float>(name);

    private T Get<T>(string name)
    {
        object value;
        return m_parameters.TryGetValue(name, out value) && value is T typed ? typed : default(T);
    }

    /// <summary>
    /// State callbacks run at once inside this call, while Unity runs them in its next update;
    /// layer -1 just means layer 0 here.
    /// </summary>
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        int index = layer < 0 ? 0 : layer;
        string previous;
        m_states.TryGetValue(index, out previous);
        AnimatorStateInfo info = GetCurrentAnimatorStateInfo(index);
        if (previous != null)
        {
            foreach (StateMachineBehaviour behaviour in Behaviours(previous))
            {
                behaviour.OnStateExit(this, info, index);
            }
        }
        m_states[index] = stateName;
        info = new AnimatorStateInfo(stateName, "Base Layer", float.IsInfinity(normalizedTime) ? 0f : normalizedTime, speed);
        foreach (StateMachineBehaviour behaviour in Behaviours(stateName))
        {
            behaviour.OnStateEnter(this, info, index);
        }
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        string state;
        m_states.TryGetValue(layerIndex, out state);
        // normalizedTime is always 0 here, whatever the layer.
        return new AnimatorStateInfo(state, "Base Layer", 0f, speed);
    }

    public T[] GetBehaviours<T>() where T : StateMachineBehaviour
    {
        List<T> found = new List<T>();
        foreach (KeyValuePair<string, StateMachineBehaviour> entry in m_behaviours)
        {
            if (entry.Value is T typed && !found.Contains(typed))
            {
                found.Add(typed);
            }
        }
        return found.ToArray();
    }

    internal void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
    {
        m_behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
    }

    private List<StateMachineBehaviour> Behaviours(string stateName)
    {
        List<StateMachineBehaviour> found = new List<StateMachineBehaviour>();
        foreach (KeyValuePair<string, StateMachineBehaviour> entry in m_behaviours)
        {
            if (entry.Key == stateName && entry.Value)
            {
                found.Add(entry.Value);
            }
        }
        return found;
    }
}
