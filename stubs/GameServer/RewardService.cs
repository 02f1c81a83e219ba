// Stands in for the PCubed reward service: claims of tournament rewards, answered from a table a test or the host fills.
using System;
using System.Collections.Generic;
using MelriLor.Core;

namespace MelriLor.PCubed.Services
{
    /// <summary>
    /// Rewards holds the claimable rewards by guid. A claim takes its reward out and answers through GameServer on a later
    /// frame; an unknown or claimed guid, or no server, answers InvalidRewardData.
    /// </summary>
    public class RewardService
    {
        public static Dictionary<string, Reward> Rewards = new Dictionary<string, Reward>();

        public AsyncPCubedOperation<RewardService.RewardClaimedData> ClaimReward(string rewardsGUID, Action<RequestStatus, Reward> onClaimed)
        {
            AsyncPCubedOperation<RewardClaimedData> operation = new AsyncPCubedOperation<RewardClaimedData>();
            GameServer.Request(Singleton<RewardHandler>.Instance, () => Take(rewardsGUID), reward =>
            {
                operation.IsDone = true;
                RequestStatus status = new RequestStatus();
                status.PCubedError = reward != null ? PCubedErrorType.None : PCubedErrorType.InvalidRewardData;
                onClaimed(status, reward);
            });
            return operation;
        }

        private static Reward Take(string guid)
        {
            Reward reward;
            if (guid == null || !Rewards.TryGetValue(guid, out reward))
            {
                return null;
            }
            Rewards.Remove(guid);
            return reward;
        }

        public class RewardClaimedData
        {
        }
    }
}
