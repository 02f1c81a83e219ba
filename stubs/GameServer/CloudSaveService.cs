// Stands in for the FenbeLio cloud save service: it keeps the player's save on GameServer and reports conflicts.
using MelriLor.PCubed;

namespace MelriLor.FenbeLio.Services
{
    public class CloudSaveService
    {
        public ConflictedCloudSave PCubedConflict { get; private set; }
        public ConflictedCloudSave CloudConflict { get; private set; }
        private ConflictedCloudSave m_lastSynced;

        public bool HasConflict
        {
            get { return PCubedConflict != null || CloudConflict != null; }
        }

        /// <summary>
        /// A server or cloud save changed elsewhere since the last sync and unlike this device's is a conflict; with none,
        /// this device's save is uploaded.
        /// </summary>
        public void Synchronise()
        {
            if (!GameServer.Online)
            {
                return;
            }

            ConflictedCloudSave local = CloudSaveHelper.GenerateClientConflictInfo();
            PCubedConflict = ChangedElsewhere(GameServer.ServerSave, local) ? GameServer.ServerSave : null;
            CloudConflict = ChangedElsewhere(GameServer.CloudSave, local) ? GameServer.CloudSave : null;
            if (!HasConflict)
            {
                Upload(local);
            }
        }

        /// <summary>Stores the save on both sides and clears the conflict.</summary>
        public void Upload(ConflictedCloudSave save)
        {
            PCubedConflict = null;
            CloudConflict = null;
            if (GameServer.Online)
            {
                GameServer.ServerSave = save;
                GameServer.CloudSave = save;
                m_lastSynced = save;
            }
        }

        private bool ChangedElsewhere(ConflictedCloudSave remote, ConflictedCloudSave local)
        {
            return remote != null && remote != m_lastSynced && (remote.Level != local.Level || remote.SoftCurrency != local.SoftCurrency
                || remote.HardCurrency != local.HardCurrency || remote.GameCount != local.GameCount);
        }
    }
}
