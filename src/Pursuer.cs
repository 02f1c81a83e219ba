using UnityEngine;

/// <summary>
/// The chaser behind the ship: keeps its distance behind it and fires while the run goes on.
/// </summary>
public class Pursuer : MonoBehaviour
{
    [SerializeField] private float m_followDistance = 300f;

    private bool m_isFiring;

    void Update()
    {
        Ship ship = Game.Instance.Ship;
        if (Game.Instance.State == Game.GameState.Run)
        {
            m_isFiring = true;
            transform.position = ship.transform.position - new Vector3(0f, 0f, m_followDistance);
        }
    }

    public void Reset()
    {
        m_isFiring = false;
        transform.localPosition = new Vector3(0f, 0f, -m_followDistance);
    }

    public void ResetForRetry()
    {
        Reset();
    }

    public void StopFiring()
    {
        m_isFiring = false;
    }
}
