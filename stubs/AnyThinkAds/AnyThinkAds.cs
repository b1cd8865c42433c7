// Stand-in of the AnyThinkAds rewarded-video SDK (an ad service, not the SDK): every ad loads and plays in full;
// callbacks come on later frames, one a frame, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public static class ATSDKAPI
    {
        /// <summary>
        /// This stub only logs the app id and ignores the key, whereas the real SDK initializes
        /// itself with both.
        /// </summary>
        public static void initSDK(string appId, string appKey) => Debug.Log("AnyThinkAds stand-in: initSDK " + appId);
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener value) => listener = value;

        /// <summary>
        /// Loading never fails here, whereas the real SDK can report a failed load through its
        /// listener.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra) =>
            Later(() => listener?.onRewardedVideoAdLoaded(placementId));

        public void showAd(string placementId, Dictionary<string, string> extra)
        {
            var info = new ATCallbackInfo();
            Later(() => listener?.onRewardedVideoAdPlayStart(placementId, info));
            Later(() => listener?.onReward(placementId, info));
            Later(() => listener?.onRewardedVideoAdPlayEnd(placementId, info));
            Later(() => listener?.onRewardedVideoAdPlayClosed(placementId, true, info));
        }

        static void Later(Action callback)
        {
            if (!Dispatcher.instance) Dispatcher.instance = new GameObject("AnyThinkAds").AddComponent<Dispatcher>();
            Dispatcher.instance.queue.Enqueue(callback);
        }

        class Dispatcher : MonoBehaviour
        {
            internal static Dispatcher instance;
            internal readonly Queue<Action> queue = new Queue<Action>();
            void Awake() => DontDestroyOnLoad(this);
            void Update()
            {
                if (queue.Count > 0) queue.Dequeue()();
            }
        }
    }
}
