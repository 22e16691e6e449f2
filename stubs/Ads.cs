// Stand-ins for the two ad SDKs (UnityEngine.Advertisements and the admob plug-in): no network and no ads,
// only what was asked of them. Whether a video is ready and how a shown one ends are the ad network's and
// the viewer's, so the host sets them; until set, no video is ready and a shown one ends Failed.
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
        public static string gameId;
        public static bool ready;
        public static ShowResult result = ShowResult.Failed;
        /// <summary>The zones of the videos shown, in order.</summary>
        public static List<string> shown = new List<string>();

        public static void Initialize(string id) { gameId = id; }
        public static bool IsReady() { return ready; }
        public static void Show(string zone) { shown.Add(zone); }

        public static void Show(string zone, ShowOptions options)
        {
            Show(zone);
            options.resultCallback(ready ? result : ShowResult.Failed);
        }
    }
}

namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static Admob instance = new Admob();
        public string bannerId, interstitialId, banner;
        public bool interstitialLoaded;
        public int interstitialsShown;

        public static Admob Instance() { return instance; }

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) { banner = instanceName; }
        public void loadInterstitial() { interstitialLoaded = true; }
        public bool isInterstitialReady() { return interstitialLoaded; }

        public void showInterstitial()
        {
            if (!interstitialLoaded) return;
            interstitialLoaded = false;
            interstitialsShown++;
        }
    }
}
