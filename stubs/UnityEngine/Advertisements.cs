// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever filled, so IsReady answers false.
// Shown lists the placements the game asked to show, for the host to observe.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static readonly List<string> Shown = new List<string>();
        public static void Initialize(string gameId) { }
        public static bool IsReady(string placementId) { return false; }
        public static void Show(string placementId, ShowOptions showOptions) { Shown.Add(placementId); }
    }
}
