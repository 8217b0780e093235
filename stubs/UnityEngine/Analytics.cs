// Stand-in for the analytics service: each custom event is recorded, with its parameters, and
// printed; nothing is sent anywhere. Not the service: written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>The events sent so far, in order.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> Events = new List<(string, IDictionary<string, object>)>();

        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add((customEventName, eventData));
            Console.WriteLine("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => $"{p.Key}={p.Value}"))));
            return AnalyticsResult.Ok;
        }
    }
}
