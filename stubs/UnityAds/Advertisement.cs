// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever ready and a show answers Failed.
// Only a test's own call (TestReady) may make an ad ready and finish.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public string gamerSid;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Test hook: while set, an ad is ready and a show answers Finished.</summary>
        public static bool TestReady;
        public static void Initialize(string gameId) { }
        public static bool IsReady(string placementId) { return TestReady; }
        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(TestReady ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
