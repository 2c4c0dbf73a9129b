/*
 * Declares the option enums and the IAds interface for an AdColony ad wrapper, covering user
 * metadata, ad orientation, zone and in-app-purchase engagement kinds, and publisher-service
 * notification and status values. IAds groups configuring the SDK with an app id, options and any
 * number of zone ids, requesting, showing, cancelling and destroying interstitial ads, reading
 * zones, the SDK version and user id, sending custom messages and logging in-app purchases.
 */
namespace AdColony
{
    /// <summary>
    /// Unknown is the first member of each metadata enum, so a default or zero value of these types
    /// reads as Unknown.
    /// </summary>
    public enum AdMetadataEducationLevelType
    {
        Unknown,
        GradeSchool,
        SomeHighSchool,
        HighSchool,
        SomeCollege,
        AssociateDegree,
        BachelorDegree,
        GraduateDegree
    }
    
    public enum AdMetadataGenderType
    {
        Unknown,
        Male,
        Female
    }
    
    public enum AdMetadataMaritalStatusType
    {
        Unknown,
        Single,
        Married
    }
    
    public enum AdOrientationType
    {
        AdColonyOrientationPortrait,
        AdColonyOrientationLandscape,
        AdColonyOrientationAll
    }
    
    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative
    }
    
    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard,
        AdColonyIAPEngagementOverlay
    }

    public interface IAds {
        void Configure(string appId, AppOptions options, params string[] zoneIds);
        string GetSDKVersion();
        void RequestInterstitialAd(string zoneId, AdOptions adOptions);
        Zone GetZone(string zoneId);
        string GetUserID();
        void SetAppOptions(AppOptions options);
        AppOptions GetAppOptions();
        void SendCustomMessage(string type, string content);
        void LogInAppPurchase(string transactionId, string productId, int purchasePriceMicro, string currencyCode);
        void ShowAd(InterstitialAd ad);
        void CancelAd(InterstitialAd ad);
        void DestroyAd(string id);
    }
    
    /// <summary>
    /// Values are distinct bits, so Toast | Modal gives 3 and means both; None (0) means no flag is
    /// set.
    /// </summary>
    [System.FlagsAttribute]
    public enum PubServicesNotificationType
    {
        None = 0,
        Toast = 1,
        Modal = 2
    }
    
    /// <summary>
    /// Each value is its own bit, so Badge | Sound | Alert gives 7 and means all three.
    /// </summary>
    [System.FlagsAttribute]
    public enum PubServicesPushNotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }
    
    public enum PubServicesStatusType
    {
        Unknown,
        Unavailable,
        Connecting,
        Available,
        Invisible,
        Maintenance,
        Disabled,
        Banned
    }

}
