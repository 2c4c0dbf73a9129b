//	Define the iOS Infomation
namespace Lib {
	/// <summary>
	/// String identifiers for the iOS app and its ad services, one per service or ad unit. Being
	/// const, each is compiled into its callers, so a change here needs those callers rebuilt.
	/// </summary>
	public class iOS {
		public const		string		_appID						= "YOUR_APPSTORE_APP_ID";
		public const		string		_adColonyAppID				= "YOUR_ADCOLONY_APP_ID";
		public const		string		_adColonyV4VCZoneID			= "YOUR_ADCOLONY_V4VC_ZONE_ID";
		public const		string		_adColonyInterstitialZoneID	= "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
		public const		string		_unityAdsGameID				= "YOUR_UNITY_ADS_GAME_ID";
		public const		string		_admobClassicID				= "YOUR_ADMOB_CLASSIC_UNIT_ID";
		public const		string		_admobChallengeID			= "YOUR_ADMOB_CHALLENGE_UNIT_ID";
	}
}
