/*
 * Survival tutorial step. After the story text, enemies are spawned and the player must stay alive
 * for ten seconds on the game timer. Losing the player ends the mission as a failure, which
 * restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class TutorialMission_Type01 : TutorialMission
{
    /// <summary>
    /// Static, so it keeps the last fail-text key across restarts, and each further failure moves
    /// the text on.
    /// </summary>
    static float _failTextKeyNo;
    public TutorialMission_Type01()
    {
        _explanationTextNo = 40823;
        _descriptionTextNo = 40851;
        _cntCond = 0;
        _timeCond = 10f;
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
            // On restart, the text starts at the first node of the next block of keys that are 90
            // or above. Keys are floored and compared with _failTextKeyNo: an equal key moves the
            // start to that node, and a larger key is stored and ends the search. For example,
            // with keys 90.0, 90.1 and 91.0 and a stored value of 0, the text starts at the 90.0
            // node and 90 is stored. The next restart passes both 90 nodes and starts at 91.0.
            List<XmlNode> nodeList = Util.Other.FindNodeList(DataManager.TextNodeList, _explanationTextNo);
            int _startNo = 0;
            for (int i = 0; i < nodeList.Count; i++)
            {
                float _floatKeyNo = float.Parse(nodeList[i].SelectSingleNode("KEYNO").InnerText, CultureInfo.InvariantCulture);
                int _intKeyNo = Mathf.FloorToInt(_floatKeyNo);
                if (_intKeyNo >= 90)
                {
                    if (_intKeyNo == _failTextKeyNo)
                    {
                        _startNo = i;
                    }
                    else if (_intKeyNo > _failTextKeyNo)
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
        TutorialManager.Instance._EnemyManager.TutorialStart(2.2f, 5, true, false);

        float _finishTime = (float)GameManager.Instance._timer + _timeCond;
        // The loop ends when the ten seconds pass or the player object is destroyed. Whether the
        // player still exists is all that decides the result.
        while (_finishTime - (float)GameManager.Instance._timer > 0 && GameManager.Instance._Player)
        {
            TutorialManager.Instance._MissionManager.UpdateMissionTime(_finishTime - (float)GameManager.Instance._timer);
            yield return Coroutine.WaitPause;
        }
        BaseEnd();
        if (GameManager.Instance._Player)
        {
            TutorialManager.Instance._MissionManager.EndMission(true);
        }
        else
        {
            TutorialManager.Instance._MissionManager.EndMission(false);
        }
    }
}
