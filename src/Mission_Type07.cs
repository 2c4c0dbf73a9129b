/*
 * Runs a timed challenge in which the player must defeat a set number of one chosen enemy kind
 * before time runs out. StartMission launches MissionPreLoad on the mission manager.
 * MissionPreLoad fills the mission UI, shows the start popup and prepares the player, then waits
 * for the popup to close before spawning enemies and handing over to MissionControl.
 * MissionControl polls the shared _enemyCnt each frame against _cntCond and the remaining time,
 * reports success or failure, and calls BaseEnd. EnemyCnt is called for each defeated enemy and
 * raises _enemyCnt only when the name and flag match the target chosen by _monIndex.
 */
using System.Collections;
using UnityEngine;

public class Mission_Type07 : Mission
{
    /// <summary>
    /// Kills that matched the target so far. EnemyCnt writes it, and MissionControl reads it both
    /// to leave its loop and to decide the result.
    /// </summary>
    private int _enemyCnt;

    public Mission_Type07(int i_missionLevel) : base(i_missionLevel, 7)
    {
    }

    public override void StartMission()
    {
        // The coroutine runs on the mission manager component, so it lives and stops with that
        // component rather than with this plain object.
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
    }

    IEnumerator MissionPreLoad()
    {
        // The UI is filled before the start popup appears, so the widget and the popup show the
        // same count and time conditions.
        ChallengeManager.Instance._MissionManager.UpdateMissionIndex();
        ChallengeManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
        ChallengeManager.Instance._MissionManager.UpdateMissionInfo(70007, _monIndex, _cntCond, _timeCond);
        NGUIChallenge_MissionStart _MissionStart = Util.GameNGUI.MissionStart(GameObject.Find("mission_Panel"), 70007, _monIndex, _cntCond, _timeCond);
        // Waits one frame after building the popup before touching the player.
        yield return 0;

        GameManager.Instance._Player.StartJoint();
        GameManager.Instance._EventManager.VisualizePillar(true);
        yield return 0;
        GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>().SkillControl(true);
        // Nothing is spawned and no deadline is taken until the start popup reports itself
        // inactive, so reading the popup does not use up mission time.
        yield return new WaitWhile(() => _MissionStart._isActive);

        // Base setup, enemy creation and the control loop all run only after the popup closes.
        // Starting MissionControl earlier would start the countdown while the popup is still
        // shown.
        BaseStart(true, true, true);
        InstantiateNeededEnemy();
        ChallengeManager.Instance._MissionManager.StartCoroutine(MissionControl());
    }
    IEnumerator MissionControl()
    {
        // The deadline is fixed on the game timer when the loop starts. For example, timer 100 and
        // _timeCond 60 give 160, and at timer 130 the UI is sent 30.
        float _finishTime = (float)GameManager.Instance._timer + _timeCond;
        // Leaves the loop when time is up, the target count is reached, or play stops. Only the
        // count decides the result below, so a timeout and a stop of play both end as a failure.
        while (_finishTime - (float)GameManager.Instance._timer > 0 && _enemyCnt < _cntCond && GameManager.Instance._isPlaying)
        {
            ChallengeManager.Instance._MissionManager.UpdateMissionTime(_finishTime - (float)GameManager.Instance._timer);
            yield return Coroutine.WaitPause;
        }
        if (_enemyCnt >= _cntCond)
        {
            ChallengeManager.Instance._MissionManager.EndMission(true);
        }
        else
        {
            ChallengeManager.Instance._MissionManager.EndMission(false);
        }
        BaseEnd();
    }

    public override void EnemyCnt(string enemyName, bool isMut)
    {
        // _monIndex 1 to 9 count kills with isMut false, and 11 to 19 count kills with isMut true;
        // n and n+10 target the same prefab name. For example, with _monIndex 13 a defeated
        // "enemy2D_02_apache(Clone)" with isMut true adds one, while with _monIndex 3 the same
        // kill adds nothing.
        switch (_monIndex)
        {
            case 19:
                // Names are compared with the "(Clone)" suffix that Unity appends to instantiated
                // objects, so only spawned instances match.
                if (enemyName == "enemy2D_08_madDog(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    // Progress is pushed on every counted kill, so the widget shows, say, 3 of 5
                    // right after the third matching kill.
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 18:
                if (enemyName == "enemy2D_07_raiden(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 17:
                if (enemyName == "enemy2D_06_carrier(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 16:
                if (enemyName == "enemy2D_05_valkyrie(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 15:
                if (enemyName == "enemy2D_04_wraith(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 14:
                if (enemyName == "enemy2D_03_rockWormHead(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 13:
                if (enemyName == "enemy2D_02_apache(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 12:
                if (enemyName == "enemy2D_01_blackEagle(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 11:
                if (enemyName == "enemy2D_00_tomcat(Clone)" && isMut == true)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 9:
                if (enemyName == "enemy2D_08_madDog(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 8:
                if (enemyName == "enemy2D_07_raiden(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 7:
                if (enemyName == "enemy2D_06_carrier(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 6:
                if (enemyName == "enemy2D_05_valkyrie(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 5:
                if (enemyName == "enemy2D_04_wraith(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 4:
                if (enemyName == "enemy2D_03_rockWormHead(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 3:
                if (enemyName == "enemy2D_02_apache(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 2:
                if (enemyName == "enemy2D_01_blackEagle(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            case 1:
                if (enemyName == "enemy2D_00_tomcat(Clone)" && isMut == false)
                {
                    _enemyCnt++;
                    ChallengeManager.Instance._MissionManager.UpdateMissionProgress(_enemyCnt, _cntCond);
                }
                break;
            // Any other index, including 10, only logs and leaves the count unchanged.
            default:
                Debug.Log("Wrong Index");
                return;
        }
    }
}
