/*
 * Push-notification switch with the same switch drawing as the other option toggles. Turning it on
 * reschedules local "heart full" and "key full" notifications from the timestamps in
 * `ObscuredPrefs` and subscribes to the messaging topic named after the current language. Turning
 * it off cancels both notification ids and unsubscribes from every language topic.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class NGUIOption_PushButton : MonoBehaviour {
	UISprite _boolSprite;
	NGUIOption_Label _boolLabel;

	Vector2 _LabelOffPos = new Vector2(-21.0f, 0.0f);
	Vector2 _LabelOnPos = new Vector2(21.0f, 0.0f);
	Vector2 _SpriteOffPos = new Vector2(30.0f, 0.0f);
	Vector2 _SpriteOnPos = new Vector2(-30.0f, 0.0f);
	Color _OnColor  = new Color32(37, 70, 113, 255);
	Color _OffColor  = new Color32(77, 77, 77, 255);

	void Awake() {
		_boolSprite = transform.Find("bool_Sprite").GetComponent<UISprite>();
		_boolLabel = transform.Find("bool_Label").GetComponent<NGUIOption_Label>();
	}
	void Start () {
		SetSwitch();
	}

	/// <summary>
	/// The setting flips and the switch redraws before notifications are changed.
	/// </summary>
	void OnClick() {
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		OptionManager.Push = !OptionManager.Push;

		SetSwitch();

        if (OptionManager.Push == true)
        {
            // A heart timestamp that is missing or equal to `DateTime.MaxValue` skips scheduling.
            string _heartTimeInString = ObscuredPrefs.GetString("HeartDateTime");
            // The guard compares text with `DateTime.MaxValue.ToString()`, so the stored string
            // must match that exact format to be skipped.
            if (_heartTimeInString != string.Empty && _heartTimeInString != DateTime.MaxValue.ToString())
            {
                int _heartAmount = MarketManager.SavedHeart;
                if (_heartAmount < Lib.Bal._maxHeart)
                {
                    DateTime _heartDateTime = Convert.ToDateTime(_heartTimeInString);
                    // The full time is the stored time plus one refill interval for each missing
                    // heart beyond the first. For example, max 5, current 2 and 30 minutes add 30
                    // × (5 − 2 − 1) = 60 minutes.
                    _heartDateTime = _heartDateTime.AddMinutes(Lib.Bal._getHeartMinutes * (Lib.Bal._maxHeart - _heartAmount - 1));
                    TimeSpan _timeInterval = _heartDateTime - DataManager.UtcDateTimeNow;

                    // A full time already in the past schedules nothing.
                    if (_timeInterval.TotalSeconds > 0)
                    {
                        string _n_heartFull = Util.Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 0, OptionManager.Language);
                        string _l_heartFull = Util.Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 1, OptionManager.Language);
                        Util.Other.Notification(10010, _n_heartFull, _l_heartFull, _timeInterval);
                    }
                }
            }

            string _keyTimeInString = ObscuredPrefs.GetString("KeyDateTime");
            if (_keyTimeInString != string.Empty && _keyTimeInString != DateTime.MaxValue.ToString())
            {
                int _keyAmount = MarketManager.SavedKey;
                if (_keyAmount < Lib.Bal._maxKey)
                {
                    DateTime _keyDateTime = Convert.ToDateTime(_keyTimeInString);
                    _keyDateTime = _keyDateTime.AddMinutes(Lib.Bal._getKeyMinutes * (Lib.Bal._maxKey - _keyAmount - 1));
                    TimeSpan _timeInterval = _keyDateTime - DataManager.UtcDateTimeNow;

                    if (_timeInterval.TotalSeconds > 0)
                    {
                        string _n_keyFull = Util.Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 0, OptionManager.Language);
                        string _l_keyFull = Util.Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 1, OptionManager.Language);
                        Util.Other.Notification(10011, _n_keyFull, _l_keyFull, _timeInterval);
                    }
                }
            }

            // Subscribes only to the current language's topic.
            GoogleFirebaseMessaging.Subscribe(OptionManager.Language);
        }
        else
        {
            // The ids 10010 and 10011 match those used for scheduling above.
            Util.Other.CancelNotification(10010);
            Util.Other.CancelNotification(10011);
            // Unsubscribes from every language topic, so a subscription made under an earlier
            // language is also dropped.
            for (int _langIndex = 0; _langIndex < OptionManager._languageArray.Length; ++_langIndex)
            {
                GoogleFirebaseMessaging.Unsubscribe(OptionManager._languageArray[_langIndex]);
            }
        }
	}

	void SetSwitch() {
		if(OptionManager.Push == true) {
			_boolSprite.transform.localPosition = _SpriteOnPos;
			_boolSprite.spriteName = "option_switchBtn_on";

			_boolLabel.transform.localPosition = _LabelOnPos;
			_boolLabel.LabelColor = _OnColor;
			_boolLabel.SetText(40605);
		}
		else {
			_boolSprite.transform.localPosition = _SpriteOffPos;
			_boolSprite.spriteName = "option_switchBtn_off";

			_boolLabel.transform.localPosition = _LabelOffPos;
			_boolLabel.LabelColor = _OffColor;
			_boolLabel.SetText(40606);
		}
	}
}
