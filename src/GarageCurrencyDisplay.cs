/*
 * Displays coin, gem and token balances from the player profile and animates count-ups when
 * rewards arrive. When idle, Update polls the profile each frame and rewrites a label only when
 * its cached value differs. While a count runs, or DelayUpdateUntilAnimationStarts is set, polling
 * is suspended so the animated number is not overwritten. ActivateRewards totals rewards per
 * currency. For each nonzero total, a NumberSmoother is set from the pre-reward amount to the
 * current one, started with a counting sound, and flashed if positive. The smoother callbacks
 * write the labels, and the last one to finish clears m_isAnimating and stops the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MelriLor.Core;

public class GarageCurrencyDisplay : MonoBehaviour
{
    [Header("Labels")]
    [SerializeField]
    Text m_coinAmountLabel;

    [SerializeField]
    Text m_gemAmountLabel;

    [SerializeField]
    Text m_artifactAmountLabel;

    [Header("Animators")]
    [SerializeField]
    Animator m_coinAnimator;

    [SerializeField]
    Animator m_shardAnimator;

    [SerializeField]
    Animator m_artifactAnimator;

    [Header("Animators")]
    [SerializeField]
    NumberSmoother m_coinSmoother;

    [SerializeField]
    NumberSmoother m_shardSmoother;

    [SerializeField]
    NumberSmoother m_artifactSmoother;

    [Header("Animators")]
    [SerializeField]
    ParticleSystem m_coinParticles;

    [SerializeField]
    ParticleSystem m_shardParticles;

    [SerializeField]
    ParticleSystem m_artifactParticles;

    /// <summary>
    /// Last values written to the labels, so Update touches a label only on change; m_gems holds
    /// hard currency minus DuplicateSkinValue when DeductDuplicateSkinValue is set.
    /// </summary>
    int m_coins;
    int m_gems;
    int m_tokens;

    /// <summary>
    /// True from a fresh count-up start until StopAnimating finds all three smoothers idle.
    /// </summary>
    bool m_isAnimating;

    /// <summary>
    /// Freezes the labels until a count-up begins; InitialiseCountUp clears it when it starts a
    /// fresh count.
    /// </summary>
    public bool DelayUpdateUntilAnimationStarts { get; set; }
    /// <summary>
    /// When set, the gem label shows hard currency minus ShipManager's DuplicateSkinValue, both
    /// when polling and when counting up.
    /// </summary>
    public bool DeductDuplicateSkinValue        { get; set; }

    void OnEnable()
    {
        // Refreshing on enable is skipped during a count so the in-progress number is kept.
        if (m_isAnimating || DelayUpdateUntilAnimationStarts)
        {
            return;
        }

        m_coins = Profile.PlayerProfile.SoftCurrency.Current;
        m_coinAmountLabel.text = Utilities.FormatCurrency(m_coins);

        m_gems = Profile.PlayerProfile.HardCurrency.Current;
        m_gemAmountLabel.text = Utilities.FormatCurrency(m_gems);

        m_tokens = Profile.PlayerProfile.Tokens.Current;
        m_artifactAmountLabel.text = Utilities.FormatCurrency(m_tokens);
    }


    void Update()
    {
        if (m_isAnimating || DelayUpdateUntilAnimationStarts)
        {
            return;
        }

        if (m_coins != Profile.PlayerProfile.SoftCurrency.Current)
        {
            m_coins                 = Profile.PlayerProfile.SoftCurrency.Current;
            m_coinAmountLabel.text  = m_coins.ToString("N0");
        }

        if (DeductDuplicateSkinValue)
        {
            // The cache is compared with the adjusted amount, so a change in either hard currency
            // or DuplicateSkinValue refreshes the label.
            if (m_gems  != Profile.PlayerProfile.HardCurrency.Current - Singleton<ShipManager>.Instance.DuplicateSkinValue)
            {
                m_gems = Profile.PlayerProfile.HardCurrency.Current - Singleton<ShipManager>.Instance.DuplicateSkinValue;
                m_gemAmountLabel.text = m_gems.ToString("N0");
            }
        }
        else if (m_gems != Profile.PlayerProfile.HardCurrency.Current)
        {
            m_gems                  = Profile.PlayerProfile.HardCurrency.Current;
            m_gemAmountLabel.text   = m_gems.ToString("N0");
        }

        if (m_tokens     != Profile.PlayerProfile.Tokens.Current)
        {
            m_tokens                = Profile.PlayerProfile.Tokens.Current;
            m_artifactAmountLabel.text    = m_tokens.ToString("N0");
        }
    }

    // Initialises counting behavior on the currency display if a reward has been earned.
    public void ActivateRewards(List<GameReward> rewards)
    {
        // Totals per currency; null entries and other reward types are skipped. A negative DataInt
        // makes a total negative, which counts down.
        int coinRewards     = 0;
        int shardRewards    = 0;
        int artifactRewards = 0;

        for (int i = 0; i < rewards.Count; ++i)
        {
            if (rewards[i] == null)
            {
                continue;
            }

            GameReward reward = rewards[i];
            switch (reward.Type)
            {
                case RewardType.SoftCurrency:
                    coinRewards += reward.DataInt;
                    break;

                case RewardType.HardCurrency:
                    shardRewards += reward.DataInt;
                    break;

                case RewardType.Tokens:
                    artifactRewards += reward.DataInt;
                    break;
                default:
                    break;
            }
        }

        if (coinRewards != 0)
        {
            // Duration grows with the amount, clamped to 0.1–0.5 s. For 40 coins, Min(1, 0.4)
            // gives t = 0.4 and Lerp gives 0.26 s; 100 or more gives 0.5 s. Negative totals give t
            // below 0, which Lerp clamps, so they take 0.1 s.
            InitialiseCurrencyCountUp(RewardType.SoftCurrency, coinRewards, Mathf.Lerp(0.1f, 0.5f, Mathf.Min(1f, coinRewards / 100f)));
            PlayCountUp(RewardType.SoftCurrency);

            // Only gains flash; a loss counts down without the effect.
            if (coinRewards > 0)
            {
                PlayCoinFlash();
            }
        }

        if (shardRewards != 0)
        {
            InitialiseCurrencyCountUp(RewardType.HardCurrency, shardRewards, Mathf.Lerp(0.1f, 0.5f, Mathf.Min(1f, shardRewards / 100f)));
            PlayCountUp(RewardType.HardCurrency);

            if (shardRewards > 0)
            {
                PlayShardFlash();
            }
        }

        if (artifactRewards != 0)
        {
            InitialiseCurrencyCountUp(RewardType.Tokens, artifactRewards, Mathf.Lerp(0.1f, 0.5f, Mathf.Min(1f, artifactRewards / 100f)));
            PlayCountUp(RewardType.Tokens);

            if (artifactRewards > 0)
            {
                PlayArtifactFlash();
            }
        }
    }

    // Initialises a currency counting up or down with the first reward.
    public void InitialiseCurrencyCountUp(RewardType type, int currencyEarned, float duration)
    {
        if (currencyEarned == 0)
        {
            return;
        }

        // The profile is read as already holding the reward, so the count runs from current minus
        // earned up to current, e.g. 460 to 500 for 40 coins on a balance of 500.
        int startAmount     = 0;
        int targetAmount    = 0;

        switch (type)
        {
            case RewardType.SoftCurrency:
                startAmount     = Profile.PlayerProfile.SoftCurrency.Current - currencyEarned;
                targetAmount    = Profile.PlayerProfile.SoftCurrency.Current;

                InitialiseCountUp(m_coinSmoother, startAmount, targetAmount, duration, OnCoinCountUp, OnCoinCountUpFinished);
                // The label jumps straight to the start amount so the count begins from the
                // pre-reward value.
                m_coinAmountLabel.text = Utilities.FormatCurrency(startAmount);
                break;

            case RewardType.HardCurrency:
                startAmount = Profile.PlayerProfile.HardCurrency.Current - currencyEarned;
                targetAmount = Profile.PlayerProfile.HardCurrency.Current;

                if (DeductDuplicateSkinValue)
                {
                    // Both ends are floored at 0. With hard currency 30, earned 10 and a duplicate
                    // value of 25, the target is 5 and the start is Max(-5, 0) = 0.
                    targetAmount    = Mathf.Max(targetAmount - Singleton<ShipManager>.Instance.DuplicateSkinValue, 0);
                    startAmount     = Mathf.Max(startAmount - Singleton<ShipManager>.Instance.DuplicateSkinValue, 0);
                }

                InitialiseCountUp(m_shardSmoother, startAmount, targetAmount, duration, OnShardCountUp, OnShardCountUpFinished);
                m_gemAmountLabel.text = Utilities.FormatCurrency(startAmount);
                break;

            case RewardType.Tokens:
                startAmount = Profile.PlayerProfile.Tokens.Current - currencyEarned;
                targetAmount = Profile.PlayerProfile.Tokens.Current;

                InitialiseCountUp(m_artifactSmoother, startAmount, targetAmount, duration, OnArtifactCountUp, OnArtifactCountUpFinished);
                m_artifactAmountLabel.text = Utilities.FormatCurrency(startAmount);
                break;

            default:
                break;
        }
    }

    public void PlayCountUp(RewardType type)
    {
        switch (type)
        {
            case RewardType.SoftCurrency:
                // Nothing plays unless the smoother was initialised, e.g. after
                // InitialiseCurrencyCountUp returned on a zero amount; all three currencies share
                // the same counting sound.
                if (m_coinSmoother.IsInitialised)
                {
                    m_coinSmoother.Play();
                    Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.CoinCounting, false);
                }
                break;

            case RewardType.HardCurrency:
                if (m_shardSmoother.IsInitialised)
                {
                    m_shardSmoother.Play();
                    Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.CoinCounting, false);
                }
                break;

            case RewardType.Tokens:
                if (m_artifactSmoother.IsInitialised)
                {
                    m_artifactSmoother.Play();
                    Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.CoinCounting, false);
                }
                break;

            default:
                break;
        }
    }

    void InitialiseCountUp(NumberSmoother smoother, int startValue, int targetValue, float duration, System.Action<float> onValueChanged,
                            System.Action<NumberSmoother> onFinished)
    {
        // If we're already counting, add our duration onto the time it takes to fill
        if (smoother.IsInitialised)
        {
            // Example: a 0.5 s count is 0.2 s in when 0.3 s more arrives, so it restarts from the
            // shown value toward the new target over 0.6 s; startValue is ignored on this path.
            duration += smoother.Duration - smoother.ElapsedTime;
            smoother.Initialise(smoother.Current, targetValue, duration, onValueChanged, onFinished);
        }
        // Otherwise, set up as you normally would
        else
        {
            // Only a fresh start raises m_isAnimating and lifts the update delay.
            m_isAnimating = true;
            DelayUpdateUntilAnimationStarts = false;
            smoother.Initialise(startValue, targetValue, duration, onValueChanged, onFinished);
        }
    }

    public void OnCoinCountUp(float value)
    {
        // The float is truncated for display, so 499.9 shows as 499.
        m_coinAmountLabel.text = ((int)value).ToString("N0");
    }

    void OnCoinCountUpFinished(NumberSmoother smoother)
    {
        // The finish callback writes the exact target so truncation cannot leave the label one
        // short.
        m_coinAmountLabel.text = ((int)smoother.Target).ToString("N0");
        StopAnimating();
    }

    void OnShardCountUp(float value)
    {
        m_gemAmountLabel.text = ((int)value).ToString("N0");
    }

    void OnShardCountUpFinished(NumberSmoother smoother)
    {
        m_gemAmountLabel.text = ((int)smoother.Target).ToString("N0");
        StopAnimating();
    }

    public void OnArtifactCountUp(float value)
    {
        m_artifactAmountLabel.text = ((int)value).ToString("N0");
    }

    void OnArtifactCountUpFinished(NumberSmoother smoother)
    {
        m_artifactAmountLabel.text = ((int)smoother.Target).ToString("N0");
        StopAnimating();
    }

    void StopAnimating()
    {
        // Stop counting if everything is finished
        if (!m_coinSmoother.IsInitialised && !m_coinSmoother.IsSmoothing &&
            !m_shardSmoother.IsInitialised && !m_shardSmoother.IsSmoothing &&
            !m_artifactSmoother.IsInitialised && !m_artifactSmoother.IsSmoothing)
        {
            // Reached only from the finish callbacks; if another currency is still counting,
            // polling stays off and the sound keeps playing.
            m_isAnimating = false;
            Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.CoinCounting, false);
        }
    }

    // FX
    public void PlayCoinFlash()
    {
        // Each flash fires the animator's "Play" trigger and emits a single particle.
        m_coinAnimator.SetTrigger("Play");
        m_coinParticles.Emit(1);
    }

    public void PlayShardFlash()
    {
        m_shardAnimator.SetTrigger("Play");
        m_shardParticles.Emit(1);
    }

    public void PlayArtifactFlash()
    {
        m_artifactAnimator.SetTrigger("Play");
        m_artifactParticles.Emit(1);
    }
}
