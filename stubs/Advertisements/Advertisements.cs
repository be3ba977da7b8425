// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): rewarded videos and a banner.
// A video is ready and ends Finished unless the phone is offline or a test says otherwise
// (Advertisement.TestReady, Advertisement.TestResult); the result callback arrives at the next Engine.Step, when the video
// has been "watched". The banner shows and hides; its state is exposed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>Test-only: whether a video is ready (default true).</summary>
        public static bool TestReady = true;

        /// <summary>Test-only: how a shown video ends (default Finished).</summary>
        public static ShowResult TestResult = ShowResult.Finished;

        /// <summary>Stand-in record: the placement ids of the videos shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        static Advertisement()
        {
            Engine.OnReset(() =>
            {
                initialized = false;
                TestReady = true;
                TestResult = ShowResult.Finished;
                Shown.Clear();
                Banner.isShowing = false;
            });
        }

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        /// <summary>Ready once initialised, unless the phone is offline (no video can load) or a test set TestReady to false.</summary>
        public static bool IsReady(string placementId)
        {
            return initialized && TestReady && Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>Shows the video: at the next Engine.Step it ends with TestResult (Failed when it was
        /// not ready) through the options' resultCallback.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            ShowResult result = ready ? TestResult : ShowResult.Failed;
            if (ready) Shown.Add(placementId);
            Engine.Later(() =>
            {
                if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
            });
        }

        public static class Banner
        {
            /// <summary>Stand-in record: the banner is on screen.</summary>
            public static bool isShowing { get; internal set; }

            public static void Show(string placementId)
            {
                isShowing = true;
            }

            public static void Hide(bool destroy)
            {
                isShowing = false;
            }
        }
    }
}
