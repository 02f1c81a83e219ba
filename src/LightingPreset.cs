/*
 * Applies one lighting preset to the scene: ApplySceneSettings sets the ambient light and fog
 * colour, and ApplyRunSettings picks the hangar or run fog density and grading LUT and applies
 * them to the main camera. The hangar choice is kept, so later calls for other cameras use the
 * same LUT. The loaded LUT is cached by path; UnloadResources drops the cache so the next apply
 * loads it again.
 */
using UnityEngine;

/// <summary>
/// One day's lighting: ambient and fog for the hangar and the run, the colour-grading LUTs, and the scene
/// object that the death camera shows.
/// </summary>
public class LightingPreset : ScriptableObject
{
    public Color AmbientLight;
    public Color FogColor;
    public float HangarFogDensity;
    public float RunFogDensity;
    public string HangarLUT;
    public string RunLUT;
    public float LUTBlend = 1f;
    public string SceneObject;

    /// <summary>
    /// Fields of a ScriptableObject asset are shared by every user of that asset.
    /// </summary>
    private bool m_isHangar;
    private string m_lutPath;
    private Texture2D m_lut;

    public void UnloadResources()
    {
        m_lut = null;
        m_lutPath = null;
    }

    public void ApplySceneSettings()
    {
        RenderSettings.ambientLight = AmbientLight;
        RenderSettings.fog = true;
        RenderSettings.fogColor = FogColor;
    }

    public void ApplyRunSettings(bool isHangar)
    {
        m_isHangar = isHangar;
        RenderSettings.fogDensity = isHangar ? HangarFogDensity : RunFogDensity;
        if (Camera.main != null)
        {
            ApplyLUTSettingsOnCamera(Camera.main);
        }
    }

    public void ApplyLUTSettingsOnCamera(Camera cam)
    {
        ChromaticaStudio grading = cam.GetComponent<ChromaticaStudio>();
        if (grading == null)
        {
            return;
        }

        string path = m_isHangar ? HangarLUT : RunLUT;
        // Loads only when the path changes: moving from hangar to run loads the run LUT, and
        // repeat calls reuse it. An empty path clears the texture.
        if (m_lutPath != path)
        {
            m_lutPath = path;
            m_lut = string.IsNullOrEmpty(path) ? null : Resources.Load<Texture2D>(path);
        }
        grading.LookupTexture = m_lut;
        grading.Blend = LUTBlend;
    }

    public void MoveSceneObjectToDeathCamera(Camera cam)
    {
        GameObject sceneObject = string.IsNullOrEmpty(SceneObject) ? null : GameObject.Find(SceneObject);
        if (sceneObject != null)
        {
            // With false, the object keeps its local position values, now relative to the camera.
            sceneObject.transform.SetParent(cam.transform, false);
        }
    }
}
