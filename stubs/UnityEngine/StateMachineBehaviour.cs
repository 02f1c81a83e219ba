// Stand-in for the Unity engine: StateMachineBehaviour (Animator.Play calls OnStateExit/OnStateEnter on those of its states).
namespace UnityEngine;

public abstract class StateMachineBehaviour : ScriptableObject
{
    protected StateMachineBehaviour()
    {
    }

    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
