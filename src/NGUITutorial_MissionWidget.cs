/*
 * Shows the tutorial mission panel. It fades in while TutorialManager_Mission.InMission is true
 * and fades out when it is false. UpdateInfo looks up localized text by number and fills %c with
 * the count condition and %t with the time condition. UpdateProgress appends a red progress count
 * to that stored text, so UpdateInfo has to run first. UpdateTime passes the remaining time on to
 * the child time label.
 */
using UnityEngine;
using System.Collections;

public class NGUITutorial_MissionWidget : MonoBehaviour {
    NGUILabel_Localization _InfoLabel;
    NGUITutorial_MissionTimeLabel _TimeLabel;
    /// <summary>
    /// Set at the start of each fade, so Update starts only one fade per change of state. A running
    /// fade stops when the flag flips the other way.
    /// </summary>
    bool _isVisible;
    UIWidget _Widget;

    string _missionInfo;
    string _missionProgress;

    void Awake()
    {
        _InfoLabel = transform.Find("missionInfo_Label").GetComponent<NGUILabel_Localization>();
        _TimeLabel = transform.Find("missionTime_Label").GetComponent<NGUITutorial_MissionTimeLabel>();
        _Widget = GetComponent<UIWidget>();
    }
    void Start() {
        _Widget.alpha = 0f;
        var _StartPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0, 1));
        _StartPos = (Vector2)transform.parent.InverseTransformPoint(_StartPos);
        _StartPos.x = -350;
        _StartPos.y -= 80;
        transform.localPosition = _StartPos;
    }
    void Update() {
        if (TutorialManager_Mission.InMission) {
            if (!_isVisible) {
                StartCoroutine(FadeEffect(true));
            }
        }
        else {
            if (_isVisible) {
                StartCoroutine(FadeEffect(false));
            }
        }
    }
    IEnumerator FadeEffect(bool isIn) {
        if (isIn) {
            _isVisible = true;
            while (_Widget.alpha < 1f && _isVisible) {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return 0;
            }
        }
        else {
            _isVisible = false;
            while (_Widget.alpha > 0f && !_isVisible) {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return 0;
            }
        }
    }

    public void UpdateTime(float time) {
        _TimeLabel.UpdateLabel(time);
    }
    public void UpdateInfo(int textNo, int cntCond, float timeCond) {
        _missionInfo = Util.Other.FindText(DataManager.TextNodeList, "NO", textNo, OptionManager.Language);
        // A zero condition leaves its placeholder unreplaced in the text.
        if (cntCond != 0) {
            _missionInfo = _missionInfo.Replace("%c", cntCond.ToString());
        }
        if (timeCond != 0) {
            // "f0" rounds to a whole number. For example, 12.6 becomes 13.
            _missionInfo = _missionInfo.Replace("%t", timeCond.ToString("f0"));
        }
        // The leading tag colours the text black in the NGUI label markup.
        _InfoLabel.SetText("[000000]" + _missionInfo);
    }
    public void UpdateProgress(int progress, int cntCond) {
        // A progress of zero shows the mission text without a count.
        if (progress == 0) {
            _InfoLabel.SetText("[000000]" + _missionInfo);
        }
        else {
            // For example, progress 7 with a condition of 5 shows 5/5.
            progress = Mathf.Clamp(progress, 0, cntCond);
            _missionProgress = progress.ToString() + "/" + cntCond.ToString();
            _InfoLabel.SetText("[000000]" + _missionInfo + " - [FF0000]" + _missionProgress);
        }
    }
}
