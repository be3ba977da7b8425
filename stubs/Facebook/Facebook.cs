// Stand-in for the Facebook SDK (Facebook.Unity) as the game uses it for analytics: FB.Init,
// FB.ActivateApp and FB.LogAppEvent, which records each event in FB.LoggedEvents.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>One logged app event.</summary>
    public class LoggedEvent
    {
        public string Name;
        public float? Value;
        public Dictionary<string, object> Parameters;

        public override string ToString()
        {
            var s = Name;
            if (Value.HasValue) s += " " + Value.Value;
            if (Parameters != null)
                foreach (var pair in Parameters) s += " " + pair.Key + "=" + pair.Value;
            return s;
        }
    }

    public static class FB
    {
        static bool initialized;
        static bool activated;

        /// <summary>Stand-in record: every LogAppEvent call, in order.</summary>
        public static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

        static FB()
        {
            Engine.OnReset(() =>
            {
                initialized = false;
                activated = false;
                LoggedEvents.Clear();
            });
        }

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        /// <summary>Stand-in record: ActivateApp was called.</summary>
        public static bool IsActivated
        {
            get { return activated; }
        }

        /// <summary>Initialises at once and calls onInitComplete.</summary>
        public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null, string authResponse = null)
        {
            initialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            if (!initialized) throw new NullReferenceException("Facebook object is not yet loaded. Did you call FB.Init() ?");
            activated = true;
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            if (!initialized) throw new NullReferenceException("Facebook object is not yet loaded. Did you call FB.Init() ?");
            LoggedEvents.Add(new LoggedEvent
            {
                Name = logEvent,
                Value = valueToSum,
                Parameters = parameters == null ? null : new Dictionary<string, object>(parameters)
            });
        }
    }
}
