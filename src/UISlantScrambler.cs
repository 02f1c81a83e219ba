/*
 * Shears an Image through a material instead of its mesh. OnEnable gives the Image a new material
 * built from the Custom/UI/UIAlphaBlendShear shader. Update rebuilds a shear matrix every frame
 * and writes it to the material's _ShearWS property, so SetSlant takes effect on the next frame
 * without any refresh call.
 */
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/SlantScrambler")]
public class UISlantScrambler : MonoBehaviour
{
    [SerializeField]
    bool m_slantFromBottom = false;

    [SerializeField]
    float m_slant = 3.0f;

    public UISlantScrambler()
    {

    }

    public float GetSlant()
    {
        return m_slant;
    }

    void OnEnable()
    {
        var uiImage = GetComponent<UnityEngine.UI.Image>();
        // Without an Image, no material is assigned on enable.
        if (uiImage == null)
        {
            return;
        }

        // A new material is created on each enable.
        uiImage.material = new Material(Shader.Find("Custom/UI/UIAlphaBlendShear"));

    }

    public void SetSlant(float new_slant, bool from_bottom)
    {
        
        m_slant = new_slant;
        m_slantFromBottom = from_bottom;
    }

    public void SetSlant(float new_slant)
    {
        
        m_slant = new_slant;
    }

    public void Update()
    {
        // From the bottom the shear runs the other way.
        float slant = m_slantFromBottom ? -m_slant : m_slant;


        Matrix4x4 matrix = new Matrix4x4();
        
        matrix.SetColumn(0, new Vector4(1f, 0f, 0f, 0f));
        // Column 1 puts slant in the x row, so x' = x + slant × y with y unchanged.
        matrix.SetColumn(1, new Vector4(slant, 1f, 0f, 0f));
        matrix.SetColumn(2, new Vector4(0f, 0f, 1f, 0f));
        matrix.SetColumn(3, new Vector4(0f, 0f, 0f, 1f));

        Matrix4x4 translation_matrix = Matrix4x4.identity;
        Matrix4x4 reverse_translation_matrix = Matrix4x4.identity;

        translation_matrix.SetTRS(-transform.localPosition, Quaternion.identity, new Vector3(1.0f, 1.0f, 1.0f));
        reverse_translation_matrix.SetTRS(transform.localPosition, Quaternion.identity, new Vector3(1.0f, 1.0f, 1.0f));

        Matrix4x4 invert_camera = transform.localToWorldMatrix.inverse;


        // Wrapping the shear between worldToLocal and localToWorld applies it in the object's
        // local space, about its own origin and axes.
        matrix = transform.localToWorldMatrix * (matrix * invert_camera);

        PPUIImage ppuiImage = GetComponent<PPUIImage>();

        // A PPUIImage's material takes priority when present, otherwise the plain Image's is used.
        if(ppuiImage != null)
        {
            ppuiImage.material.SetMatrix("_ShearWS", matrix);

        }
        else
        {
            UnityEngine.UI.Image uiImage = GetComponent<UnityEngine.UI.Image>();
            uiImage.material.SetMatrix("_ShearWS", matrix);
        }
        
    }
}
