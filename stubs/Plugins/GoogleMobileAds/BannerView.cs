// Stand-in for the Google Mobile Ads plug-in: a blank banner; no ad network is called. Each
// LoadAd is answered with AdLoaded on the next frame, as the plug-in answers on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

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
        public string Message { get; set; }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public bool Visible { get; private set; }

        private bool m_destroyed = false;

        public void LoadAd(AdRequest request)
        {
            AdEventExecutor.Post(() =>
            {
                if (AdLoaded != null && !m_destroyed)
                    AdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Releases the banner; it raises no more events.
        /// </summary>
        public void Destroy()
        {
            m_destroyed = true;
        }

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Runs the banner's answers in the next frame's Update.
    /// </summary>
    class AdEventExecutor : MonoBehaviour
    {
        private static AdEventExecutor s_instance;
        private static List<Action> s_queue = new List<Action>();

        public static void Post(Action answer)
        {
            if (s_instance == null)
            {
                s_queue.Clear();
                s_instance = new GameObject("AdEventExecutor").AddComponent<AdEventExecutor>();
            }
            s_queue.Add(answer);
        }

        void Update()
        {
            Action[] answers = s_queue.ToArray();
            s_queue.Clear();
            foreach (Action answer in answers)
                answer();
        }
    }
}
