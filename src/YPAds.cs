/*
 * Wraps the AnyThink rewarded-video API: loadRewardedVideo registers one listener and requests an
 * ad, and the listener shows the ad as soon as it loads. Reward and close callbacks are passed on
 * as the onVideoComplete and onVideoClose Unity events that other scripts subscribe to.
 */
using AnyThinkAds.Api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;


public class YPAds : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		ATSDKAPI.initSDK("YOUR_APP_ID", "YOUR_APP_KEY");
	
	}


	public UnityEvent onVideoReady;
	public UnityEvent onVideoComplete;
	public UnityEvent onVideoClose;

	/// <summary>
	/// Created on the first load and kept, so the SDK is given a listener only once.
	/// </summary>
	private ATCallbackListener callbackListener;
	string mPlacementId_rewardvideo_all = "YOUR_PLACEMENT_ID";

	public void ShowRewardedVideo()
	{
		Debug.Log("Developer show video....");
		Dictionary<string, string> extra = new Dictionary<string, string>();
		//广告场景设置（选填）
		//广告场景是您为了区分广告展示的具体场景，例如变身，通关，商城，签到，每日任务等，
		//可在广告加载/展示时，通过展示代码传入该值，然后“广告平台-效果数据支持”可以为您
		//提供“分场景”观察广告数据的能力，以指导您做游戏优化（备注：2020年5月18日0点以后创建
		//的应用可用，之前创建的应用不支持）
		//该参数可以不传，但是建议您根据实际场景填写并利用此能力进行优化。
		//场景ID是标识场景的唯一ID，需要您在“广告平台 - 广告管理- 广告场景”页面创建。
		//场景名是我们为了方便您理解此参数的业务含义，在web上创建场景时填写的备注名，SDK并不会用到。
		//场景名和场景ID需要您统一确认后，填写场景ID这个值。
		extra.Add("Scenario", ""); //第一个参数为固定值，前台标识激励视频场景ID。第二个为填写的场景ID值
		// Shows the ad loaded under the same placement id used by loadRewardedVideo.
		ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all, extra);
	}


	public void loadRewardedVideo()
	{
		if (callbackListener == null)
		{
			callbackListener = new ATCallbackListener(this);
			Debug.Log("Developer init video....placementId:" + mPlacementId_rewardvideo_all);
			ATRewardedVideo.Instance.setListener(callbackListener);
		}

		// Fresh per-load extras sent with the request for this placement.
		Dictionary<string, string> localExtra = new Dictionary<string, string>();
		localExtra.Add("UserId", "test_user_id");
		localExtra.Add("UserExtraData", "test_user_extra_data");
		ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, localExtra);

	}



	/// <summary>
	/// Forwards SDK callbacks to the owning YPAds, which it holds from construction.
	/// </summary>
	class ATCallbackListener : ATRewardedVideoListener
	{
		YPAds yPAds;
		public ATCallbackListener(YPAds value)
		{
			yPAds = value;
		}

		/// <summary>
		/// Loading straight into showing means each load request plays an ad once it arrives.
		/// </summary>
		public void onRewardedVideoAdLoaded(string placementId)
		{
			yPAds.ShowRewardedVideo();
			Debug.Log("Developer onRewardedVideoAdLoaded------");
		}

		/// <summary>
		/// Load and play failures only write to the log and raise no Unity event.
		/// </summary>
		public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
		{
			Debug.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
		}

		public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
		{
			Debug.Log("Developer onRewardedVideoAdPlayStart------");
		}


		public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
		{
			Debug.Log("Developer onRewardedVideoAdPlayEnd------");
		}

		public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
		{
			Debug.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
		}

		/// <summary>
		/// Raised on every close, whether or not isReward is true.
		/// </summary>
		public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
		{
			yPAds.onVideoClose.Invoke();
			Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward);
		}

		public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
		{
			Debug.Log("Developer onRewardVideoAdPlayClicked------");
		}

		/// <summary>
		/// The reward signal, separate from closing; callers hand out rewards from onVideoComplete.
		/// </summary>
		public void onReward(string placementId, ATCallbackInfo callbackInfo)
		{
			yPAds.onVideoComplete.Invoke();
			Debug.Log("Developer onReward------");
		}
	}


}
