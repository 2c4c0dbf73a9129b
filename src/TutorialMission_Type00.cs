/*
 * First tutorial step. After the story text closes, the player must touch three move targets one
 * after another at fixed positions, and the mission then ends as a success.
 */
using System.Collections;
using UnityEngine;

public class TutorialMission_Type00 : TutorialMission
{
    Vector2[] _PositionArray =
    {
        new Vector2(8.5f, +4.75f),
        new Vector2(0f, -4f),
        new Vector2(-8.5f, +4.75f)
    };

    public TutorialMission_Type00()
    {
        _explanationTextNo = 40822;
        _descriptionTextNo = 40850;
        // The count condition follows the number of positions, so adding a point lengthens the
        // mission.
        _cntCond = _PositionArray.Length;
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
        GameObject _Target = Resources.Load<GameObject>("Prefabs/Other/moveTarget");
        MoveTarget_Control _TargetControl = null;

        Util.GameNGUI.TutorialIndicator(GameObject.Find("game_Panel"), GameObject.Find("widget_Joystick").transform, true);
        for (int i = 0; i < _cntCond; i++)
        {
            // Progress is sent before each target appears, so the widget shows 0, 1 and 2 of 3,
            // and the mission ends right after the third touch.
            TutorialManager.Instance._MissionManager.UpdateMissionProgress(i, _cntCond);
            _TargetControl = Util.CreateObject.MoveTarget(_Target, _PositionArray[i]);
            // Only one target exists at a time; the next one is created after this one reports a
            // touch.
            yield return new WaitUntil(() => _TargetControl._isTouched);
            _TargetControl = null;
        }
        BaseEnd();
        TutorialManager.Instance._MissionManager.EndMission(true);
    }
}
