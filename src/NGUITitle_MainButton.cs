/*
 * Runs one of the title screen's main buttons, chosen by _buttonIndex from 0 to 3. Start picks the
 * sprite prefix and the label's pressed and released positions for that index. Index 0 also shows
 * an arrow once the play-count unlock is reached, and index 3 shows one for new presents or
 * Facebook "heart_give" requests. A press switches the sprite and moves the label to look pushed
 * in, and a click sends the index to TitleManager.MainButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;

public class NGUITitle_MainButton : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector. Any other value only logs "Wrong Index", leaving _spriteName null, so
    /// presses set the sprite names "on" and "off".
    /// </summary>
    public int _buttonIndex;

    private UILabel _Label;
    private Vector2 _LabelOffPos;
    private Vector2 _LabelOnPos;
    private UISprite _Sprite;
    private string _spriteName;

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }

    private void Start()
    {
        switch (_buttonIndex)
        {
            case 0:
                _spriteName = "title_playBtn_";
                // The label drops 14 units when pressed (10 to -4); indices 2 and 3 drop 15 (10 to
                // -5).
                _LabelOnPos = new Vector2(0f, -4);
                _LabelOffPos = new Vector2(0f, 10);

                CheckInfiniteModeOpen();
                break;
            case 1:
                _spriteName = "title_bigBtn_";
                _LabelOnPos = new Vector2(0f, -4);
                _LabelOffPos = new Vector2(0f, 10);
                break;
            case 2:
                _spriteName = "title_smallBtn_";
                _LabelOnPos = new Vector2(0f, -5);
                _LabelOffPos = new Vector2(0f, 10);
                break;
            case 3:
                _spriteName = "title_smallBtn_";
                _LabelOnPos = new Vector2(0f, -5);
                _LabelOffPos = new Vector2(0f, 10);

                StartCoroutine(CheckMail());
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }

    /// <summary>
    /// The arrow shows only when all of these hold: the build isn't Alpha, no "InvasionBestScore"
    /// is stored (-1 is the default when missing), and the classic plays summed over three
    /// difficulties reach Lib.Bal._infiniteModeOpen. For example, 3 hard, 4 normal and 2 easy plays
    /// give 9, which is compared with that threshold.
    /// </summary>
    private void CheckInfiniteModeOpen()
    {
        if (DataManager.BuildMode != Lib.Enum.BuildMode.Alpha
            && ObscuredPrefs.GetInt("InvasionBestScore", -1) == -1)
        {
            var playCnt = 0;

            playCnt += ObscuredPrefs.GetInt("ClassHardCnt");
            playCnt += ObscuredPrefs.GetInt("ClassNormCnt");
            playCnt += ObscuredPrefs.GetInt("ClassEasyCnt");

            if (playCnt >= Lib.Bal._infiniteModeOpen)
            {
                transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 1f;
            }
            else
            {
                transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 0f;
            }
        }
        else
        {
            transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 0f;
        }
    }

    /// <summary>
    /// Sets the arrow in two stages: first from saved presents, then from Facebook requests. Once a
    /// present sets isNewRequest, the Facebook stage can't clear it.
    /// </summary>
    private IEnumerator CheckMail()
    {
        var isNewRequest = false;

        var Arrow = transform.Find("arrow_Widget").GetComponent<UIWidget>();

        Arrow.alpha = 0f;

        // During a first play before tutorial step 17, both stages are skipped and the arrow stays
        // hidden.
        if (TitleManager._firstPlay && NGUIPopUp_Tutorial.StepIndex < 17)
        {
            yield break;
        }

        if (DataManager.SavedPresentList.Count > 0)
        {
            for (var i = 0; i < DataManager.SavedPresentList.Count; i++)
            {
                // One present whose fourth info value is 0 is enough to show the arrow; the loop
                // stops at the first such present.
                if (DataManager.SavedPresentList[i]._presentInfoArray[3] == 0)
                {
                    isNewRequest = true;

                    break;
                }
            }
        }

        // The present result is shown now, so it appears even if the Facebook stage below never
        // finishes.
        Arrow.alpha = isNewRequest ? 1f : 0f;

        // Once the stored "FacebookRequestCount" reaches Lib.Bal._facebookRequestLimit, the
        // Facebook list isn't fetched and the arrow keeps the present result.
        if (ObscuredPrefs.GetInt("FacebookRequestCount") >= Lib.Bal._facebookRequestLimit)
        {
            yield break;
        }

        // Waits with no time limit for a Facebook login, then for the list request to finish,
        // before reading _requestList.
        yield return new WaitUntil(() => FB.IsLoggedIn);

        FacebookUnityPlugin.GetRequestList();

        yield return new WaitWhile(() => FacebookUnityPlugin._isRequestingList);

        for (var i = 0; i < FacebookUnityPlugin._requestList.Count; i++)
        {
            var requestInfo = (Dictionary<string, object>)FacebookUnityPlugin._requestList[i];

            // This button looks for "heart_give", while the heart request button looks for
            // "heart_demand".
            if (requestInfo["data"].ToString() == "heart_give")
            {
                isNewRequest = true;

                break;
            }
        }

        Arrow.alpha = isNewRequest ? 1f : 0f;
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = _spriteName + "on";
            // The label moves along with the sprite change, so the text sits on the pushed-in
            // image.
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = _spriteName + "off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    public void OnClick()
    {
        TitleManager.Instance.MainButton(_buttonIndex);
    }
}
