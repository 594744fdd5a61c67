// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; Show logs the placement and
// reports the ad as finished through ShowOptions.resultCallback.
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
        public static bool IsReady(string placementId = null) => true;
        public static void Show(string placementId, ShowOptions options = null)
        {
            Debug.Log("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
