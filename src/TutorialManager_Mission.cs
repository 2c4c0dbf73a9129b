/*
 * Steps the player through the tutorial missions in order. _missionType picks which
 * TutorialMission class CreateMission builds and starts. On success EndMission advances to the
 * next type; on failure it recreates the player and restarts the same type. The static _inMission
 * and _isRestart flags are shared with the missions, which read IsRestart to choose their intro
 * text, and the counter methods forward game events to the current mission only while _inMission
 * is set.
 */
using UnityEngine;

public class TutorialManager_Mission : MonoBehaviour
{
    /// <summary>
    /// Static, so other code reads these flags through InMission and IsRestart without a reference
    /// to this component.
    /// </summary>
    static bool _inMission;
    static bool _isRestart;
    int _missionType;

    TutorialMission _Mission;
    NGUITutorial_MissionWidget _NGUIMissionInfo;

    public static bool InMission { get { return _inMission; } }
    public static bool IsRestart { get { return _isRestart; } }

    void Awake()
    {
        _missionType = 0;
        _inMission = false;
        // Needs an object named "mission_Widget" carrying NGUITutorial_MissionWidget when Awake
        // runs; every Update method below writes to it.
        _NGUIMissionInfo = GameObject.Find("mission_Widget").GetComponent<NGUITutorial_MissionWidget>();
    }
    void Start()
    {
        CreateMission();
    }

    public void StartMission()
    {
        _inMission = true;
        TutorialManager.Instance._isInteractionOn = true;
    }
    public void RestartMission()
    {
        // A new player is instantiated before the mission is recreated. For mission types above 1,
        // the player's joint is started at once.
        GameObject _player = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
        GameManager.Instance._Player = _player.GetComponent<Snake_Body_Head>();
        if (_missionType > 1)
        {
            GameManager.Instance._Player.StartJoint();
        }
        CreateMission();
    }
    void CreateMission()
    {
        // After the last case, type 6, one more success sets _missionType to 7, and this only logs
        // the index.
        switch (_missionType)
        {
            case 6:
                _Mission = new TutorialMission_Type06();
                _Mission.StartMission();
                break;
            case 5:
                _Mission = new TutorialMission_Type05();
                _Mission.StartMission();
                break;
            case 4:
                _Mission = new TutorialMission_Type04();
                _Mission.StartMission();
                break;
            case 3:
                _Mission = new TutorialMission_Type03();
                _Mission.StartMission();
                break;
            case 2:
                _Mission = new TutorialMission_Type02();
                _Mission.StartMission();
                break;
            case 1:
                _Mission = new TutorialMission_Type01();
                _Mission.StartMission();
                break;
            case 0:
                _Mission = new TutorialMission_Type00();
                _Mission.StartMission();
                break;
            default:
                Debug.Log("Wrong Index: " + _missionType);
                break;
        }
    }

    public void EnemyCnt()
    {
        // Events that arrive before a mission's BaseStart or after EndMission are dropped, since
        // _inMission is false then.
        if(_inMission)
        {
            _Mission.EnemyCnt();
        }
    }
    public void EventCnt()
    {
        if(_inMission)
        {
            _Mission.EventCnt();
        }
    }
    public void SkillCnt()
    {
        if (_inMission)
        {
            _Mission.SkillCnt();
        }
    }
    public void ItemCnt()
    {
        if(_inMission)
        {
            _Mission.ItemCnt();
        }
    }

    public void UpdateMissionInfo(int textNo, int cntCond, float timeCond)
    {
        _NGUIMissionInfo.UpdateInfo(textNo, cntCond, timeCond);
    }
    public void UpdateMissionProgress(int progress, int cntCond)
    {
        _NGUIMissionInfo.UpdateProgress(progress, cntCond);
    }
    public void UpdateMissionTime(float time)
    {
        _NGUIMissionInfo.UpdateTime(time);
    }

    public void EndMission(bool isMissionSuccess)
    {
        // Clearing _inMission first keeps counter events from reaching the finished mission while
        // the next one is built.
        _inMission = false;
        TutorialManager.Instance._isInteractionOn = false;
        if (isMissionSuccess)
        {
            _isRestart = false;
            // Unity objects test false once destroyed, so a player lost during a successful
            // mission is recreated before advancing.
            if (!GameManager.Instance._Player)
            {
                GameObject _player = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
                GameManager.Instance._Player = _player.GetComponent<Snake_Body_Head>();
                if (_missionType > 1)
                {
                    GameManager.Instance._Player.StartJoint();
                }
            }
            _missionType++;
            CreateMission();
        }
        else
        {
            // _isRestart stays true until some mission succeeds, so the restarted mission shows
            // its failure text.
            _isRestart = true;
            RestartMission();
        }
    }
}
