using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>Scrolls the content so the selected button's centring point sits in the middle of the view.</summary>
public class ScrollViewContentSelector : MonoBehaviour
{
    [SerializeField]
    private Transform m_content;

    public void SelectTransform(BaseEventData eventData)
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        FRButton button = selected != null ? selected.GetComponent<FRButton>() : null;
        if (button == null || button.TransformToCenterOn == null)
        {
            return;
        }

        Vector3 position = m_content.localPosition;
        position.y = -button.TransformToCenterOn.localPosition.y;
        m_content.localPosition = position;
    }
}
