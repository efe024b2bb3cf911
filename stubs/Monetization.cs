// Stand-in for Unity Ads (UnityEngine.Monetization): no ad network and no video here. Offline no
// placement is ready. Showing an ad reports on the next frame how the viewer ended it: Finished, unless
// the start or a test set another result for the next one.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowAdCallbacks
    {
        public System.Action<ShowResult> finishCallback;
    }

    public class PlacementContent
    {
        internal string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdCallbacks callbacks)
        {
            ShowResult result = Monetization.nextResult;
            Monetization.nextResult = ShowResult.Finished;
            Engine.After(0, () =>
            {
                System.Console.WriteLine($"[unity ads] {placementId}: {result}");
                callbacks.finishCallback?.Invoke(result);
            });
        }
    }

    public static class Monetization
    {
        /// <summary>How the next video ends; it goes back to Finished once shown.</summary>
        public static ShowResult nextResult = ShowResult.Finished;
        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode) { }
        /// <summary>Offline no placement is ready, and there is no content.</summary>
        public static PlacementContent GetPlacementContent(string placementId) =>
            Application.internetReachability == NetworkReachability.NotReachable ? null : new ShowAdPlacementContent { placementId = placementId };
    }
}
