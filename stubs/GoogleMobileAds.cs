// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), the game's ad service: no ad is fetched or
// shown. An ad loads at once when asked and stays loaded until shown or destroyed. A billing path:
// nothing is bought unless a test calls CompletePurchase itself.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        bool IsValidPurchase(string sku);
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
    }

    /// <summary>Stand-in only: a purchase a test completed.</summary>
    public class InAppPurchaseResult : IInAppPurchaseResult
    {
        public string sku;
        public bool finished;

        public void FinishPurchase()
        {
            finished = true;
        }
    }

    public class InterstitialAd
    {
#pragma warning disable CS0067, CS0414 // no load fails and no one leaves the application here
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067, CS0414
        private bool loaded;
        private IDefaultInAppPurchaseProcessor processor;
        /// <summary>Stand-in only: the purchases the processor took as valid.</summary>
        public readonly List<InAppPurchaseResult> purchases = new List<InAppPurchaseResult>();

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        // Releases the ad: it is no longer loaded and calls none of its handlers.
        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = null;
            OnAdFailedToLoad = null;
            OnAdOpening = null;
            OnAdClosed = null;
            OnAdLeavingApplication = null;
        }

        public void SetInAppPurchaseProcessor(IDefaultInAppPurchaseProcessor processor)
        {
            this.processor = processor;
        }

        /// <summary>
        /// Stand-in only, for a test's own call: a purchase of the SKU made through this ad. The
        /// processor decides whether it is valid; only a valid one is handed back to be finished.
        /// </summary>
        public void CompletePurchase(string sku)
        {
            if (processor == null || !processor.IsValidPurchase(sku))
            {
                return;
            }
            InAppPurchaseResult result = new InAppPurchaseResult { sku = sku };
            purchases.Add(result);
            processor.ProcessCompletedInAppPurchase(result);
        }
    }
}
