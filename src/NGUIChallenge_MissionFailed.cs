/*
 * Shows the mission-failed overlay of a challenge: it fades in on Start, offers exit,
 * challenge-select and watch-ad buttons, and routes the ad result back into the challenge. Ad
 * callbacks are wired through AdvertisementManager's static delegates only while this object is
 * enabled. A rewarded ad restarts the mission, uses up the challenge's ad, and fades the overlay
 * out and destroys it.
 */
using System.Collections;
using UnityEngine;
using Lib;

public class NGUIChallenge_MissionFailed : MonoBehaviour
{
    //< Private field
    private bool _isActive;
    private UIWidget _Widget;
    private Collider _Collider;

    NGUIChallenge_MissionFailed_Button _AdsButton;
    #region Awake, Start, OnEnable, OnDisable
    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
        _AdsButton = transform.Find("button_Container/advertisement_Button").GetComponent<NGUIChallenge_MissionFailed_Button>();
    }
    private void Start()
    {
        _Widget.alpha = 0f;
        // Outside the editor the ad button is hidden when the challenge has already used its ad or
        // when no ad can be served; in the editor it is left as it is.
        if (!Application.isEditor)
        {
            if (!ChallengeManager.Instance._isAdsAvailable 
                || !AdvertisementManager.IsAdsAvailable)
                _AdsButton.gameObject.SetActive(false);
        }
        StartCoroutine(FadeEffect(true));
    }
    private void OnEnable()
    {
        // Plain assignment replaces any handler set by another screen, so the screen enabled last
        // receives the ad events; OnDisable clears them again.
        AdvertisementManager._AdRewardDelegate = RewardEvent;
        AdvertisementManager._AdFinishDelegate = FinishEvent;
    }
    private void OnDisable()
    {
        AdvertisementManager._AdRewardDelegate = null;
        AdvertisementManager._AdFinishDelegate = null;
    }
    #endregion
    #region Public button callback
    public void Button(int buttonIndex)
    {
        // Clicks are ignored until FadeEffect(true) sets _isActive, and again once a fade-out
        // clears it.
        if (_isActive)
        {
            switch (buttonIndex)
            {
                case 2://Ad_button
                    ChallengeManager.Instance._LoadingWidget._isActive = true;
                    AdvertisementManager.PlayAd();
                    // Hidden at once so a second ad cannot be requested while this one plays.
                    _AdsButton.gameObject.SetActive((false));
                    break;
                case 1://Keys_button
                    GameManager.Instance.LoadScene(Lib.Scn._04ChallengeSelect);
                    break;
                case 0://Exit_button
                    GameManager.Instance.LoadScene(Lib.Enum.SceneNum.MainMenu);
                    break;
                default:
                    Debug.Log("Wrong Index: " + buttonIndex);
                    break;
            }
        }
    }
    private void RewardEvent()
    {
        ChallengeManager.Instance._MissionManager.RestartMission();
        // Clearing the flag makes the next mission-failed screen's Start hide its ad button.
        ChallengeManager.Instance._isAdsAvailable = false;
        StartCoroutine(FadeEffect(false));
    }
    private void FinishEvent()
    {
        ChallengeManager.Instance._LoadingWidget._isActive = false;
    }
    #endregion
    #region Effect method
    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;
            // At 5 alpha per second the fade takes about 0.2 s, roughly 12 frames at 60 fps; a
            // fade-out started meanwhile clears _isActive and ends this loop.
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            _isActive = false;
            _Collider.enabled = false;
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return null;
            }
            Destroy(this.gameObject);
        }
    }
    #endregion
}
