/*
 * Picks one lighting preset per day and applies it to the scene. In play mode, Awake and
 * SetHangarLighting both go through CheckForNewLighting, which reads PlayerPrefs to either roll a
 * new daily preset or restore the stored index. In edit mode only the serialized default is used,
 * and only when that flag is on. The hangar and run setters push the chosen preset's scene and run
 * settings and then raise LightingChanged. IncrementLighting and DecrementLighting step through
 * the list for debugging without touching the stored daily choice.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using MelriLor.Core;
using Profile;

/// <summary>.
/// Lighting Selector lives on the Level Generator and has
/// responsibility for setting the Lighting in the scene. 
/// The intent is to eventually replace this system with an addressable
/// bundle of lighting, shaders, and coloring to better support DLC.
/// </summary>
[ExecuteInEditMode]
public class LightingSelector : MonoBehaviour
{
    [SerializeField]
    private bool m_useDefaultLighting;
    [SerializeField]
    private bool m_forceDifferentLighting;
    [SerializeField]
    private LightingPreset m_defaultLightingSet;
    private LightingPreset m_chosenLighting;
    private LightingPreset m_previousSet;
    private List<LightingPreset> m_lightingShuffleBag;

    //Slightly smelly expose lighting events
    public Action<LightingPreset> LightingChanged;

    [SerializeField]
    List<LightingPreset> m_lightingSets = new List<LightingPreset>();
    private int m_debugLightingIndex = -1;

    /// <summary>
    /// Runs in the editor too because of ExecuteInEditMode, which is why the lighting check
    /// branches on Application.isPlaying.
    /// </summary>
    void Awake()
    {
        CheckForNewLighting();
    }

    private void CheckForNewLighting()
    {
        if (Application.isPlaying)
        {
            if (IsNewDay())
            {
                SetCurrentLighting(SelectNewDailyLighting());
            }
            else
            {
                SetCurrentLighting(SelectDailyLighting());
            }
        }
        else
        {
            if (m_useDefaultLighting)
            {
                SetCurrentLighting(m_defaultLightingSet);
            }
        }
    }

    /// <summary>
    /// Every switch goes through here, so the outgoing preset releases its resources before it is
    /// replaced, and the outgoing one is kept as m_previousSet.
    /// </summary>
    private void SetCurrentLighting(LightingPreset newLighting)
    {
        m_previousSet = m_chosenLighting;
        //Unload old skybox resource
        if(m_chosenLighting)
        {
            m_chosenLighting.UnloadResources();
        }
        m_chosenLighting = newLighting;
    }

    //resets the days record so the next day is a new one, for debugging
    [ContextMenu("Reset Dailies")]
    public void Reset()
    {
        // Clearing Date makes the next IsNewDay call return true, and clearing each preset's name
        // key marks every preset unseen again. Unity also calls a method named Reset when the
        // component is reset in the editor.
        PlayerPrefs.DeleteKey("Date");
        PlayerPrefs.DeleteKey("DailyLighting");

        for (int i = 0; i < m_lightingSets.Count; i++)
        {
            if (PlayerPrefs.HasKey(m_lightingSets[i].name))
            {
                PlayerPrefs.DeleteKey(m_lightingSets[i].name);
            }
        }
    }

    /// <summary>
    /// Re-runs the daily check first, so a hangar visit on a new day picks a new preset. With no
    /// preset chosen, nothing is applied or announced.
    /// </summary>
    public void SetHangarLighting()
    {
        CheckForNewLighting();

        if(m_chosenLighting == null)
        {
            return;
        }

        m_chosenLighting.ApplySceneSettings();
        m_chosenLighting.ApplyRunSettings(true);
        m_isInHangar = true;

        if(LightingChanged != null)
        {
            LightingChanged(m_chosenLighting);
        }
    }

    /// <summary>
    /// Unlike the hangar path, no daily check happens here; it reuses whichever preset is already
    /// chosen.
    /// </summary>
    public void SetRunLighting()
    {
        if (m_chosenLighting == null)
        {
            return;
        }

        m_chosenLighting.ApplySceneSettings();
        m_chosenLighting.ApplyRunSettings(false);
        m_isInHangar = false;

        if (LightingChanged != null)
        {
            LightingChanged(m_chosenLighting);
        }
    }

    public void ApplyLUTSettingsOnCamera(Camera cam)
    {
        m_chosenLighting.ApplyLUTSettingsOnCamera(cam);
    }

    public void MoveSceneObjectToDeathCamera(Camera cam)
    {
        m_chosenLighting.MoveSceneObjectToDeathCamera(cam);
    }

    /// <summary>
    /// Only the day of the month is stored and compared. With 5 saved and today being the 5th, the
    /// result is false; any other day overwrites the key and returns true. A missing key is written
    /// and counts as a new day.
    /// </summary>
    private bool IsNewDay()
    {
        if(!PlayerPrefs.HasKey("Date"))
        {
            PlayerPrefs.SetInt("Date", DateTime.Now.Day);
            return true;
        }
        else
        {
            if(PlayerPrefs.GetInt("Date") == DateTime.Now.Day)
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetInt("Date", DateTime.Now.Day);
                return true;
            }
        }
    }

    /// <summary>
    /// Each preset has a seen flag in PlayerPrefs keyed by its name. A player who has seen none gets
    /// the first preset. When all are seen, the flags are cleared and any is picked at random;
    /// otherwise an unseen one is.
    /// </summary>
    private LightingPreset SelectNewDailyLighting()
    {
        m_lightingShuffleBag = new List<LightingPreset>();
        int numUnseen = 0;

        foreach (LightingPreset lighting in m_lightingSets)
        {
            if (PlayerPrefs.GetInt(lighting.name, 0) == 0)
                ++numUnseen;
        }

        // Reports how many presets had been seen before this pick.
        PlayerProfile.GameStatistics.SetWeatherConditionsSeen(m_lightingSets.Count - numUnseen);

        if (numUnseen == 0)
        {
            ResetSeenLightings();
        }

        LightingPreset newLighting = null;
        // numUnseen was counted before any reset, so after a reset it is still 0 and the random
        // branch runs over the freshly cleared presets. This branch runs only when nothing was
        // flagged beforehand.
        if(numUnseen == m_lightingSets.Count)
        {
            newLighting = m_lightingSets[0];
        }
        else
        {
            foreach (LightingPreset lighting in m_lightingSets)
            {
                if (PlayerPrefs.GetInt(lighting.name, 0) == 0)
                {
                    m_lightingShuffleBag.Add(lighting);
                }
            }
            int randomIndex = UnityEngine.Random.Range(0, m_lightingShuffleBag.Count);
            newLighting = m_lightingShuffleBag[randomIndex];
        }

        // The pick is flagged seen and its list position is stored under DailyLighting, so
        // SelectDailyLighting can restore it later the same day.
        PlayerPrefs.SetInt(newLighting.name, 1);
        
        int index = -1;
        for(int i = 0; i < m_lightingSets.Count; i++)
        {
            if (m_lightingSets[i] == newLighting)
            {
                index = i;
                break;
            }
        }
        PlayerPrefs.SetInt("DailyLighting", index);

        return newLighting;
    }

    private LightingPreset SelectDailyLighting()
    {
        // Defaults to index 0 when no daily pick has been saved.
        int index = PlayerPrefs.GetInt("DailyLighting", 0);
        LightingPreset dailyLighting = m_lightingSets[index];
        return dailyLighting;
    }

    private void ResetSeenLightings()
    {
        foreach (LightingPreset lighting in m_lightingSets)
        {
            PlayerPrefs.SetInt(lighting.name, 0);
        }
    }
    
    private bool m_isInHangar;

    public void IncrementLighting()
    {
        // -1 means the debug cycle has not started, so it begins from the saved daily index.
        // Example with 3 presets and a saved index of 2: the next step gives 3, which wraps to 0.
        if (m_debugLightingIndex == -1)
        {
            m_debugLightingIndex = PlayerPrefs.GetInt("DailyLighting", 0); 
        }

        m_debugLightingIndex++;

        if (m_debugLightingIndex >= m_lightingSets.Count)
        {
            m_debugLightingIndex = 0;
        }

        SetCurrentLighting(m_lightingSets[m_debugLightingIndex]);
        m_chosenLighting.ApplySceneSettings();
        m_chosenLighting.ApplyRunSettings(false);

        if (LightingChanged != null)
        {
            LightingChanged(m_chosenLighting);
        }
    }

    public void DecrementLighting()
    {
        if (m_debugLightingIndex == -1)
        {
            m_debugLightingIndex = PlayerPrefs.GetInt("DailyLighting", 0);
        }

        // Stepping below 0 wraps to the last preset, mirroring IncrementLighting.
        m_debugLightingIndex--;

        if (m_debugLightingIndex < 0)
        {
            m_debugLightingIndex = m_lightingSets.Count - 1;
        }

        SetCurrentLighting(m_lightingSets[m_debugLightingIndex]);
        m_chosenLighting.ApplySceneSettings();
        m_chosenLighting.ApplyRunSettings(false);

        if (LightingChanged != null)
        {
            LightingChanged(m_chosenLighting);
        }
    }
}
