/*
 * Event tutorial step. After the story text, events are started, and the mission waits until one
 * event is counted or the player is gone. It then waits two seconds of play, stops spawning, and
 * ends the mission as a success.
 */
using System.Collections;
using UnityEngine;

public class TutorialMission_Type03 : TutorialMission
{
    int _eventCnt;
    public TutorialMission_Type03()
    {
        _explanationTextNo = 40825;
        _descriptionTextNo = 40853;
        _cntCond = 1;
        _timeCond = 0f;
    }

    public override void StartMission()
    {
        TutorialManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
    }

    IEnumerator MissionPreLoad()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        _StoryText.SetText(_explanationTextNo);
        yield return 0;
        yield return new WaitWhile(() => _StoryText._isActive);

        BaseStart();
        TutorialManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
        TutorialManager.Instance._MissionManager.UpdateMissionInfo(_descriptionTextNo, _cntCond, _timeCond);
        TutorialManager.Instance._MissionManager.StartCoroutine(MissionControl());
    }
    IEnumerator MissionControl()
    {
        TutorialManager.Instance._EventManager.TutorialStart(2);

        while (_eventCnt < _cntCond && GameManager.Instance._Player)
        {
            yield return Coroutine.WaitPause;
        }
        // The two-second wait runs before BaseEnd, so spawning continues during it.
        yield return Coroutine.WaitForSecondsInPlay(2);
        BaseEnd();
        TutorialManager.Instance._MissionManager.EndMission(true);
    }

    public override void EventCnt()
    {
        // Reached through the mission manager only while a mission is active.
        _eventCnt++;
        TutorialManager.Instance._MissionManager.UpdateMissionProgress(_eventCnt, _cntCond);
    }
}
