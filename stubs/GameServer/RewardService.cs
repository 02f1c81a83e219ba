// Stands in for the PCubed reward service: claims of tournament rewards, answered from a table a test or the host fills.
using System;
using System.Collections;
using System.Collections.Generic;
using MelriLor.Core;

namespace MelriLor.PCubed.Services
{
    /// <summary>
    /// Rewards holds the claimable rewards by guid; a claim takes its reward out and answers on the next frame, through
    /// the claiming RewardHandler. An unknown or claimed guid answers InvalidRewardData.
    /// </summary>
    public class RewardService
    {
        public static Dictionary<string, Reward> Rewards = new Dictionary<string, Reward>();

        public AsyncPCubedOperation<RewardService.RewardClaimedData> ClaimReward(string rewardsGUID, Action<RequestStatus, Reward> onClaimed)
        {
            AsyncPCubedOperation<RewardClaimedData> operation = new AsyncPCubedOperation<RewardClaimedData>();
            Singleton<RewardHandler>.Instance.StartCoroutine(Answer(rewardsGUID, operation, onClaimed));
            return operation;
        }

        private static IEnumerator Answer(string guid, AsyncPCubedOperation<RewardClaimedData> operation, Action<RequestStatus, Reward> onClaimed)
        {
            yield return null;
            Reward reward;
            RequestStatus status = new RequestStatus();
            if (guid != null && Rewards.TryGetValue(guid, out reward))
            {
                Rewards.Remove(guid);
            }
            else
            {
                reward = null;
                status.PCubedError = PCubedErrorType.InvalidRewardData;
            }
            operation.IsDone = true;
            onClaimed(status, reward);
        }

        public class RewardClaimedData
        {
        }
    }
}
