// Stand-in for the rewarded-ads service: no ad is fetched or shown. The host (or a test) chooses
// whether an ad is ready and how the player ends it; Show answers through ShowOptions.resultCallback
// at once. Not the service: written from what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Host side: whether an ad is ready (true by default).</summary>
        public static bool Ready = true;
        /// <summary>Host side: how the player ends the next ads (Finished by default).</summary>
        public static ShowResult NextResult = ShowResult.Finished;
        /// <summary>Placements shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static bool IsReady() => Ready;
        public static bool IsReady(string placementId) => Ready;
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            Shown.Add(placementId);
            Console.WriteLine($"Ad shown: {placementId} -> {NextResult}");
            options?.resultCallback?.Invoke(NextResult);
        }

        internal static void Reset() { Ready = true; NextResult = ShowResult.Finished; Shown.Clear(); }
    }
}
