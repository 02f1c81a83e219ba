// Stand-in for the Unity engine: ResourceRequest.
namespace UnityEngine;

public class ResourceRequest : AsyncOperation
{
    internal Object m_asset;

    public Object asset => m_asset;
}
