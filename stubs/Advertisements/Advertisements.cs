// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): rewarded videos and a banner.
// A video is ready and ends Finished unless a test says otherwise (Advertisement.TestReady,
// Advertisement.TestResult); the result callback arrives at the next Engine.Step, when the video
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
        static string gameIdField;
        static bool testModeField;

        /// <summary>Test-only: whether a video is ready (default true).</summary>
        public static bool TestReady = true;

        /// <summary>Test-only: how a shown video ends (default Finished).</summary>
        public static ShowResult TestResult = ShowResult.Finished;

        /// <summary>Stand-in record: the placement ids of the videos shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        static Advertisement()
        {
            Engine.OnReset(ResetStandIn);
        }

        static void ResetStandIn()
        {
            initialized = false;
            gameIdField = null;
            testModeField = false;
            TestReady = true;
            TestResult = ShowResult.Finished;
            Shown.Clear();
            Banner.ResetStandIn();
        }

        public static bool isInitialized
        {
            get { return initialized; }
        }

        public static bool isShowing { get; private set; }

        public static string gameId
        {
            get { return gameIdField; }
        }

        public static bool testMode
        {
            get { return testModeField; }
        }

        public static void Initialize(string gameId)
        {
            Initialize(gameId, false);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            gameIdField = gameId;
            testModeField = testMode;
            initialized = true;
        }

        public static bool IsReady()
        {
            return IsReady(null);
        }

        /// <summary>Ready once initialised, unless a test set TestReady to false.</summary>
        public static bool IsReady(string placementId)
        {
            return initialized && TestReady;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(ShowOptions showOptions)
        {
            Show(null, showOptions);
        }

        /// <summary>Shows the video: at the next Engine.Step it ends with TestResult (Failed when it was
        /// not ready) through the options' resultCallback.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            ShowResult result = ready ? TestResult : ShowResult.Failed;
            if (ready)
            {
                Shown.Add(placementId);
                isShowing = true;
            }
            Engine.Later(() =>
            {
                isShowing = false;
                if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
            });
        }

        public static class Banner
        {
            static bool loaded;
            static bool showing;
            static string placement;

            /// <summary>A banner is loaded (Load or Show) and not destroyed.</summary>
            public static bool isLoaded
            {
                get { return loaded; }
            }

            /// <summary>Stand-in record: the banner is on screen.</summary>
            public static bool isShowing
            {
                get { return showing; }
            }

            /// <summary>Stand-in record: the placement of the last shown banner.</summary>
            public static string placementId
            {
                get { return placement; }
            }

            public static void Load(string placementId)
            {
                loaded = true;
                placement = placementId;
            }

            public static void Show(string placementId)
            {
                loaded = true;
                showing = true;
                placement = placementId;
            }

            public static void Hide(bool destroy = false)
            {
                showing = false;
                if (destroy) loaded = false;
            }

            internal static void ResetStandIn()
            {
                loaded = false;
                showing = false;
                placement = null;
            }
        }
    }
}
