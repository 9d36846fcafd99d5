// Stand-in for the LormeTix SDK's cross-promotion Controller: a store address, a blank banner and icon, and a "video ready" event.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.CrossPromotion
{
    /// <summary>
    /// The first Init of a launch starts the promotion video's download, which reports the video
    /// ready (videoReady) once, a second later.
    /// </summary>
    public class Controller
    {
        private static Controller mInstance;

        private Texture2D banner;

        private Texture2D icon;

        private VideoDownload download;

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
            if (download == null)
            {
                GameObject go = new GameObject("Promotion Video Download");
                Object.DontDestroyOnLoad(go);
                download = go.AddComponent<VideoDownload>();
            }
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

        /// <summary>
        /// Lives for the whole launch, so that the video is reported ready once in it.
        /// </summary>
        private class VideoDownload : MonoBehaviour
        {
            private IEnumerator Start()
            {
                yield return new WaitForSeconds(1f);
                instance.videoReady.Invoke();
            }
        }
    }
}
