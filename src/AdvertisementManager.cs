/*
 * Wraps two ad networks, AdColony and Unity Ads, behind static calls. Initialize runs once: it
 * sets AdColony to landscape with one zone, hooks the AdColony callbacks and starts Unity Ads in
 * test mode when DataManager.IsDev is set. RequestAdColonyInterstitial asks for an AdColony ad,
 * and the request callback stores it in _AdColonyAd. PlayAd shows that ad if one is stored, or
 * else a Unity ad if one is ready. Both paths end in the shared static delegates, so callers
 * assign them before calling PlayAd.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AdColony;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdvertisementManager {

	/// <summary>
	/// Invoked only for a successful AdColony reward or a Unity ad watched to the end.
	/// </summary>
	public delegate void AdRewardDelegate ();
	public static AdRewardDelegate _AdRewardDelegate;

	/// <summary>
	/// Invoked after an AdColony ad closes, or after any Unity ad result, including skipped and
	/// failed.
	/// </summary>
	public delegate void AdFinishDelegate ();
	public static AdFinishDelegate _AdFinishDelegate;

	private static bool _isInitialized;

	private static string _adColonyAppID = "YOUR_ADCOLONY_APP_ID";
	private static string _adColonyZoneID = "YOUR_ADCOLONY_ZONE_ID";
	private static string _unityAdsGameID = "YOUR_UNITY_ADS_GAME_ID";

	private static InterstitialAd _AdColonyAd;

	/// <summary>
	/// 광고 초기화
	/// </summary>
	public static void Initialize () {

		// The guard keeps the callbacks from being subscribed twice, which would invoke each
		// delegate once per subscription.
		if (_isInitialized == false) {
			_isInitialized = true;

			Debug.Log ("Initializing AdColony");
			AppOptions _AppOptions = new AppOptions ();
			_AppOptions.AdOrientation = AdOrientationType.AdColonyOrientationLandscape;
			Ads.Configure (_adColonyAppID, _AppOptions, new string[] { _adColonyZoneID });
			RegisterForAdsCallbacks ();

			Debug.Log ("Initializing UnityAds");
			Advertisement.Initialize (_unityAdsGameID, DataManager.IsDev);
		}
	}

	/// <summary>
	/// AdColony 콜백 연결
	/// </summary>
	private static void RegisterForAdsCallbacks () {

		Ads.OnRequestInterstitialFailed += delegate {
			Debug.Log ("OnRequestInterstitialFailed");
		};

		Ads.OnRequestInterstitial += delegate ( InterstitialAd obj ) {
			Debug.Log ("OnRequestInterstitial");
			// IsAdsAvailable and PlayAd treat any non-null value here as AdColony being ready.
			_AdColonyAd = obj;
		};

		Ads.OnExpiring += delegate ( InterstitialAd obj ) {
			Debug.Log ("OnExpiring");
		};

		Ads.OnRewardGranted += delegate ( string zoneID, bool isSuccess, string name, int amount ) {
			Debug.Log ("OnRewardGranted: " + isSuccess);

			if (isSuccess) {
				if (_AdRewardDelegate != null) {
					_AdRewardDelegate ();
				}
			}
		};

		Ads.OnClosed += delegate ( InterstitialAd obj ) {
			Debug.Log ("OnClosed");
			if (_AdFinishDelegate != null) {
				_AdFinishDelegate ();
			}
		};
	}

	/// <summary>
	/// 광고 불러오기
	/// </summary>
	public static void RequestAdColonyInterstitial () {
		Ads.RequestInterstitialAd (_adColonyZoneID, null);
	}

	/// <summary>
	/// 광고 재생 가능 체크
	/// </summary>
	public static bool IsAdsAvailable {
		get {

			if (_AdColonyAd == null) {
				Debug.LogWarning ("AdColony not Ready!");
			}
			if (Advertisement.IsReady () == false) {
				Debug.LogWarning ("UnityAds not Ready!");
			}   
			
			return _AdColonyAd != null || Advertisement.IsReady ();
		}
	}

	/// <summary>
	/// 광고 재생
	/// </summary>
	public static void PlayAd () {

		// AdColony wins whenever an ad is stored, so Unity Ads plays only as a fallback.
		if (_AdColonyAd != null) {
			Ads.ShowAd (_AdColonyAd);
			Debug.Log ("Play AdColony Video");
		}
		else if (Advertisement.IsReady ()) {
			ShowRewardedAd ();
			Debug.Log ("Play UnityAds Video");
		}
		else {
			Debug.LogWarning ("Video Not Available");
		}
	}

	/// <summary>
	/// 유니티 광고 재생
	/// </summary>
	private static void ShowRewardedAd () {

		if (Advertisement.IsReady ()) {
			ShowOptions _UnityAdOption = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show (_UnityAdOption);
		}
	}

	/// <summary>
	/// 유니티 광고 끝난 후 동작
	/// </summary>
	private static void HandleShowResult ( ShowResult result ) {

		switch (result) {
		case ShowResult.Finished:

			if (_AdRewardDelegate != null) {
				_AdRewardDelegate ();
			}

			Debug.Log ("UnityAds Finished");
			break;
		case ShowResult.Skipped:
			Debug.Log ("UnityAds Skipped");
			break;
		case ShowResult.Failed:
			Debug.LogWarning ("UnityAds Failed");
			break;
		default:
			break;
		}

		// Runs after the switch for every result, so listeners get the reward call before the
		// finish call.
		if (_AdFinishDelegate != null) {
			_AdFinishDelegate ();
		}
	}
}
