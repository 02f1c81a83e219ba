// Stand-in for the Unity engine: UnityAction.
namespace UnityEngine.Events;

public delegate void UnityAction();
