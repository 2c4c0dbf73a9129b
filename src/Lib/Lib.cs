using System;

namespace Lib
{
    /// <summary>
    /// Android store and ad network identifiers; each value must match the one registered with that
    /// service.
    /// </summary>
    public class Android
    {
        /// <summary>
        /// This is the Android AppID of the game which could be checked in Google Play Developer Console.
        /// </summary>

        public const string _appID                  = "com.prilalix.jamesbomb";

        /// <summary>
        /// These are the AdColony V4VC and Interstitial ZoneIDs of the game which could be checked in adcolony.com.
        /// </summary>
        public const string _adColonyAppID      = "YOUR_ADCOLONY_APP_ID";
        /// <summary>
        /// Both zone IDs must belong to the app given in _adColonyAppID.
        /// </summary>
        public const string _adColonyV4VCZoneID     = "YOUR_ADCOLONY_V4VC_ZONE_ID";
        public const string _adColonyInterstitialZoneID  = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";

        /// <summary>
        /// This is the Unity Ads GameID of the game which could be checked in unity cloud.
        /// </summary>
        public const string _unityAdsGameID     = "YOUR_UNITY_ADS_GAME_ID";

        /// <summary>
        /// These are the AdMob UnitIDs of the game which could be checked in AdMob.
        /// </summary>
        public const string _admobClassicID     = "YOUR_ADMOB_CLASSIC_UNIT_ID";
        /// <summary>
        /// The challenge mode uses its own ad unit, separate from the classic unit.
        /// </summary>
        public const string _admobChallengeID   = "YOUR_ADMOB_CHALLENGE_UNIT_ID";
    }

    public class Str
    {
        /// <summary>
        /// This is the characters of the randomID for userinfo.
        /// </summary>
        public const string _chars = "1234567890qwertyuiopasdfghjklzxcvbnm";

        /// <summary>
        /// This is the game version.
        /// </summary>
        public const string _version = "1.23";

        /// <summary>
        /// This is the game copyright.
        /// </summary>
        public const string _copyright = "Copyright (c) 2017 PrilaLix Co., Ltd & GarneTix GmbH. ALL RIGHT RESERVED.";

        /// <summary>
        /// This is CustomerService URL link.
        /// </summary>
        public const string _customerService = "http://support.garnetix.example/jamesbombcs.php?";

        /// <summary>
        /// Address of JamesBomb facebook page.
        /// </summary>
        public const string _facebook = "https://www.facebook.com/YOUR_FACEBOOK_PAGE";

        /// <summary>
        /// Image address of a promotional poster.
        /// </summary>
        public const string _imgLink = "https://lh3.googleusercontent.com/YOUR_IMAGE_ID=w300-rw";

        /// <summary>
        /// These are the ProductIDs of products set in Google Play Developer Center.
        /// </summary>
        public const string _25BricksPack               = "com.prilalix.jamesbomb.25brickspack";
        /// <summary>
        /// Every product ID carries the _appID prefix, so a store purchase only matches when this
        /// text is identical to the product configured in the store.
        /// </summary>
        public const string _125BricksPack              = "com.prilalix.jamesbomb.125brickspack";
        public const string _500BricksPack              = "com.prilalix.jamesbomb.500brickspack";
        public const string _1250BricksPack             = "com.prilalix.jamesbomb.1250brickspack";
        public const string _2500BricksPack             = "com.prilalix.jamesbomb.2500brickspack";

        /// <summary>
        /// Coin packs follow the same naming rule as the bricks packs: _appID + "." + amount +
        /// "coinpack".
        /// </summary>
        public const string _1000CoinPack               = "com.prilalix.jamesbomb.1000coinpack";
        public const string _5000CoinPack               = "com.prilalix.jamesbomb.5000coinpack";
        public const string _20000CoinPack              = "com.prilalix.jamesbomb.20000coinpack";
        public const string _50000CoinPack              = "com.prilalix.jamesbomb.50000coinpack";
        public const string _100000CoinPack             = "com.prilalix.jamesbomb.100000coinpack";

        /// <summary>
        /// Heart and key products are individual items rather than currency packs, but they use the
        /// same ID prefix.
        /// </summary>
        public const string _requestHeart               = "com.prilalix.jamesbomb.requestheart";
        public const string _infiniteHeart              = "com.prilalix.jamesbomb.infiniteheart";
        public const string _1heart                     = "com.prilalix.jamesbomb.1heart";
        public const string _5heart                     = "com.prilalix.jamesbomb.5heart";

        public const string _1key                       = "com.prilalix.jamesbomb.1key";

        /// <summary>
        /// Deluxe card packs use the same naming rule, for example 1 pack becomes
        /// "com.prilalix.jamesbomb.1deluxecardpack".
        /// </summary>
        public const string _1DeluxeCardPack            = "com.prilalix.jamesbomb.1deluxecardpack";
        public const string _5DeluxeCardPack            = "com.prilalix.jamesbomb.5deluxecardpack";
    }

    /// <summary>
    /// Endpoints for two alternative game servers; Enum.ServerDeveloper names the same two, Talnerix and
    /// Solravio.
    /// </summary>
    public class Server
    {
        public class Talnerix
        {
            /// <summary>
            /// Every Talnerix endpoint is built as _url + _apiVersion + path, so changing this constant
            /// moves all of them to a new API version at once.
            /// </summary>
            public const string _apiVersion             = "v1_0";
            public const string _url                    = "http://api.jamesbomb.garnetix.example/api/";

            /// <summary>
            /// GetTimestamp is the only Talnerix endpoint without a trailing "?", so query parameters
            /// must not be appended to it.
            /// </summary>
            public const string _GetTimestamp           = _url + _apiVersion + "/GetTimestamp.json";

