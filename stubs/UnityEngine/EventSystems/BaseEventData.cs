// Stand-in for the Unity engine: BaseEventData.
namespace UnityEngine.EventSystems;

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem) => currentEventSystem = eventSystem;

    public EventSystem currentEventSystem { get; }

    /// <summary>
    /// Read-only here; Unity's version can also select.
    /// </summary>
    public GameObject selectedObject => currentEventSystem != null ? currentEventSystem.currentSelectedGameObject : null;

    public bool used { get; private set; }

    public void Use() => used = true;
}
