// Stand-in for Unity Ads (an ad service): Show answers at once with the result it holds (Finished unless a test sets another).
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
        public static ShowResult result = ShowResult.Finished;
        public static bool IsReady(string placementId) { return true; }
        public static void Show(string placementId, ShowOptions options) { options?.resultCallback?.Invoke(result); }
    }
}
