/*
 * Animates an experience slider and a trailing white slider through one or more levels of earned
 * experience, and otherwise shows the profile's current level and progress. InitialiseAnimation
 * cuts the earned amount into per-level segments holding start and end fractions of the bar, then
 * shares the given duration among them. Play raises the update flag and starts a looping counting
 * sound. Update consumes segments from the front of the list: the white bar moves at once at 1.1
 * times speed, the main bar after a 0.5 s pause per segment. When the list is empty the level is
 * taken from the profile and the sound stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MelriLor.Core;

public class ExperienceBar : MonoBehaviour
{
    [SerializeField]
    Slider m_slider;

    [SerializeField]
    Slider m_whiteSlider;

    [SerializeField]
    Text m_levelLabel;

    /// <summary>
    /// Pause, in seconds, before the main bar starts each segment; the white bar is not delayed.
    /// </summary>
    float m_barDelay                            = 0.5f;

    /// <summary>
    /// Set by InitialiseAnimation and cleared only by OnBarIncrementingComplete.
    /// </summary>
    bool m_waitingForAnim;
    /// <summary>
    /// True between Play and completion; Update does nothing while false.
    /// </summary>
    bool m_update;
    /// <summary>
    /// Elapsed time on the current segment for the main bar, the white bar and the pre-segment
    /// pause; IncrementToNextBar sets all three back to 0.
    /// </summary>
    float m_barTimeAccum;
    float m_whiteBarTimeAccum;
    float m_barDelayTimeAccum;
    bool m_playAudio;

    /// <summary>
    /// Pending segments in play order; element 0 is the one being animated and is removed when the
    /// main bar's time reaches its Duration.
    /// </summary>
    List<ExperienceEarnedSegment> m_experienceEarned = new List<ExperienceEarnedSegment>();

    public float SliderValue
    {
        get
        {
            return m_slider.value;
        }
        set
        {
            m_slider.value = value;
        }
    }

    /// <summary>
    /// The white slider is optional: without it, writes are dropped and reads return 0.
    /// </summary>
    public float WhiteValue
    {
        get
        {
            return m_whiteSlider != null ? m_whiteSlider.value : 0;
        }
        set
        {
            if (m_whiteSlider != null)
            {
                m_whiteSlider.value = value;
            }
        }
    }

    public int LevelValue
    {
        get
        {
            // The level is read back from the label text; TryParse leaves 0 when the text is not
            // an integer.
            int level = 0;
            int.TryParse(m_levelLabel.text, out level);
            return level;
        }
        set
        {
            m_levelLabel.text = value.ToString();
        }
    }

    public void OnEnable()
    {
        // Keeps the bar in step with the profile after a cloud save or a resolved conflict;
        // OnDisable removes both handlers so the static events stop calling into this bar.
        CloudSaveManager.FinishedSaveRequestEvent   += Reset;
        CloudSaveManager.FinishedResolvingConflictEvent += Reset;
    }

    public void OnDisable()
    {
        CloudSaveManager.FinishedSaveRequestEvent   -= Reset;
        CloudSaveManager.FinishedResolvingConflictEvent -= Reset;
    }

    public void Reset()
    {
        // Ignored while an animation is pending, so a save event cannot overwrite the animated
        // values.
        if (m_waitingForAnim)
        {
            return;
        }

        // At max level only the main bar is set full; the white bar keeps its value.
        if (Singleton<LevelUpManager>.Instance.PlayerAtMaxLevel)
        {
            SliderValue = 1;
        }
        else
        {
            // Progress is current experience over the amount needed for the next level, e.g. 50 of
            // 200 gives 0.25.
            float maxLevelExperience = Singleton<LevelUpManager>.Instance.GetExperienceRequiredForLevel(Profile.PlayerProfile.Experience.CurrentLevel + 1);
            SliderValue = Profile.PlayerProfile.Experience.Experience / maxLevelExperience;
            WhiteValue = SliderValue;
        }

        LevelValue = Profile.PlayerProfile.Experience.CurrentLevel;
    }

    // Initialises the animation to increase the level of this profile's player.
    public void InitialiseAnimation(int startLevel, int startExperience, int totalExperienceEarned, int totalLevelEarned, float duration)
    {
        // Blocks Reset until completion and discards any segments left from an earlier run.
        m_waitingForAnim             = true;

        m_experienceEarned           = new List<ExperienceEarnedSegment>();

        float remainingExperience = totalExperienceEarned;

        int curLevel = startLevel;

        SliderValue = startExperience / GetExperienceRequiredForLevel(startLevel);
        WhiteValue  = SliderValue;

        LevelValue = startLevel;

        // With no level earned, a single segment inside the start level is built below. The loop
        // stops without a partial segment if it reaches MaxPossibleLevel. If it starts there, no
        // segment is added and Update completes at once.
        if (totalLevelEarned > 0)
        {
            // Builds one segment per level. Full levels run from the start fraction to 1, and the
            // last level runs from its start (0 after a level-up) to its leftover fraction.
            while (!IsMaxLevel(curLevel))
            {
                // The floor of 1 keeps the fractions finite when a level needs no experience.
                var maxLevelExperience = Mathf.Max(GetExperienceRequiredForLevel(curLevel), 1);

                // Worked case: level 3 at 50 of 100, earning 80, with level 4 needing 200. The
                // first pass adds {0.5 to 1, level 3}, leaves 30 and moves to level 4. The second
                // pass adds {0 to 0.15, level 4} and stops.
                if (startExperience + remainingExperience > GetExperienceRequiredForLevel(curLevel))
                {
                    m_experienceEarned.Add(new ExperienceEarnedSegment
                    {
                        Start = startExperience / maxLevelExperience,
                        End = 1,
                        Level = curLevel
                    });

                    // Only what was needed to finish this level is subtracted; the rest carries
                    // into the next level, which starts from 0.
                    remainingExperience -= GetExperienceRequiredForLevel(curLevel) - startExperience;
                    startExperience = 0;
                    // Duration holds bar distance for now; the loop below turns it into seconds.
                    SetDurationBasedOnLength(m_experienceEarned[m_experienceEarned.Count - 1]);
                    ++curLevel;
                }
                else
                {
                    m_experienceEarned.Add(new ExperienceEarnedSegment
                    {
                        Start = startExperience / maxLevelExperience,
                        End = (startExperience + remainingExperience) / maxLevelExperience,
                        Level = curLevel
                    });
                    SetDurationBasedOnLength(m_experienceEarned[m_experienceEarned.Count - 1]);

                    break;
                }
            }
        }
        else
        {
            var maxLevelExperience = Mathf.Max(GetExperienceRequiredForLevel(curLevel), 1);

            m_experienceEarned.Add(new ExperienceEarnedSegment
            {
                Start = startExperience / maxLevelExperience,
                End = (startExperience + remainingExperience) / maxLevelExperience,
                Level = curLevel
            });
            SetDurationBasedOnLength(m_experienceEarned[m_experienceEarned.Count - 1]);
        }


        // Each segment's share of duration matches its share of total bar distance: lengths 0.5
        // and 0.15 with duration 2 give about 1.54 s and 0.46 s.
        float totalLength = 0;
        for (int i = 0; i < m_experienceEarned.Count; ++i)
        {
            totalLength += m_experienceEarned[i].Duration;
        }

        // A single segment of zero length (nothing earned) keeps the whole duration, so it still ends.
        if (m_experienceEarned.Count > 0f)
        {
            for (int i = 0; i < m_experienceEarned.Count; ++i)
            {
                float percentageToFill = totalLength > 0 ? m_experienceEarned[i].Duration / totalLength : 1;
                m_experienceEarned[i].Duration = duration * percentageToFill;
            }
        }
    }

    public void Play(bool playAudio = true)
    {
        m_playAudio = playAudio;

        // Play an audio representation of experience filling
        if (!m_update && m_playAudio)
        {
            Singleton<AudioManager>.Instance.PlayManagedSFX(Singleton<FRAudioLibrary>.Instance.ExperienceCounting, true);
        }
        

        m_update = true;
    }

    void Update()
    {
        if (!m_update || m_experienceEarned == null)
        {
            return;
        }

        if (m_experienceEarned.Count > 0)
        {
            IncrementExperienceBars();
        }
        else
        {
            OnBarIncrementingComplete();
        }
    }

    void OnBarIncrementingComplete()
    {
        // Runs once, since it clears m_update. The final level comes from the profile rather than
        // the last segment, and the sound is stopped whether or not Play started it.
        if (Singleton<LevelUpManager>.Instance.PlayerAtMaxLevel)
        {
            SliderValue = 1;
        }

        LevelValue = Profile.PlayerProfile.Experience.CurrentLevel;
        
        m_waitingForAnim            = false;
        m_update                    = false;
        Singleton<AudioManager>.Instance.StopManagedSFX(Singleton<FRAudioLibrary>.Instance.ExperienceCounting, false);
    }

    void IncrementExperienceBars()
    {
        // The white bar and level label advance every frame, even during the pause, so the white
        // bar leads the main bar.
        IncrementWhiteBar();
        
        SetLevel();

        if (m_barDelayTimeAccum < m_barDelay)
        {
            m_barDelayTimeAccum += Time.deltaTime;
        }
        else
        {
            // A segment ending at exactly 1 is a finished level: once played, both bars drop to 0
            // so the next level starts empty.
            bool isFullBarFull = m_experienceEarned[0].End == 1;
            if (isFullBarFull)
            {
                IncrementBar();
                // IncrementBar clamps the time to Duration, so this exact comparison becomes true
                // on the frame that reaches the end.
                if (m_barTimeAccum == m_experienceEarned[0].Duration)
                {
                    ResetFullBar();
                    IncrementToNextBar();
                }       
            }
            else
            {
                IncrementBar();
                if (m_barTimeAccum == m_experienceEarned[0].Duration)
                {
                    IncrementToNextBar();
                }
            }
        }
    }

    void IncrementToNextBar()
    {
        m_experienceEarned.RemoveAt(0);
        m_barTimeAccum = 0;
        m_whiteBarTimeAccum = 0;
        m_barDelayTimeAccum = 0;
    }

    void ResetFullBar()
    {
        SliderValue = 0;
        WhiteValue = 0;
    }

    void IncrementBar()
    {
        m_barTimeAccum += Time.deltaTime;

        if (m_barTimeAccum > m_experienceEarned[0].Duration)
        {
            m_barTimeAccum = m_experienceEarned[0].Duration;
        }

        float amountFilled  = m_barTimeAccum / m_experienceEarned[0].Duration;
        SliderValue         = Mathf.Lerp(m_experienceEarned[0].Start, m_experienceEarned[0].End, amountFilled);
    }

    void SetLevel()
    {
        LevelValue = m_experienceEarned[0].Level;
    }

    void IncrementWhiteBar()
    {
        // The fraction uses the time from before this frame's step. The 1.1 factor makes the white
        // bar arrive at End after Duration / 1.1 seconds, and Min holds it there.
        float amountFilled              = m_whiteBarTimeAccum / m_experienceEarned[0].Duration;
        m_whiteBarTimeAccum             += Time.deltaTime * 1.1f;
        WhiteValue                      = Mathf.Lerp(m_experienceEarned[0].Start, m_experienceEarned[0].End, Mathf.Min(amountFilled, 1));
    }

    void SetDurationBasedOnLength(ExperienceEarnedSegment segment)
    {
        segment.Duration = segment.End - segment.Start;
    }

    float GetExperienceRequiredForLevel(int curLevel)
    {
        // Experience needed to leave curLevel, i.e. the manager's value for curLevel + 1, the same
        // lookup Reset makes.
        return Singleton<LevelUpManager>.Instance.GetExperienceRequiredForLevel(curLevel + 1);
    }

    bool IsMaxLevel(int curLevel)
    {
        return Singleton<LevelUpManager>.Instance.MaxPossibleLevel == curLevel;
    }

    public class ExperienceEarnedSegment
    {
        /// <summary>
        /// Start and End are fractions of the bar for Level. Duration first holds End - Start and
        /// is then rescaled to seconds.
        /// </summary>
        public float Start;
        public float End;
        public float Duration;
        public int Level;
    }
}
