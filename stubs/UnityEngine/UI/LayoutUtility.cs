// Stand-in for the Unity engine: LayoutUtility (no layout elements here: an element's preferred size is its rect's size).
namespace UnityEngine.UI;

public static class LayoutUtility
{
    public static float GetMinSize(RectTransform rect, int axis) => 0f;

    public static float GetPreferredSize(RectTransform rect, int axis) => rect.rect.size[axis];

    public static float GetFlexibleSize(RectTransform rect, int axis) => 0f;
}
