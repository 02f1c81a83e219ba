using UnityEngine;

/// <summary>
/// The run's camera: follows the ship, and plays the death camera on a crash.
/// </summary>
public class RunCamera : MonoBehaviour
{
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private Vector3 m_offset = new Vector3(0f, 40f, -120f);

    private bool m_followShip;

    public void Reset()
    {
        m_followShip = true;
        m_animator.Play("RunCamera");
        LateUpdate();
    }

    public void PlayDeathCamera()
    {
        m_followShip = false;
        m_animator.Play("DeathCamera");
    }

    void LateUpdate()
    {
        if (m_followShip)
        {
            transform.position = Game.Instance.Ship.transform.position + m_offset;
        }
    }
}
