using System.Collections.Generic;
using UnityEngine;
using Chromatica.Operators;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Chromatica Studio")]
public class ChromaticaStudio : MonoBehaviour
{
	public bool shaderRequiresManualsRGB;

	/// <summary>
	/// Standard, or Dual
	/// </summary>
	public LUTMode Mode;

	/// <summary>
	/// How to split the color effect
	/// </summary>
	public LUTSplit Split;

	/// <summary>
	/// 3D lookup texture
	/// </summary>
	public Texture LookupTexture;

	/// <summary>
	/// 3D lookup texture to be used for depth
	/// </summary>
	public Texture LookupTextureDepth;

	/// <summary>
    /// Operators for standard mode
	/// </summary>
    public List<Operator> Operators = new List<Operator>();

	/// <summary>
    /// Operators for depth mode
	/// </summary>
    public List<Operator> DepthOperators = new List<Operator>();

	/// <summary>
    /// Depth curve, only used when Mode is set to Dual
	/// </summary>
    public AnimationCurve DepthCurve;

	/// <summary>
	/// The shader to use
	/// </summary>
    public Shader Shader;

	/// <summary>
	/// Amount of chromatica. Going higher than 1 can cause strange effects in the picture
	/// </summary>
	[Range(0f, 1f)]
	public float Blend = 1.0f;

	/// <summary>
	/// Whether the current color space is Linear
	/// </summary>
    public static bool IsLinear { get { return (QualitySettings.activeColorSpace == ColorSpace.Linear); } }

    protected Material m_Material;
    protected Texture2D m_DepthCurveTexture;
    protected bool m_UpdateCurveOnStartup;
    protected Camera m_Camera;

    private void Awake()
    {
        // Only one instance per camera; extra copies remove themselves immediately.
        if (gameObject.GetComponents<ChromaticaStudio>().Length > 1)
        {
            DestroyImmediate(this);
        }
    }

    private void Start()
    {
        if(!SystemInfo.supportsImageEffects)
        {
            Debug.LogWarning("Image Effects are not supported on this platform.");
            enabled = false;
            return;
        }

        if(Shader != null && !Shader.isSupported)
        {
            Debug.LogWarning("Unsupported shader.");
            enabled = false;
            return;
        }

        // The curve texture is filled on the first Dual render rather than here.
        m_UpdateCurveOnStartup = true;
    }

    public Material Material
    {
        get
        {
            if(m_Material == null)
            {
                // Created on demand and kept out of the scene; OnDisable destroys it and the next
                // access builds a new one.
                m_Material = new Material(Shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }

            return m_Material;
        }
    }

    public Camera Camera
    {
        get
        {
            if(m_Camera == null)
            {
                m_Camera = GetComponent<Camera>();
            }

            return m_Camera;
        }
    }

    private void OnDisable()
    {
        if(m_Material)
        {
            DestroyImmediate(m_Material);
        }
    }

    private void CheckResources()
    {
		if (m_DepthCurveTexture == null)
		{
            // 256×1 linear texture, one texel per curve sample; clamp wrap holds depths outside
            // 0–1 at the end values.
            m_DepthCurveTexture = new Texture2D(256, 1, TextureFormat.ARGB32, false, true);
            m_DepthCurveTexture.wrapMode = TextureWrapMode.Clamp;
            m_DepthCurveTexture.hideFlags = HideFlags.DontSave;
		}
	}

	/// <summary>
	/// Force the depth curve to update, only needed if Mode is set to Dual
	/// </summary>
	public void UpdateCurve()
    {
        CheckResources();

        if(DepthCurve != null)
        {
            Color[] curve = m_DepthCurveTexture.GetPixels();
            for(int i = 0; i < 256; i++)
            {
                // Sample i maps to t = i / 255, so texel 0 reads t = 0 and texel 255 reads t = 1;
                // output is clamped to 0–1.
                float f = Mathf.Clamp01(DepthCurve.Evaluate(i / 255.0f));
                curve[i] = new Color(f, f, f);
            }

            m_DepthCurveTexture.SetPixels(curve);
            m_DepthCurveTexture.Apply();
        }
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (Shader == null)
        {
            Graphics.Blit(source, destination);
        }
        else
        {
            this.Material.SetFloat("_Blend", this.Blend);
			if (this.Mode == LUTMode.Dual)
			{
				// Dual mode samples depth, so the camera must render a depth texture.
				this.Camera.depthTextureMode |= DepthTextureMode.Depth;
            
				if (this.m_UpdateCurveOnStartup)
				{
                    this.UpdateCurve();
                    this.m_UpdateCurveOnStartup = false;
                }
			}

            // Pass index = split + 3 for Dual + 6 for manual sRGB in linear space; e.g. split 1,
            // Dual, linear with manual sRGB gives 1 + 3 + 6 = 10.
            int shaderPassOffset = (IsLinear && this.shaderRequiresManualsRGB) ? 6 : 0;

			// With no LUT the image passes through unchanged, after the Dual depth setup has
			// already run.
			if (this.LookupTexture == null)
			{
				Graphics.Blit(source, destination);
				return;
			}
            this.Material.SetTexture("_LookupTex", this.LookupTexture);

			if (this.Mode == LUTMode.Dual)
			{
				// Without a separate depth LUT the main LUT is reused.
				this.Material.SetTexture("_LookupTexDepth", (this.LookupTextureDepth == null ? this.LookupTexture : this.LookupTextureDepth));
				this.Material.SetTexture("_DepthCurve", this.m_DepthCurveTexture);
				shaderPassOffset += 3;
			}

			Graphics.Blit(source, destination, this.Material, ((int)this.Split) + shaderPassOffset);
		}
    }
}
