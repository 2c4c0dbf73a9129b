/*
 * Combat tutorial step. After the story text, enemies spawn with the player's joint started, and
 * the mission succeeds once two enemies are defeated. EnemyCnt, forwarded by the mission manager,
 * raises _enemyCnt, which MissionControl polls. Losing the player first ends in failure and a
 * restart.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class TutorialMission_Type02 : TutorialMission
{
    /// <summary>
    /// Kept apart from Type01's field, so each mission advances its own failure text across
    /// restarts.
    /// </summary>
    static float _failTextKeyNo;
    int _enemyCnt;

    public TutorialMission_Type02()
    {
        _explanationTextNo = 40824;
        _descriptionTextNo = 40852;
        _cntCond = 2;
        _timeCond = 0f;
    }

    public override void StartMission()
    {
        TutorialManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
    }

    IEnumerator MissionPreLoad()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        if (!TutorialManager_Mission.IsRestart)
        {
            _StoryText.SetText(_explanationTextNo);
        }
        else
        {
            // Uses the same restart text search as the survival step. Floored keys of 90 or more
            // that equal the stored key move the start forward, and the first larger key is stored
            // and used.
            List<XmlNode> nodeList = Util.Other.FindNodeList(DataManager.TextNodeList, _explanationTextNo);
            int _startNo = 0;
            for(int i = 0; i < nodeList.Count; i++)
            {
                float _floatKeyNo = float.Parse(nodeList[i].SelectSingleNode("KEYNO").InnerText, CultureInfo.InvariantCulture);
                int _intKeyNo = Mathf.FloorToInt(_floatKeyNo);
                if (_intKeyNo >= 90)
                {
                    if(_intKeyNo == _failTextKeyNo)
                    {
                        _startNo = i;
                    }
                    else if(_intKeyNo > _failTextKeyNo)
                    {
                        _failTextKeyNo = _intKeyNo;
                        _startNo = i;
                        break;
                    }
                }
            }
            _StoryText.SetText(_explanationTextNo, _startNo);
        }
        yield return 0;
        yield return new WaitWhile(() => _StoryText._isActive);

        BaseStart();
        TutorialManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
        TutorialManager.Instance._MissionManager.UpdateMissionInfo(_descriptionTextNo, _cntCond, _timeCond);
        TutorialManager.Instance._MissionManager.StartCoroutine(MissionControl());
    }
    IEnumerator MissionControl()
    {
        TutorialManager.Instance._EnemyManager.TutorialStart(2.2f, 5, true, true);
        GameManager.Instance._Player.StartJoint();

        // There is no time limit here; only reaching the kill count or losing the player ends the
        // wait.
        while (_enemyCnt < _cntCond && GameManager.Instance._Player)
        {
            yield return Coroutine.WaitPause;
        }
        BaseEnd();
        if (_enemyCnt >= _cntCond)
        {
            TutorialManager.Instance._MissionManager.EndMission(true);
        }
        else
        {
            TutorialManager.Instance._MissionManager.EndMission(false);
        }
    }

    public override void EnemyCnt()
    {
        _enemyCnt++;
        // Progress is pushed on each kill, for example 1 of 2 after the first.
        TutorialManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);  
    }
}
