// Stand-in for the analytics SDK the scripts name as Facebook.Unity: FB.Init, FB.ActivateApp and
// FB.LogAppEvent, which records each event in FB.LoggedEvents.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>One logged app event.</summary>
    public class LoggedEvent
    {
        public string Name;
        public Dictionary<string, object> Parameters;
    }

    public static class FB
    {
        static bool initialized;

        /// <summary>Stand-in record: every LogAppEvent call, in order.</summary>
        public static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

        static FB()
        {
            Engine.OnReset(() =>
            {
                initialized = false;
                LoggedEvents.Clear();
            });
        }

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        /// <summary>Initialises at once and calls onInitComplete.</summary>
        public static void Init(Action onInitComplete)
        {
            initialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>Only checks that Init came first: there is no app install to report here.</summary>
        public static void ActivateApp()
        {
            if (!initialized) throw new NullReferenceException("FB.Init has not run");
        }

        /// <summary>Records the event's name and parameters (the game sums no values).</summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            if (!initialized) throw new NullReferenceException("FB.Init has not run");
            LoggedEvents.Add(new LoggedEvent
            {
                Name = logEvent,
                Parameters = parameters == null ? null : new Dictionary<string, object>(parameters)
            });
        }
    }
}
