/*
 * Keeps the message and the populator it was shown with, because the collect click needs both; the
 * title is the same localised text for every message.
 */
using UnityEngine;
using UnityEngine.UI;
using MelriLor.FenbeLio;
using MelriLor.PCubed;

/// <summary>One inbox message; collecting claims its rewards and moves the selection on.</summary>
public class UIInboxEntry : MonoBehaviour
{
    public Button CollectButton;
    [SerializeField]
    private Text m_title;

    private GameMessage m_message;
    private InboxPopulator m_inbox;

    /// <summary>
    /// Must run before any collect click, or m_message and m_inbox are null.
    /// </summary>
    public void Show(GameMessage message, InboxPopulator inbox)
    {
        m_message = message;
        m_inbox = inbox;
        if (m_title != null)
        {
            m_title.text = UILocalise.GetLocalizedString("ID_INBOX_REWARD");
        }
    }

    public void _OnButtonClick_Collect()
    {
        // The reselector notes this entry while it is still listed. The rewards are then claimed
        // and the message is removed from the receiver and the populator, and only after that is
        // the next message selected.
        MailReselector reselector = GetComponentInParent<MailReselector>();
        if (reselector != null)
        {
            reselector.SetLastSelectedChild(this);
        }

        RewardHandler.Instance.ClaimLeaderboardRewards(m_message.GUID, m_message);
        FenbeLioMessageReceiver.Instance.RemoveMessage(m_message);
        m_inbox.Remove(this);

        if (reselector != null)
        {
            reselector.ReselectNextMessage();
        }
    }
}
