/*
 * Runs a timed challenge in which the player collects a set number of items while torpedoes are
 * spawned at fixed points. The setup coroutine shows the start popup and spawns torpedoes, then
 * waits for the popup to close before base setup, item placement and the control loop. ItemCnt
 * raises the shared _itemCnt, which MissionControl polls against _cntCond and the deadline.
 */
using System.Collections;
using UnityEngine;

public class Mission_Type08 : Mission
{
    int _itemCnt;
    /// <summary>
    /// Twelve fixed spawn points laid out in mirrored pairs around the origin. They are passed
    /// together with _genCnt to the enemy manager's torpedo spawn.
    /// </summary>
    Vector2[] _TorpedoPositionArray =
    {
        new Vector2(17f, 15f),
        new Vector2(17f, -15f),
        new Vector2(-17f, -15f),
        new Vector2(-17f, 15f),
        new Vector2(28f, 0f),
        new Vector2(-28f, 0f),
        new Vector2(0f, 16.5f),
        new Vector2(0f, -16.5f),
        new Vector2(24f, 11f),
        new Vector2(24f, -11f),
        new Vector2(-24f, -11f),
        new Vector2(-24f, 11f)
    };
    public Mission_Type08(int missionLevel) : base(missionLevel, 8)
    {
    }

    public override void StartMission()
    {
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
    }

    IEnumerator MissionPreLoad()
    {
        ChallengeManager.Instance._MissionManager.UpdateMissionIndex();
        ChallengeManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
        ChallengeManager.Instance._MissionManager.UpdateMissionInfo(70008, _monIndex, _cntCond, _timeCond);
        NGUIChallenge_MissionStart _MissionStart = Util.GameNGUI.MissionStart(GameObject.Find("mission_Panel"), 70008, _monIndex, _cntCond, _timeCond);
        yield return 0;

        GameManager.Instance._Player.StartJoint();
        // Pillars are hidden here, unlike in the kill mission, and BaseStart below is called with
        // all three flags false.
        GameManager.Instance._EventManager.VisualizePillar(false);
        GameManager.Instance._EnemyManager.ChallengeTorpedoSpawn(_genCnt, _TorpedoPositionArray);
        yield return 0;
        GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>().SkillControl(true);
        yield return new WaitWhile(() => _MissionStart._isActive);

        BaseStart(false, false, false);
        IntantiateDocument();
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionControl());
    }
    IEnumerator MissionControl()
    {
        float _finishTime = (float)GameManager.Instance._timer + _timeCond;
        // Ends on timeout, on reaching the item count, or when play stops. Success depends only on
        // the count.
        while (_finishTime - (float)GameManager.Instance._timer > 0 && _itemCnt < _cntCond && GameManager.Instance._isPlaying)
        {
            ChallengeManager.Instance._MissionManager.UpdateMissionTime(_finishTime - (float)GameManager.Instance._timer);
            yield return Coroutine.WaitPause;
        }
        if (_itemCnt >= _cntCond)
        {
            ChallengeManager.Instance._MissionManager.EndMission(true);
        }
        else
        {
            ChallengeManager.Instance._MissionManager.EndMission(false);
        }
        BaseEnd();
    }

    public override void ItemCnt(string itemName)
    {
        // Every item counts toward the goal; itemName is not checked.
        _itemCnt++;
        ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_itemCnt, _cntCond);
    }
}
