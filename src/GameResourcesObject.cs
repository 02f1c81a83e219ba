using UnityEngine;

/// <summary>
/// Instantiates the prefabs that ResourcesObjects refer to. A prefab missing from Resources gives a
/// blank placeholder named after it, as an unregistered scene does.
/// </summary>
public class GameResourcesObject
{
    private const string TEMPLATE_HOLDER = "Prefabs";

    public static GameObject Instantiate(ResourcesObject resource)
    {
        GameObject prefab = resource.LoadAs<GameObject>(true);
        if (prefab != null)
        {
            return Object.Instantiate(prefab);
        }
        string path = resource.Path ?? "";
        return new GameObject(path.Substring(path.LastIndexOf('/') + 1));
    }

    /// <summary>
    /// An instance kept out of play under an inactive holder of the owner, for use as a prefab.
    /// </summary>
    public static GameObject InstantiateTemplate(ResourcesObject resource, GameObject owner)
    {
        Transform holder = owner.transform.FindChild(TEMPLATE_HOLDER);
        if (holder == null)
        {
            GameObject holderObject = new GameObject(TEMPLATE_HOLDER);
            holderObject.SetActive(false);
            holderObject.transform.SetParent(owner.transform, false);
            holder = holderObject.transform;
        }
        GameObject template = Instantiate(resource);
        template.transform.SetParent(holder, false);
        return template;
    }
}
