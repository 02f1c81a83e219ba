// GENERATED SKELETON
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriLor.PCubed.Services
{
    public class RewardService
    {
        public AsyncPCubedOperation<RewardService.RewardClaimedData> ClaimReward(string rewardsGUID, Action<RequestStatus, Reward> onClaimed) { throw new System.NotImplementedException(); }

        public class RewardClaimedData
        {
        }
    }
}
