/*
 * Keeps controller focus on the inbox after a message is collected by remembering which entry to
 * select next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MailReselector : ButtonGroupReselector
{
	public InboxPopulator Inbox;

	public override void ReselectNextMessage()
	{
		SelectNextButton();
	}

	public void SetLastSelectedChild(UIInboxEntry entry) {
		List<UIInboxEntry> entries = Inbox.Entries;
		for(int i = 0; i < entries.Count; ++i) {
			if(entries[i] == entry) {
				m_lastSelectedChild = i;
				break;
			}
		}

		// Stores the entry's index adjusted by CalculateNextIndex. If the entry is not found, the
		// old index is adjusted instead.
		m_lastSelectedChild = CalculateNextIndex(m_lastSelectedChild);
	}

	/// <summary>
	/// With 5 entries, index 4 gives 3 and index 2 stays 2. A single entry at index 0 matches the
	/// last-index case and gives -1, which selects nothing.
	/// </summary>
	private int CalculateNextIndex(int lastSelctedIndex)
	{
		List<UIInboxEntry> entries = Inbox.Entries;
		if(lastSelctedIndex == entries.Count - 1) {
			return lastSelctedIndex - 1;
		} else if(lastSelctedIndex == 0) {
			if(entries.Count == 1) {
				return -1;
			} else {
				return lastSelctedIndex;
			}
		} else {
			return lastSelctedIndex;
		}
	}

	protected override void SelectNextButton()
	{
		if(m_lastSelectedChild >= 0 && Inbox != null && Inbox.Entries != null && m_lastSelectedChild < Inbox.Entries.Count) {
			EventSystem eventSystem = EventSystem.current;
			if(eventSystem != null) {
				// The selection is cleared first because the EventSystem ignores a request to
				// select the object that is already selected.
				eventSystem.SetSelectedGameObject(null);
				eventSystem.SetSelectedGameObject(Inbox.Entries[m_lastSelectedChild].CollectButton.gameObject);	
			}
		}
	}
}
