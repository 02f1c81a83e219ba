/*
 * Wraps the ship's coin particle system and emits a fixed burst on request, doing nothing when
 * none is assigned.
 */
using UnityEngine;

/// <summary>
/// The ship's particle effects.
/// </summary>
public class ShipEffects
{
    private const int CoinParticles = 10;

    private readonly ParticleSystem m_coinEffect;

    public ShipEffects(ParticleSystem coinEffect)
    {
        m_coinEffect = coinEffect;
    }

    public void PlayCoinEffect()
    {
        if (m_coinEffect != null)
        {
            m_coinEffect.Emit(CoinParticles);
        }
    }
}
