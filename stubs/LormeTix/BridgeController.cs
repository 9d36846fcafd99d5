// Stand-in for the LormeTix SDK's BridgeController: ads, purchases, rating and sharing; no service behind it.
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.Bridge
{
    /// <summary>
    /// A rewarded ad is shown at once and rewards. Interstitials are only counted. Purchases answer
    /// unpaid (the callback is never invoked) unless a test has called SetPaidForTest(true).
    /// </summary>
    public class BridgeController
    {
        private static BridgeController mInstance;

        private bool paid;

        public static BridgeController instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new BridgeController();
                }
                return mInstance;
            }
        }

        public bool CanShowAds { get; set; } = true;

        public int rewardedAdCount { get; private set; }

        public int interstitialCount { get; private set; }

        public void ShowRewardedAd(UnityEvent onRewarded, UnityEvent onFailed)
        {
            rewardedAdCount++;
            if (onRewarded != null)
            {
                onRewarded.Invoke();
            }
        }

        public void ShowIntersitialAd()
        {
            if (CanShowAds)
            {
                interstitialCount++;
            }
        }

        public void PurchaseProduct(string productId, UnityStringEvent onPurchased)
        {
            if (paid && onPurchased != null)
            {
                onPurchased.Invoke(productId);
            }
        }

        /// <summary>
        /// Nothing was bought through this stand-in, so there is nothing to restore.
        /// </summary>
        public void RestorePurchase()
        {
        }

        /// <summary>
        /// Opens the given address, or the game's store page when none is given.
        /// </summary>
        public void RateGame(string url = null)
        {
            Application.OpenURL(url ?? CrossPromotion.Controller.instance.GetStoreURL());
        }

        public void ShareGame()
        {
            Application.OpenURL(CrossPromotion.Controller.instance.GetStoreURL());
        }

        /// <summary>
        /// For tests only: makes purchases answer paid (true) or unpaid (false).
        /// </summary>
        public void SetPaidForTest(bool isPaid)
        {
            paid = isPaid;
        }
    }
}
