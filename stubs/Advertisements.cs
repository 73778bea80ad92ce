// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: a plain stand-in. It is
// supported and ready once initialised; Show reports the ad watched to the end on the next frame.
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
        private static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            EngineLoop.Later(() =>
            {
                if (options != null && options.resultCallback != null)
                    options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
            });
        }
    }
}
