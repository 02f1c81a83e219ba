/*
 * Fetches the player's messages through GameServer.Request. On the answer, each message with a
 * payload goes to NativeAdManager, and the rest become the list that Messages exposes; then
 * MessagesUpdated is raised. ShouldRefreshMessages allows a new fetch only when none is in flight
 * and either no fetch has succeeded yet or 300 seconds have passed since the last success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;
using MelriLor.PCubed;

namespace MelriLor.FenbeLio
{
    /// <summary>
    /// Fetches the player's messages from the server: ad campaigns go to the NativeAdManager, the rest to the inbox.
    /// </summary>
    public class FenbeLioMessageReceiver : Singleton<FenbeLioMessageReceiver>
    {
        private const float RefreshInterval = 300f;

        public static event Action MessagesUpdated;

        private List<GameMessage> m_messages = new List<GameMessage>();
        private bool m_refreshing;
        private bool m_hasRefreshed;
        private float m_lastRefreshTime;

        public List<GameMessage> Messages
        {
            get { return m_messages; }
        }

        public bool ShouldRefreshMessages()
        {
            // Time.time counts seconds, so after a success at 100 a refresh is due from 400
            // onward.
            return !m_refreshing && (!m_hasRefreshed || Time.time - m_lastRefreshTime >= RefreshInterval);
        }

        public void RefreshMessages()
        {
            m_refreshing = true;
            // The answer is a new list copied from GameServer.Messages, so removals from that list
            // do not disturb the loop over the answer.
            GameServer.Request(this, () => new List<GameMessage>(GameServer.Messages), OnMessagesReceived);
        }

        public void RemoveMessage(GameMessage message)
        {
            m_messages.Remove(message);
        }

        private void OnMessagesReceived(List<GameMessage> messages)
        {
            m_refreshing = false;
            // A failed fetch keeps the old messages and timing; before any success, this allows an
            // immediate retry.
            if (messages == null)
            {
                Log.Warning("FenbeLioMessageReceiver | messages could not be fetched");
                return;
            }

            m_hasRefreshed = true;
            m_lastRefreshTime = Time.time;
            m_messages = new List<GameMessage>();
            foreach (GameMessage message in messages)
            {
                if (message.HasPayload)
                {
                    NativeAdManager.Instance.ReceivedAdCampaignMessage(message);
                }
                else
                {
                    m_messages.Add(message);
                }
            }

            if (MessagesUpdated != null)
            {
                MessagesUpdated();
            }
        }
    }
}
