/*
 * Shows the player's hearts, keys, coins and bricks in a top status bar, with countdowns to the
 * next heart and key, and opens the store when a bar button is used. Static flags link the parts:
 * _isOutdated asks Update to redraw the labels once, _isVisible drives the fade, and
 * _isInfiniteHeart switches the heart display and timer into infinite mode. Start places the bar
 * and then runs the two counters and a server time check as coroutines. HeartCounter and the check
 * write the flags that Update reads each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUIStatus_StatusBar : MonoBehaviour
{
    /// <summary>
    /// Public and static, so any script can set them without a reference; e.g. setting _isOutdated
    /// makes the next Update refresh every label.
    /// </summary>
    public static bool _isInfiniteHeart = false, _isOutdated = false, _isVisible = false;
    /// <summary>
    /// Follows _isVisible once Update runs, and gates Button, so a hidden bar ignores clicks.
    /// </summary>
    bool _isActive;
    UIWidget _Widget;

    void Awake()
    {        
        _Widget = GetComponent<UIWidget>();
    }

    void Start()
    {
        _isOutdated = _isVisible = _isActive = true;
        // Viewport (0,1) is the top-left corner of the layer-5 camera's view; after conversion
        // into the parent's space, x is centred at 0 and y is moved 53 units below the top edge.
        Vector2 position = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0f, 1f));
        position = transform.parent.InverseTransformPoint(position);
        position.x = 0f; position.y -= 53f;        
        transform.localPosition = position;
        StartCoroutine(HeartCounter());
        StartCoroutine(KeyCounter());
        if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
        {
            StartCoroutine(CheckInfiniteHeart_Solravio());
        }
        else
        {
            StartCoroutine(CheckInfiniteHeart_Talnerix());
        }
    }

    void Update()
    {        
        #region offline code
        if (_isOutdated)
        {
            // The flag is cleared before the redraw, so each request redraws once.
            _isOutdated = false;
            // Normal mode shows the heart count in red at size 35, while infinite mode shows INF
            // in smaller gold text.
            if (!_isInfiniteHeart)
            {
                UILabel _heartLabel = transform.Find("heart_Container/heartCnt_Label").GetComponent<UILabel>();
                _heartLabel.fontSize = 35;
                _heartLabel.color = new Color32(209, 52, 41, 255);
                _heartLabel.text = MarketManager.SavedHeart.ToString();
            }
            else
            {
                UILabel _heartLabel = transform.Find("heart_Container/heartCnt_Label").GetComponent<UILabel>();
                _heartLabel.fontSize = 25;
                _heartLabel.color = new Color32(255,186,38,255);
                transform.Find("heart_Container/heartCnt_Label").GetComponent<UILabel>().text = "INF";                                
            }
            transform.Find("key_Container/keyCnt_Label").GetComponent<UILabel>().text = MarketManager.SavedKey.ToString();
            transform.Find("coin_Container/coinCnt_Label").GetComponent<UILabel>().text = MarketManager.SavedCoin.ToString();
            transform.Find("brick_Container/brickCnt_Label").GetComponent<UILabel>().text = BricksManager.CurrentBricks.ToString();
        }
        #endregion
        
        #region animation
        // Alpha moves at 5 units per second toward visible or hidden; FadeIn only sets the
        // starting point.
        if (_isVisible)
        {
            if (!_isActive)
                _isActive = true;
            if (_Widget.alpha < 1f)
                _Widget.alpha += 5f * Time.deltaTime;
        }
        else
        {
            if (_isActive)
                _isActive = false;
            if (_Widget.alpha > 0f)
                _Widget.alpha -= 5f * Time.deltaTime;
        }
        #endregion
    }

    IEnumerator CheckInfiniteHeart_Solravio()
    {
        // A MinValue server time counts as a failed request and leaves infinite hearts off.
        // Otherwise hearts are infinite while server time is less than two hours past the saved
        // infiniteHeart time.
        ServerManager_Solravio.Instance.GetTime();
        yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingTime);
        if (ServerManager_Solravio.Instance._ServerTimeNow != DateTime.MinValue)
        {
            _isInfiniteHeart = (ServerManager_Solravio.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2));
        }                
        else
            _isInfiniteHeart = false;

        // Labels are redrawn only when infinite mode turned on; a false result leaves the display
        // as Start's first redraw left it.
        _isOutdated = _isInfiniteHeart;
    }

    IEnumerator CheckInfiniteHeart_Talnerix()
    {
        ServerManager_Talnerix.Instance.GetTimestamp();
        yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingTimestamp);

        // API code 100 counts as success; any other code turns infinite hearts off.
        if (ServerManager_Talnerix.Instance._getTimestampApiCode == 100)
            _isInfiniteHeart = (ServerManager_Talnerix.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2));
        else
            _isInfiniteHeart = false;

        _isOutdated = _isInfiniteHeart;
    }

    /// <summary>
    /// Runs for the life of the bar. Below the heart maximum it counts down to the stored
    /// HeartDateTime and refreshes about once a second. Hours include whole days, e.g. 1 day 3 h 5
    /// min 9 s shows 27:05:09. When the countdown ends, it waits Coroutine.HalfSecond and reads the
    /// stored time again. A missing value becomes DateTime.MinValue, whose negative span skips the
    /// countdown.
    /// </summary>
    IEnumerator HeartCounter()
    {
        NGUILabel_Localization _TimerLabel = transform.Find("heart_Container/heartTime_Label").GetComponent<NGUILabel_Localization>();
        _TimerLabel.SetDefaultFont();
        _TimerLabel.UILabel.alignment = NGUIText.Alignment.Left;
        _TimerLabel.b_changeFont = false;

        while(true)
        {
            if (!_isInfiniteHeart)
            {
                while (MarketManager.SavedHeart < Lib.Bal._maxHeart && !_isInfiniteHeart)
                {
                    DateTime _NextHeartTime = Convert.ToDateTime(ObscuredPrefs.GetString("HeartDateTime", DateTime.MinValue.ToString()));
                    TimeSpan _Time = _NextHeartTime - DataManager.UtcDateTimeNow;
                    float _timer = 0f;
                    _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));


                    while (_Time.TotalSeconds > 0d && (MarketManager.SavedHeart < Lib.Bal._maxHeart && !_isInfiniteHeart))
                    {
                        if (_timer > 1f)
                        {
                            _Time = _NextHeartTime - DataManager.UtcDateTimeNow;
                            _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));
                            _timer = 0f;
                        }

                        _timer += Time.deltaTime;
                        yield return null;
                    }

                    if (_isInfiniteHeart)
                        break;
                    yield return Coroutine.HalfSecond;
                }

                // At the maximum, the label switches to centred localized text 50109 and then
                // waits until hearts drop or infinite mode begins.
                if(!_isInfiniteHeart)
                {
                    _TimerLabel.UILabel.alignment = NGUIText.Alignment.Center;
                    _TimerLabel.b_changeFont = true;
                    _TimerLabel.SetTextNo(50109);
                }

                yield return new WaitUntil(() => MarketManager.SavedHeart < Lib.Bal._maxHeart || _isInfiniteHeart);
            }                       
            else
            {                
                // Infinite mode counts down in gold to two hours after the saved
                // infiniteHeartUtcTimeNow time. When it ends, the flag is cleared and _isOutdated
                // makes Update show the heart count again.
                _TimerLabel.color = new Color32(255, 186, 38, 255);
                DateTime _InfiniteHeart = DataManager.SavedTimeTrack._TimeDictionary["infiniteHeartUtcTimeNow"].AddHours(2);
                TimeSpan _Time = _InfiniteHeart - DataManager.UtcDateTimeNow;
                float _timer = 0f;
                _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));

                while (_Time.TotalSeconds > 0d && _isInfiniteHeart)
                {
                    if (_timer > 1f)
                    {
                        _Time = _InfiniteHeart - DataManager.UtcDateTimeNow;
                        _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));
                        _timer = 0f;
                    }

                    _timer += Time.deltaTime;
                    yield return null;
                }

                _isInfiniteHeart = false;
                _isOutdated = true;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Uses the same countdown as hearts but runs only once: when keys reach the maximum it shows
    /// the full text and ends, and nothing here starts it again.
    /// </summary>
    IEnumerator KeyCounter()
    {
        NGUILabel_Localization _TimerLabel = transform.Find("key_Container/keyTime_Label").GetComponent<NGUILabel_Localization>();
        _TimerLabel.SetDefaultFont();
        _TimerLabel.UILabel.alignment = NGUIText.Alignment.Left;
        _TimerLabel.b_changeFont = false;

        while (MarketManager.SavedKey < Lib.Bal._maxKey)
        {
            DateTime _NextKeyTime = Convert.ToDateTime(ObscuredPrefs.GetString("KeyDateTime", DateTime.MinValue.ToString()));            
            TimeSpan _Time = _NextKeyTime - DataManager.UtcDateTimeNow;
            float _timer = 0f;
            _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));

            while (_Time.TotalSeconds > 0d && MarketManager.SavedKey < Lib.Bal._maxKey)
            {
                if (_timer > 1f)
                {
                    _Time = _NextKeyTime - DataManager.UtcDateTimeNow;
                    _TimerLabel.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}", (_Time.Days * 24 + _Time.Hours), _Time.Minutes, _Time.Seconds));
                    _timer = 0f;
                }
                _timer += Time.deltaTime;
                yield return null;
            }
            yield return Coroutine.HalfSecond;
        }

        _TimerLabel.UILabel.alignment = NGUIText.Alignment.Center;
        _TimerLabel.b_changeFont = true;
        _TimerLabel.SetTextNo(50109);

        yield break;
    }

    public void Button(int buttonIndex)
    {
        // Ignored on first play, while the bar is inactive and in the store scene; otherwise it
        // hides the bar, passes the tab index to the store and loads the store scene.
        if (TitleManager._firstPlay)
            return;

        if (_isActive)
        {
            if(SceneManager.GetActiveScene().buildIndex != Lib.Scn._08Store)
            {
                _isActive = false;
                _isVisible = false;
                StoreManager.TabIndex = buttonIndex;
                GameObject.Find("widget_SceneLoad").GetComponent<NGUILoad_SceneLoad>().LoadWithBlack(Lib.Enum.SceneNum.Store);
            }
        }        
    }

    public void FadeIn(bool isFadeIn)
    {
        // True starts from alpha 0, so Update fades the bar in only if _isVisible is true.
        if(isFadeIn)
            _Widget.alpha = 0;
        else
            _Widget.alpha = 1;
    }
}
