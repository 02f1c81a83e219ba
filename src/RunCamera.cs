/*
 * Places the run camera each frame after other updates. While following, it sits at a fixed offset
 * from the ship, and random jitter is added while a shake timer runs. Shake requests arrive
 * through the game's event manager, and Reset and PlayDeathCamera switch following on or off
 * together with the animator state.
 */
using UnityEngine;

/// <summary>
/// The run's camera: follows the ship, shakes when asked, and plays the death camera on a crash.
/// </summary>
public class RunCamera : MonoBehaviour
{
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private Vector3 m_offset = new Vector3(0f, 40f, -120f);

    private bool m_followShip;
    private float m_shakeTime;
    private float m_shakeIntensity;

    void Awake()
    {
        GameEventManager.Instance.CameraShakeNoisy += OnCameraShakeNoisy;
    }

    void OnDestroy()
    {
        GameEventManager.Instance.CameraShakeNoisy -= OnCameraShakeNoisy;
    }

    private void OnCameraShakeNoisy(float duration, float intensity)
    {
        m_shakeTime = duration;
        m_shakeIntensity = intensity;
    }

    public void Reset()
    {
        m_followShip = true;
        m_animator.Play("RunCamera");
        // Runs LateUpdate now so the camera jumps to the ship at once rather than on the next
        // frame.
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
        if (m_shakeTime > 0f)
        {
            m_shakeTime -= Time.deltaTime;
            // Jitter is added after the follow position is set, so while following it does not
            // build up from frame to frame.
            transform.position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * m_shakeIntensity;
        }
    }
}
