/*
 * Shows an arrow when the Facebook request list holds a "heart_demand" entry. The check runs once
 * in Start and again each time CheckMail is called. It waits for a Facebook login and then for the
 * list request to finish. While one check is pending, _isCheckingMail makes further calls do
 * nothing. A click sends 1 or 0 to TitleManager.HeartRequestButton, depending on whether such an
 * entry was found.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;

public class NGUITitle_HeartRequestButton : MonoBehaviour
{
    /// <summary>
    /// Set while a check is waiting, so overlapping coroutines from Start and CheckMail don't run
    /// the same fetch twice.
    /// </summary>
    private bool _isCheckingMail;
    private bool _isNewRequest;

    private UISprite _Sprite;

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
    }

    private void Start()
    {
        StartCoroutine(CheckingMail());
    }

    public void CheckMail()
    {
        StartCoroutine(CheckingMail());
    }

    private IEnumerator CheckingMail()
    {
        if (!_isCheckingMail)
        {
            var Arrow = transform.Find("arrow_Widget").GetComponent<UIWidget>();

            // The arrow and result are reset before any waiting, so an old result doesn't show
            // during a new check.
            Arrow.alpha = 0f;
            _isNewRequest = false;

            // During a first play before tutorial step 17 the check stops here without setting
            // _isCheckingMail, so a later CheckMail can try again.
            if (TitleManager._firstPlay && NGUIPopUp_Tutorial.StepIndex < 17)
            {
                yield break;
            }

            _isCheckingMail = true;

            // This can wait with no time limit; until a login happens the flag stays set and
            // further CheckMail calls are ignored.
            yield return new WaitUntil(() => FB.IsLoggedIn);

            FacebookUnityPlugin.GetRequestList();

            yield return new WaitWhile(() => FacebookUnityPlugin._isRequestingList);

            for (var i = 0; i < FacebookUnityPlugin._requestList.Count; i++)
            {
                // Each entry is cast to a dictionary, and only its "data" value is compared.
                var requestInfo = (Dictionary<string, object>)FacebookUnityPlugin._requestList[i];

                if (requestInfo["data"].ToString() == "heart_demand")
                {
                    _isNewRequest = true;

                    break;
                }
            }

            Arrow.alpha = _isNewRequest ? 1f : 0f;

            _isCheckingMail = false;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = "title_heartRequestBtn_on";
        }
        else
        {
            _Sprite.spriteName = "title_heartRequestBtn_off";
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.HeartRequestButton(_isNewRequest ? 1 : 0);
    }
}