            /// <summary>
            /// The trailing "?" lets callers append the query string directly; adding another "?"
            /// would produce a malformed URL.
            /// </summary>
            public const string _register               = _url + _apiVersion + "/account/Register.json?";
            public const string _updateNickname         = _url + _apiVersion + "/account/UpdateNickname.json?";
            public const string _updateFacebookID       = _url + _apiVersion + "/account/UpdateFacebookId.json?";
            public const string _updateScore            = _url + _apiVersion + "/ranking/UpdateScore.json?";

            public const string _getHighLeaderboard     = _url + _apiVersion + "/ranking/GetHighScoreBoard.json?";
            public const string _getTotalLeaderboard    = _url + _apiVersion + "/ranking/GetTotalScoreBoard.json?";

            public const string _getAvailableRewards    = _url + _apiVersion + "/account/GetAvailableRewards.json?";
            public const string _getReward              = _url + _apiVersion + "/account/GetReward.json?";

            public const string _getBricksBalance       = _url + _apiVersion + "/billing/GetBricksBalance.json?";
            public const string _doHardPurchase         = _url + _apiVersion + "/billing/DoHardPurchase.json?";
            public const string _doSoftPurchase         = _url + _apiVersion + "/billing/DoSoftPurchase.json?";
        }
        public class Solravio
        {
            public const string _commonURL              = "http://api.garnetix.example";

            /// <summary>
            /// Each endpoint here ends in "?" so query parameters can be appended straight after
            /// it; _getTime, _getRewardList and _getDailyRewardList take none and have no "?".
            /// </summary>
            public const string _register               = _commonURL + "/Register.php?";
            public const string _updateUser             = _commonURL + "/UpdateUser.php?";
            public const string _getUser                = _commonURL + "/GetUser.php?";
            public const string _checkDupID             = _commonURL + "/ChDup.php?";
            public const string _getTime                = _commonURL + "/GetTime.php";
            public const string _getRanking             = _commonURL + "/GetUserLeaderBoard.php?";
            public const string _getRewardList          = _commonURL + "/GetRewardList.php";
            public const string _checkReward            = _commonURL + "/CheckReward.php?";
            public const string _updateReward           = _commonURL + "/UpdateReward.php?";
            public const string _updateScore            = _commonURL + "/UploadScore.php?";
            public const string _getBricksBalance       = _commonURL + "/GetBricks.php?";

            public const string _doHardPurchase         = _commonURL + "/HardPurchase.php?";
            public const string _doSoftPurchase         = _commonURL + "/SoftPurchase.php?";
            public const string _updateLog              = _commonURL + "/Log.php?";

            public const string _getCoupon              = _commonURL + "/GetCouponItem.php?";

            public const string _getDailyRewardList     = _commonURL + "/GetDailyRewardList.php";
            public const string _getDailyReward         = _commonURL + "/GetDailyReward.php?";

            public const string _getTimeRestrictedItem  = _commonURL + "/GetTimeRestrictedItem.php?";

            public const string _saveData               = _commonURL + "/SaveData.php?";
            public const string _getSavedData           = _commonURL + "/GetSavedData.php?";

            /// <summary>
            /// Interval in seconds between ranking requests against this server.
            /// </summary>
            public const float _getRankingTime          = 10.0f;
            /// <summary>
            /// Interval in seconds between log uploads to _updateLog.
            /// </summary>
            public const float _updateLogTime           = 60.0f;
        }
    }

    /// <summary>
    /// ServerDeveloper values match the Server.Talnerix and Server.Solravio class names, so renaming one side
    /// breaks that pairing.
    /// </summary>
    public class Enum
    {
        public enum BuildMode
        {
            Alpha,
            Beta,
            Release,
            Exhibition,
            Development,
            Test,
            V1_Google
        }

        public enum ServerDeveloper
        {
            Talnerix,
            Solravio
        }

        /// <summary>
        /// Scene numbers handed to the scene loaders, which take an int; the values are Scn's.
        /// </summary>
        public class SceneNum
        {
            public const int MainMenu   = Scn._01Title;
            public const int Store      = Scn._08Store;
        }

        /// <summary>
        /// Button indices of the popups' Button(int): 1 is Yes, 0 is No, and closing a popup is No.
        /// </summary>
        public class PopUpButton
        {
            public const int No         = 0;
            public const int Close      = 0;
        }

        /// <summary>
        /// Clip indices for PlayClip(int, float); Other1 is the button click (Aud._buttonIndex).
        /// </summary>
        public class AudioClipList
        {
            public const int Other1     = Aud._buttonIndex;
        }

        /// <summary>
        /// Card count of a pack (_cardAmount is 1 or 5).
        /// </summary>
        public class CardPackCardAmount
        {
            public const int Single     = 1;
        }

        /// <summary>
        /// Currency of a card pack (_currencyType); the values are the reward types, 0 coin and 12 brick.
        /// </summary>
        public enum Currency
        {
            Coin    = 0,
            Brick   = 12
        }

        /// <summary>
        /// Slots of Achievement._achievementInfoArray, as Util.Achievements.Achievement fills them.
        /// </summary>
        public enum AchievementInfo
        {
            AchievementNo       = 0,
            RewardType          = 3,
            RewardAmount        = 4,
            ReachedAchievement  = 5,
            State               = 7
        }

        /// <summary>
        /// Values of the State slot: 0 not done yet, 1 done, 2 reward received.
        /// </summary>
        public enum AchievementState
        {
            Done    = 1,
            Got     = 2
        }
    }
}
