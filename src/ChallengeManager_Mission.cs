using UnityEngine;

/// <summary>
/// Runs the challenge missions in sequence: MissionIndex 0 to 9 selects Mission_Type00 to 09 (9 is
/// the boss) at the current StageLevel. It counts only during a mission, shows the result screen
/// on success and the failed screen otherwise.
/// </summary>
public class ChallengeManager_Mission : MonoBehaviour
{
    /// <summary>
    /// These are static so the missions, enemies and screens can read them without a reference.
    /// StageLevel is chosen before the scene (select screen, "ChallengeLevel" pref); Awake starts
    /// every visit at its first mission.
    /// </summary>
    static bool _inMission;
    static int _missionIndex;

    Mission _Mission;
    NGUIChallenge_MissionWidget _NGUIMissionInfo;
    // Made on the first success and kept for the whole visit: it banks the rewards of every
    // cleared mission until they are settled.
    NGUIChallenge_MissionResult _NGUIMissionResult;

    public static bool InMission { get { return _inMission; } }
    // 0 to Lib.Bal._maxStage; -1 while none is chosen.
    public static int StageLevel { get; set; }
    // 0 to Lib.Bal._maxMission.
    public static int MissionIndex { get { return _missionIndex; } }
    // Shown one-based, e.g. StageLevel 2 and MissionIndex 4 read "3-5".
    public static string StageIndex { get { return (StageLevel + 1) + "-" + (_missionIndex + 1); } }
    // The current mission's enemy speed factor (MONSPD), set as the mission starts.
    public static float EnemySpeed { get; set; }

    void Awake()
    {
        _missionIndex = 0;
        _inMission = false;
        _NGUIMissionInfo = GameObject.Find("mission_Widget").GetComponent<NGUIChallenge_MissionWidget>();
    }
    void Start()
    {
        CreateMission();
    }

    public void StartMission()
    {
        _inMission = true;
        ChallengeManager.Instance._isInteractionOn = true;
    }
    /// <summary>
    /// Called by the result screen's continue: after the boss mission the next stage starts at its
    /// first mission. There is no continue after the last stage's boss.
    /// </summary>
    public void StartNextMission()
    {
        _missionIndex++;
        if (_missionIndex > Lib.Bal._maxMission)
        {
            _missionIndex = 0;
            StageLevel++;
        }
        CreateMission();
    }
    /// <summary>
    /// Called by the failed screen's ad reward: the same mission again. The player is respawned
    /// only if it died; a mission can also fail on time with the player alive.
    /// </summary>
    public void RestartMission()
    {
        if (!GameManager.Instance._Player)
        {
            GameObject _player = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
            GameManager.Instance._Player = _player.GetComponent<Snake_Body_Head>();
        }
        ChallengeManager.Instance._isPlaying = true;
        CreateMission();
    }
    void CreateMission()
    {
        switch (_missionIndex)
        {
            case 9:
                _Mission = new Mission_Type09(StageLevel);
                _Mission.StartMission();
                break;
            case 8:
                _Mission = new Mission_Type08(StageLevel);
                _Mission.StartMission();
                break;
            case 7:
                _Mission = new Mission_Type07(StageLevel);
                _Mission.StartMission();
                break;
            case 6:
                _Mission = new Mission_Type06(StageLevel);
                _Mission.StartMission();
                break;
            case 5:
                _Mission = new Mission_Type05(StageLevel);
                _Mission.StartMission();
                break;
            case 4:
                _Mission = new Mission_Type04(StageLevel);
                _Mission.StartMission();
                break;
            case 3:
                _Mission = new Mission_Type03(StageLevel);
                _Mission.StartMission();
                break;
            case 2:
                _Mission = new Mission_Type02(StageLevel);
                _Mission.StartMission();
                break;
            case 1:
                _Mission = new Mission_Type01(StageLevel);
                _Mission.StartMission();
                break;
            case 0:
                _Mission = new Mission_Type00(StageLevel);
                _Mission.StartMission();
                break;
            default:
                Debug.Log("Wrong Index: " + _missionIndex);
                break;
        }
    }

    // Counts outside a running mission are dropped, which also guards against _Mission being null.
    public void EnemyCnt(string enemyName, bool isMut)
    {
        if (_inMission)
        {
            _Mission.EnemyCnt(enemyName, isMut);
        }
    }
    public void ItemCnt(string itemName)
    {
        if (_inMission)
        {
            _Mission.ItemCnt(itemName);
        }
    }
    public void EventCnt(string eventName)
    {
        if (_inMission)
        {
            _Mission.EventCnt(eventName);
        }
    }

    public void UpdateMissionIndex()
    {
        _NGUIMissionInfo.UpdateMissionIndex();
    }
    public void UpdateMissionInfo(int textNo, int monIndex, int cntCond, float timeCond)
    {
        _NGUIMissionInfo.UpdateInfo(textNo, monIndex, cntCond, timeCond);
    }
    public void UpdateMissionProgress(int progress, int cntCond)
    {
        _NGUIMissionInfo.UpdateProgress(progress, cntCond);
    }
    public void UpdateMissionTime(float time)
    {
        _NGUIMissionInfo.UpdateTime(time);
    }

    /// <summary>
    /// MissionIndex stays on the finished mission here: the result screen scores it and picks its
    /// buttons from it, and only its continue moves on (StartNextMission).
    /// </summary>
    public void EndMission(bool isMissionSuccess)
    {
        _inMission = false;
        ChallengeManager.Instance._isInteractionOn = false;
        if (isMissionSuccess)
        {
            if (!_NGUIMissionResult)
            {
                _NGUIMissionResult = Util.GameNGUI.MissionResult(GameObject.Find("gameOver_Panel"));
                // The first result of a visit has no pending reward yet: the reward of the mission
                // just cleared is set as pending so it is banked below, as a pending reward is
                // after a stage change.
                _NGUIMissionResult.SetNextReward();
            }
            // Banks the pending reward, sets the next one, then shows the score and buttons.
            _NGUIMissionResult.ShowMissionResult();
        }
        else
        {
            Util.GameNGUI.MissionFailed(GameObject.Find("gameOver_Panel"));
        }
    }
}
