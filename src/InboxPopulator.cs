/*
 * Rebuilds the inbox list each time the object is enabled and whenever the message receiver
 * announces an update: old entries are destroyed and one prefab copy is made per message. Each
 * entry is given this populator in Show, so it can remove itself through Remove.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriLor.FenbeLio;
using MelriLor.PCubed;

/// <summary>Lists the inbox messages as entries made from a prefab, children of this object.</summary>
public class InboxPopulator : MonoBehaviour
{
    [SerializeField]
    private UIInboxEntry m_entryPrefab;

    private List<UIInboxEntry> m_entries = new List<UIInboxEntry>();

    public List<UIInboxEntry> Entries
    {
        get { return m_entries; }
    }

    private void OnEnable()
    {
        Populate();
        // Populating before subscribing shows the current messages even if no update event
        // follows.
        FenbeLioMessageReceiver.MessagesUpdated += Populate;
    }

    private void OnDisable()
    {
        FenbeLioMessageReceiver.MessagesUpdated -= Populate;
    }

    public void Remove(UIInboxEntry entry)
    {
        m_entries.Remove(entry);
        Destroy(entry.gameObject);
    }

    private void Populate()
    {
        foreach (UIInboxEntry entry in m_entries)
        {
            // Destroy takes effect at the end of the frame; the list is emptied at once.
            Destroy(entry.gameObject);
        }
        m_entries.Clear();

        foreach (GameMessage message in FenbeLioMessageReceiver.Instance.Messages)
        {
            UIInboxEntry entry = Instantiate(m_entryPrefab);
            entry.transform.SetParent(transform, false);
            // Activates the copy even when the prefab itself is kept inactive.
            entry.gameObject.SetActive(true);
            entry.Show(message, this);
            m_entries.Add(entry);
        }
    }
}
