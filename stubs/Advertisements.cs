// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not here: nothing is
// fetched; Show logs what it would show and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // host: whether an ad is loaded; the start or a test may clear it.
        public static bool ready = true;

        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
