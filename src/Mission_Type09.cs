/*
 * Runs a boss challenge with no countdown. After the start popup closes and a three-second delay,
 * one boss picked by _monIndex is spawned, and the mission succeeds once that boss object is gone.
 * _Boss links CreateBoss to MissionControl, which waits on it.
 */
using System.Collections;
using UnityEngine;

public class Mission_Type09 : Mission
{
    GameObject _Boss;

    public Mission_Type09(int missionLevel) : base(missionLevel, 9)
    {
    }

    public override void StartMission()
    {
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
    }

    IEnumerator MissionPreLoad()
    {
        ChallengeManager.Instance._MissionManager.UpdateMissionIndex();
        // Time is sent as 0 because this mission's control loop never counts down _timeCond.
        ChallengeManager.Instance._MissionManager.UpdateMissionTime(0);
        ChallengeManager.Instance._MissionManager.UpdateMissionInfo(70009, _monIndex, _cntCond, _timeCond);
        NGUIChallenge_MissionStart _MissionStart = Util.GameNGUI.MissionStart(GameObject.Find("mission_Panel"), 70009, _monIndex, _cntCond, _timeCond);
        yield return 0;

        GameManager.Instance._Player.StartJoint();
        GameManager.Instance._EventManager.VisualizePillar(true);
        yield return 0;
        GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>().SkillControl(true);
        yield return new WaitWhile(() => _MissionStart._isActive);

        BaseStart(true, true, true);
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionControl());
    }
    IEnumerator MissionControl()
    {
        // Counts down by Time.deltaTime on each resumed step. The delay ends early if play stops.
        float _timer = 3f;
        while (_timer > 0 && GameManager.Instance._isPlaying)
        {
            _timer -= Time.deltaTime;
            yield return Coroutine.WaitPause;
        }

        CreateBoss();
        // Unity objects test false once destroyed, so this wait ends when the boss is destroyed or
        // play stops. A boss still alive at that point means failure.
        yield return new WaitWhile(() => _Boss && GameManager.Instance._isPlaying);

        if (!_Boss)
        {
            ChallengeManager.Instance._MissionManager.EndMission(true);
        }
        else
        {
            ChallengeManager.Instance._MissionManager.EndMission(false);
        }
        BaseEnd();
    }

    void CreateBoss()
    {
        int index = 0;
        // Maps _monIndex 21 to 29 onto spawn indices 0 to 8, so index is _monIndex minus 21. For
        // example, 24 gives 3.
        switch (_monIndex)
        {
            case 29:
                index = 8;
                break;
            case 28:
                index = 7;
                break;
            case 27:
                index = 6;
                break;
            case 26:
                index = 5;
                break;
            case 25:
                index = 4;
                break;
            case 24:
                index = 3;
                break;
            case 23:
                index = 2;
                break;
            case 22:
                index = 1;
                break;
            case 21:
                index = 0;
                break;
            default:
                Debug.Log("Wrong Index");
                return;
        }
        _Boss = GameManager.Instance._EnemyManager.EnemySpawn(index);
        // Flags the spawned enemy as a boss on its Enemy_Move component.
        _Boss.GetComponent<Enemy_Move>()._isBoss = true;
    }
}
