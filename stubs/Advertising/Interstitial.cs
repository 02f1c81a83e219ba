// Stands in for the ad network SDK's interstitial advert.
using System;

namespace MelriLor.Advertising
{
    public class Interstitial : Ad
    {
        public event Action<Interstitial> Finished;

        public Interstitial(string placement) : base(placement)
        {
        }

        public bool Show()
        {
            return Begin();
        }

        public void Destroy()
        {
            End();
            Advertising.Remove(this);
        }

        protected override void OnReady()
        {
            Advertising.RaiseInterstitialReady();
        }

        protected override void OnFinished()
        {
            if (Finished != null)
            {
                Finished(this);
            }
        }
    }
}
