// Stand-in for the Unity engine's ad service (UnityEngine.Advertisements): no ad network; an ad is
// always ready and reports at once the result held in Result.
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
        /// <summary>What every shown ad reports: watched to the end unless a test sets another.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(Result);
    }
}
