// Stand-in for Unity Ads, an ad service that is not rebuilt here: a video is ready once the service
// is initialised, and showing one prints it and reports it finished. Only a test may hold back one
// placement or have the viewer skip.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static bool isInitialized;

        public static void Initialize(string gameId)
        {
            Console.WriteLine("Unity Ads: initialised for " + gameId);
            isInitialized = true;
        }

        public static string notLoaded;
        public static ShowResult viewerResult = ShowResult.Finished;

        public static bool IsReady(string placementId = null) => isInitialized && (placementId == null || placementId != notLoaded);

        public static void Show() => Show(null);
        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: video plays" + (placementId == null ? "" : $" ({placementId})"));
            options?.resultCallback?.Invoke(viewerResult);
        }
    }
}
