using System.Collections.Generic;

namespace MelriLor.PCubed
{
    /// <summary>
    /// A message from the server to the player: its data, and a payload to download for some.
    /// </summary>
    public class GameMessage
    {
        public bool HasPayload { get; set; }
        public PayloadDescription PayloadDescription { get; set; }
        public string GUID { get; set; }
        public IDictionary<string, object> Data { get; set; }
        public bool IsRead { get; private set; }

        /// <summary>
        /// The server drops a read message from the player's messages.
        /// </summary>
        public void FlagMessageAsRead()
        {
            IsRead = true;
            GameServer.Messages.Remove(this);
        }
    }
}
