// Stand-in for the Unity Ads service: no ad service, only shows that print what they do and hand a result on.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public static class Advertisement
    {
        internal static string gameId;

        /// <summary>Set by a test's own call: the result of the next ad shown.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Console.WriteLine($"UnityAds: initialised {gameId}, test mode {testMode}");
        }

        public static bool IsReady() => !string.IsNullOrEmpty(gameId);

        /// <summary>Shows a placement (null: the default one) and hands its result to the callback.</summary>
        public static void Show(string placementId = null, Action<string> resultCallback = null)
        {
            var result = IsReady() ? NextResult : ShowResult.Failed;
            NextResult = ShowResult.Finished;
            Console.WriteLine($"UnityAds: {placementId ?? "default"} ad {result}");
            resultCallback?.Invoke(result.ToString());
        }
    }
}
