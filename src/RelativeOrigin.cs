using UnityEngine;

/// <summary>
/// The point the level is placed relative to; it follows the ship and returns to zero for each run.
/// </summary>
public class RelativeOrigin : MonoBehaviour
{
    [SerializeField] private FollowTarget m_followTarget = null;

    public FollowTarget FollowTarget { get { return m_followTarget; } }

    public void Reset()
    {
        transform.position = Vector3.zero;
        if (GameEventManager.Instance.LevelOriginMoved != null)
        {
            GameEventManager.Instance.LevelOriginMoved(transform.position);
        }
    }
}
