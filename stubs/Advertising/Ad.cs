// Stands in for the ad network SDK: the common life of an interstitial or a rewarded video.
namespace MelriLor.Advertising
{
    /// <summary>
    /// Loads on the frame after caching, shows while no other ad is on screen and finishes on a later frame.
    /// </summary>
    public abstract class Ad
    {
        public enum AdState
        {
            Loading,
            Ready,
            Showing,
            Finished,
            Destroyed,
        }

        private int m_framesLeft;

        protected Ad(string placement)
        {
            Placement = placement;
            State = AdState.Loading;
        }

        public string Placement { get; private set; }

        public AdState State { get; private set; }

        protected bool Begin()
        {
            if (State != AdState.Ready || Advertising.IsShowing)
            {
                return false;
            }

            State = AdState.Showing;
            m_framesLeft = 1;
            return true;
        }

        protected void End()
        {
            State = AdState.Destroyed;
        }

        /// <summary>
        /// Runs once a frame: a loading ad becomes ready, a showing one finishes a frame later.
        /// </summary>
        internal void Tick()
        {
            if (State == AdState.Loading)
            {
                State = AdState.Ready;
                OnReady();
            }
            else if (State == AdState.Showing && m_framesLeft-- <= 0)
            {
                State = AdState.Finished;
                OnFinished();
            }
        }

        protected abstract void OnReady();

        protected abstract void OnFinished();
    }
}
