// Stands in for the ad network SDK's rewarded video.
namespace MelriLor.Advertising
{
    /// <summary>
    /// Watched to the end, it raises its placement's reward.
    /// </summary>
    public class Video : Ad
    {
        public const string RewardId = "premium";
        public const int RewardAmount = 1;

        public Video(string placement) : base(placement)
        {
        }

        public void Show()
        {
            Begin();
        }

        protected override void OnReady()
        {
            Advertising.RaiseVideoReady();
        }

        protected override void OnFinished()
        {
            Advertising.RaiseVideoRewarded(Placement, RewardId, RewardAmount);
        }
    }
}
