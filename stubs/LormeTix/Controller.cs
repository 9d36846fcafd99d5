// Stand-in for the LormeTix SDK's cross-promotion Controller: a store address, a blank banner and icon, and a "video ready" event.
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.CrossPromotion
{
    /// <summary>
    /// Each Init reports one promotion video as ready by invoking videoReady once.
    /// </summary>
    public class Controller
    {
        private static Controller mInstance;

        private Texture2D banner;

        private Texture2D icon;

        public static Controller instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new Controller();
                }
                return mInstance;
            }
        }

        public UnityEvent videoReady = new UnityEvent();

        public string appId { get; private set; }

        public void Init(string appId)
        {
            this.appId = appId;
            videoReady.Invoke();
        }

        public string GetStoreURL()
        {
            return "market://details?id=" + appId;
        }

        /// <summary>
        /// A blank 600x100 placeholder texture.
        /// </summary>
        public Texture2D GetBanner()
        {
            if (banner == null)
            {
                banner = new Texture2D(600, 100);
            }
            return banner;
        }

        /// <summary>
        /// A blank 100x100 placeholder texture.
        /// </summary>
        public Texture2D GetIcon()
        {
            if (icon == null)
            {
                icon = new Texture2D(100, 100);
            }
            return icon;
        }
    }
}
