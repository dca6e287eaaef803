// Ad stand-in for the video ad network's plug-in (the ad network is not rebuilt): it offers an ad for the zone
// and ends it completed and rewarded, unless a test's own call asks for no ad, an error or no network.
using System;

namespace TapsellSDK
{
    public class TapsellAd
    {
        public string adId, zoneId;
    }

    public class TapsellAdFinishedResult
    {
        public string adId, zoneId;
        public bool completed, rewarded;
    }

    public class TapsellError
    {
        public string error;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_UNLOCKED = 3;
        public bool backDisabled, immersiveMode, showDialog;
        public int rotationMode;
    }

    public static class Tapsell
    {
        static Action<TapsellAdFinishedResult> rewardListener;
        static string answer;

        // only a test calls this: "noAd", "error", "noNetwork", or null for an ad
        public static void setTestAnswer(string testAnswer) => answer = testAnswer;

        public static void initialize(string appKey) { }
        public static string getVersion() => "stand-in";
        public static void setDebugMode(bool debug) { }
        public static void setPermissionHandlerConfig(int config) { }
        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) => rewardListener = listener;

        /// <summary>
        /// Answers before returning and ignores cached and onExpiring; the SDK answers only after
        /// its network request.
        /// </summary>
        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring)
        {
            if (answer == "noAd") onNoAdAvailable(zoneId);
            else if (answer == "error") onError(new TapsellError { error = "ad error" });
            else if (answer == "noNetwork") onNoNetwork(zoneId);
            else onAdAvailable(new TapsellAd { adId = Guid.NewGuid().ToString("N"), zoneId = zoneId });
        }

        public static void showAd(TapsellAd ad, TapsellShowOptions options) =>
            rewardListener?.Invoke(new TapsellAdFinishedResult { adId = ad.adId, zoneId = ad.zoneId, completed = true, rewarded = true });
    }
}
