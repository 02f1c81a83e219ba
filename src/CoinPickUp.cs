/*
 * While enabled, the coin's transform is listed with the CoinManager. The two pull effects are
 * flags that other code acts on by calling the matching Update method each frame. Every way of
 * collecting ends in Collect. Collect clears both flags and the cache timer, deactivates the
 * object (which deregisters it through OnDisable), and reports the coin's value through the
 * CoinPickedUp event.
 */
using UnityEngine;

/// <summary>
/// A coin on a tile. It is registered with the CoinManager while enabled and collected when the ship
/// touches it; a magnet pulls it towards the ship, a coin cache flies it to the ship in a set time.
/// </summary>
public class CoinPickUp : MonoBehaviour
{
    [SerializeField] private int m_value = 1;
    [SerializeField] private float m_magnetSpeed = 4000f;
    [SerializeField] private float m_cacheDuration = 0.5f;
    [SerializeField] private float m_collectDistance = 50f;

    private float m_cacheTime;
    private CoinManager m_manager;

    public bool CoinCacheEffectActive { get; set; }
    public bool MagnetEffectActive { get; set; }

    private void OnEnable()
    {
        m_manager = CoinManager.Instance;
        if (m_manager)
        {
            m_manager.RegisterCoin(transform);
        }
    }

    private void OnDisable()
    {
        if (m_manager)
        {
            m_manager.DeregisterCoin(transform);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            Collect();
        }
    }

    public void UpdateCoinCacheEffect()
    {
        // Remaining time is read before the timer advances, so each frame closes
        // deltaTime/remaining of the gap. For example, with 0.5 s left and a 0.1 s frame the coin
        // moves a fifth of the way, so it reaches the ship as the time runs out.
        float remaining = m_cacheDuration - m_cacheTime;
        m_cacheTime += Time.deltaTime;
        if (m_cacheTime >= m_cacheDuration)
        {
            Collect();
            return;
        }
        MoveTowardsShip(Time.deltaTime / remaining);
    }

    public void UpdateMagnetEffect()
    {
        float distance = Vector3.Distance(transform.position, Game.Instance.Ship.transform.position);
        float step = m_magnetSpeed * Time.deltaTime;
        // The coin is collected once this frame's step would bring it within m_collectDistance.
        // Otherwise step/distance moves it exactly m_magnetSpeed*deltaTime units closer.
        if (distance - step <= m_collectDistance)
        {
            Collect();
            return;
        }
        MoveTowardsShip(step / distance);
    }

    private void MoveTowardsShip(float fraction)
    {
        Vector3 toShip = Game.Instance.Ship.transform.position - transform.position;
        transform.position = transform.position + toShip * fraction;
    }

    private void Collect()
    {
        MagnetEffectActive = false;
        CoinCacheEffectActive = false;
        m_cacheTime = 0f;
        gameObject.SetActive(false);
        if (GameEventManager.Instance.CoinPickedUp != null)
        {
            GameEventManager.Instance.CoinPickedUp(m_value);
        }
    }
}
