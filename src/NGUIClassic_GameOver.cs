/*
 * Runs the classic-mode game-over screen. Start may show an interstitial, fills the level label
 * and the score and coin panels, picks one follow-up popup (tutorial, earned keys or rate-us),
 * decides which of the share and ad buttons to show, reports the run to analytics and fades in.
 * Child button components call Button and ExtraButton; play-again first confirms an infinite-heart
 * period against server time through the server manager chosen by DataManager.ServerDeveloper,
 * then starts a new run or leads to the store. Ad callbacks arrive through AdvertisementManager's
 * static delegates while this object is enabled.
 */
using System;
using System.Collections;
using UnityEngine;
using Lib;
using static Lib.Enum;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUIClassic_GameOver : MonoBehaviour
{
    //< Public field
    public int _score;
    public int _coin;
    public float _playTime;

    //< Private field
    private bool _isActive;
    private UIWidget _Widget;
    private Collider _Collider;

    private NGUIClassic_GameOver_Score _Score;
    private NGUIClassic_GameOver_Coin _Coin;
    private NGUIClassic_GameOver_Button _ShareButton;
    private NGUIClassic_GameOver_Button _AdsButton;
    /// <summary>
    /// Guards Share so that only one screenshot-and-share sequence runs at a time.
    /// </summary>
    private bool _isUploading;

    //< Awake, Start, OnEnable, OnDisable
    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
        _Score = transform.Find("scoreBoard_Widget/score_Container").GetComponent<NGUIClassic_GameOver_Score>();
        _Coin = transform.Find("scoreBoard_Widget/coin_Container").GetComponent<NGUIClassic_GameOver_Coin>();
        _ShareButton = transform.Find("scoreBoard_Widget/share_Button").GetComponent<NGUIClassic_GameOver_Button>();
        _AdsButton = transform.Find("scoreBoard_Widget/advertisement_Button").GetComponent<NGUIClassic_GameOver_Button>();
    }
    private void Start()
    {
        GoogleInterstitial();
        Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), true);
        _Widget.alpha = 0f;
        if (ClassicManager._level == 0) transform.Find("scoreBoard_Widget/gameLevel_Label").GetComponent<NGUILabel_Localization>().SetTextNo(40205);
        else if (ClassicManager._level == 1) transform.Find("scoreBoard_Widget/gameLevel_Label").GetComponent<NGUILabel_Localization>().SetTextNo(40206);
        else transform.Find("scoreBoard_Widget/gameLevel_Label").GetComponent<NGUILabel_Localization>().SetTextNo(40207);
        _Score.SetScore(_score);
        // SetCoin credits the earned coins and the level bonus to the wallet as well as displaying
        // them.
        _Coin.SetCoin(_coin, _score);
        // Only one follow-up popup is chosen: the tutorial on a first play, else an earned-keys
        // reward when any keys were collected, else the rate-us check.
        if (TitleManager._firstPlay)
        {
            StartCoroutine(TutorialStart());
            _AdsButton.gameObject.SetActive(false);
            _ShareButton.gameObject.SetActive(false);
        }
        else if (ClassicManager.Instance._keys > 0) Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50044, 11, (int)ClassicManager.Instance._keys, true);
        else CheckRateUs();
        // The share button reappears only after Lib.Bal._shareHours have passed since the share
        // time stored by ShareFacebook; with 24 hours and a share at 10:00, it shows again from
        // 10:00 the next day. The key must already exist in the dictionary or the lookup throws.
        _ShareButton.gameObject.SetActive(DataManager.SavedTimeTrack._TimeDictionary["facebookShare"].AddHours(Lib.Bal._shareHours) < DataManager.UtcDateTimeNow);
        _AdsButton.gameObject.SetActive(AdvertisementManager.IsAdsAvailable);
        UnityAnalytics.UpdateClassic(ClassicManager._level, _score, _coin, _playTime);
        StartCoroutine(FadeEffect(true));
    }
    /// <summary>
    /// On mobile a counter in ObscuredPrefs goes up after each game over that is not a first play;
    /// once it exceeds Lib.Bal._admobFrequency the interstitial is shown and the counter is reset
    /// instead.
    /// </summary>
    private void GoogleInterstitial()
    {
        if (Application.isMobilePlatform)
        {
            if (ObscuredPrefs.GetInt("ClassicAdmobCnt") > Lib.Bal._admobFrequency)
            {
                GoogleMobileAdsPlugin.Instance.ShowInterstitial();
                Util.PlayerPref.ResetInt("ClassicAdmobCnt");
            }
            else
            {
                if (!TitleManager._firstPlay) Util.PlayerPref.AddInt("ClassicAdmobCnt");
            }
        }
    }
    private void OnEnable()
    {
        AdvertisementManager._AdRewardDelegate = RewardEvent;
        AdvertisementManager._AdFinishDelegate = FinishEvent;
    }
    private void OnDisable()
    {
        AdvertisementManager._AdRewardDelegate = null;
        AdvertisementManager._AdFinishDelegate = null;
    }

    #region Rate us
    private void CheckRateUs()
    {
        // A stored LastRateUs of -1 means the player accepted the prompt in RateUs and is not
        // asked again; otherwise a score of at least 1000 is needed.
        if (_score >= 1000 && ObscuredPrefs.GetInt("LastRateUs") != -1)
        {
            int _totalCount = ObscuredPrefs.GetInt("ClassEasyCnt") + ObscuredPrefs.GetInt("ClassNormCnt") + ObscuredPrefs.GetInt("ClassHardCnt");
            // The prompt waits for 10 more classic games across all three difficulties: with
            // LastRateUs 5 and a total of 15 it shows and stores 15, so the next one needs 25.
            if (_totalCount - ObscuredPrefs.GetInt("LastRateUs") >= 10)
            {
                ObscuredPrefs.SetInt("LastRateUs", _totalCount);
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50025, new EventDelegate(RateUs));
            }
        }
    }
    #endregion
    #region Public button callback
    public void Button(int buttonIndex)
    {
        switch (buttonIndex)
        {
            case 0://R_Heart_button
                Util.OtherNGUI.RequestBox(GameObject.Find("mailBox_Panel"), 0);
                break;
            case 1://Share_button
                StartCoroutine(ShareFacebook());
                break;
            case 2://Ads_button
                // The loading widget stays up until FinishEvent clears it, and the button is
                // hidden so the ad cannot be requested twice.
                ClassicManager.Instance._LoadingWidget._isActive = true;
                AdvertisementManager.PlayAd();
                _AdsButton.gameObject.SetActive((false));
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }
    public void ExtraButton(int buttonIndex)
    {
        switch (buttonIndex)
        {
            case 0://Play_usingHeart_button
                GameManager.Instance.LoadScene(Lib.Scn._02ClassicSelect);
                break;
            case 1://PlayAgain_button
                // Both coroutines run the same check, each against a different server manager.
                if(DataManager.ServerDeveloper == ServerDeveloper.Solravio) StartCoroutine(CheckHeartStatus_Solravio());
                else StartCoroutine(CheckHeartStatus_Talnerix());
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }
    /// <summary>
    /// When the cached infinite-heart flag is set, its start time is rechecked against server time
    /// before a free replay; without the flag no server call is made and PlayAgain spends a heart.
    /// </summary>
    private IEnumerator CheckHeartStatus_Solravio()
    {
        bool _isInfiniteHeart = NGUIStatus_StatusBar._isInfiniteHeart;
        if (_isInfiniteHeart)
        {
            ClassicManager.Instance._LoadingWidget._isActive = true;
            ServerManager_Solravio.Instance.GetTime();
            yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingTime);
            // A MinValue time is treated as a failed request.
            if (ServerManager_Solravio.Instance._ServerTimeNow != DateTime.MinValue)
                _isInfiniteHeart = ServerManager_Solravio.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2);
            else
            {
                // Without server time the player may play anyway through PlayWithoutInternet,
                // which spends a normal heart.
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50088, new EventDelegate(PlayWithoutInternet));
                ClassicManager.Instance._LoadingWidget._isActive = false;
                yield break;
            }
            // Writing the result back means later checks start from the server-confirmed value.
            NGUIStatus_StatusBar._isInfiniteHeart = _isInfiniteHeart;
            NGUIStatus_StatusBar._isOutdated = _isInfiniteHeart;
            ClassicManager.Instance._LoadingWidget._isActive = false;
        }
        PlayAgain(_isInfiniteHeart);
    }
    private IEnumerator CheckHeartStatus_Talnerix()
    {
        bool _isInfiniteHeart = NGUIStatus_StatusBar._isInfiniteHeart;
        if (_isInfiniteHeart)
        {
            ClassicManager.Instance._LoadingWidget._isActive = true;
            ServerManager_Talnerix.Instance.GetTimestamp();
            yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingTimestamp);
            // Only an API code of 100 counts as success; any other code takes the same offline
            // path as the other server branch.
            if (ServerManager_Talnerix.Instance._getTimestampApiCode == 100)
                _isInfiniteHeart = ServerManager_Talnerix.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2);
            else
            {
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50088, new EventDelegate(PlayWithoutInternet));
                ClassicManager.Instance._LoadingWidget._isActive = false;
                yield break;
            }
            NGUIStatus_StatusBar._isInfiniteHeart = _isInfiniteHeart;
            NGUIStatus_StatusBar._isOutdated = _isInfiniteHeart;
            ClassicManager.Instance._LoadingWidget._isActive = false;
        }
        PlayAgain(_isInfiniteHeart);
    }
    /// <summary>
    /// Starts a new run of the same level: an active infinite period skips the heart cost,
    /// otherwise one heart is taken if any remain; with none left a popup leads to the store.
    /// </summary>
    private void PlayAgain(bool isInfinite)
    {
        if (isInfinite)
        {
            // Raising the per-difficulty play count here also feeds the rate-us interval in
            // CheckRateUs.
            AddClassicCount();
            AudioManager.Instance.StopBGM();
            GameManager.Instance.LoadSceneWithBar(Lib.Scn._03ClassicPlay);
        }
        else if (MarketManager.SavedHeart > 0)
        {
            AddClassicCount();
            MarketManager.HeartTakeValue(1);
            AudioManager.Instance.StopBGM();
            GameManager.Instance.LoadSceneWithBar(Lib.Scn._03ClassicPlay);
        }
        else Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50088, new EventDelegate(ToStore));
    }
    private void PlayWithoutInternet()
    {
        PlayAgain(false);
    }
    private void ToStore()
    {
        StoreManager.TabIndex = 2;
        GameManager.Instance.LoadScene(SceneNum.Store);
    }
    private void RewardEvent()
    {
        Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50023, 10, 1, true);
    }
    private void FinishEvent()
    {
        ClassicManager.Instance._LoadingWidget._isActive = false;
    }
    private void RateUs()
    {
        ObscuredPrefs.SetInt("LastRateUs", -1);
        Application.OpenURL("market://details?id=com.example.game");
    }
    private IEnumerator ShareFacebook()
    {
        FacebookUnityPlugin.PostStory();
        // Waits until the plugin clears _isPosting; a failed post changes nothing.
        yield return new WaitWhile(() => FacebookUnityPlugin._isPosting);
        // On success the reward popup shows, the button hides and the current UTC time is stored
        // and saved, which is what gates the button in Start.
        if (FacebookUnityPlugin._isPostSuccess)
        {
            Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50023, 0, Lib.Bal._shareReward, true);
            _ShareButton.gameObject.SetActive(false);
            DataManager.SavedTimeTrack._TimeDictionary["facebookShare"] = DataManager.UtcDateTimeNow;
            DataManager.SaveTimeTrack(name);
        }
    }
    private IEnumerator Share()
    {
        if (!_isUploading)
        {
            _isUploading = true;
            Debug.Log("Needs Modification: TextNo 50091");
            NGUIClassic_PopUp_Share _SharePopUp = Util.GameNGUI.Share(GameObject.Find("popUp_Panel"));
            // One frame passes so the new popup's Start runs and zeroes its flash and share alpha
            // before the flash begins.
            yield return null;
            // Flash in, flash out, screenshot-and-share, then the popup fades out and destroys
            // itself before the share reward is shown.
            yield return StartCoroutine(_SharePopUp.FlashEffect(true));
            yield return StartCoroutine(_SharePopUp.FlashEffect(false));
            yield return StartCoroutine(_SharePopUp.ShareScreen());
            _SharePopUp.FadeEffect(false);
            Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50023, 0, Lib.Bal._shareReward, true);
            _ShareButton.gameObject.SetActive(false);
            _isUploading = false;
        }
    }
    #endregion
    #region Effect method
    /// <summary>
    /// At 2 alpha per second the fade takes about half a second; the collider is on while the
    /// screen shows and off as soon as it fades out, and the fade-out ends by destroying the
    /// screen.
    /// </summary>
    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 2f * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            _isActive = false;
            _Collider.enabled = false;
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 2f * Time.deltaTime;
                yield return null;
            }
            Destroy(this.gameObject);
        }
    }
    #endregion
    #region Classic count track
    private void AddClassicCount()
    {
        // Any level other than 0 or 1 counts as hard, matching the label choice in Start.
        if (ClassicManager._level == 0) Util.PlayerPref.AddInt("ClassEasyCnt");
        else if (ClassicManager._level == 1) Util.PlayerPref.AddInt("ClassNormCnt");
        else Util.PlayerPref.AddInt("ClassHardCnt");
    }
    #endregion
    #region Tutorial
    private IEnumerator TutorialStart()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        _StoryText.SetText(40829);
        yield return null;
        // Waits one frame after creating the story popup, then until its _isActive flag clears,
        // before opening the tutorial popup.
        yield return new WaitWhile(() => _StoryText._isActive);
        Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
    }
    #endregion
}
