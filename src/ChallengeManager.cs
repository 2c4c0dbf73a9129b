using UnityEngine;

using Util;

/// <summary>
/// GameManager specialised for the challenge scene: builds the player and sub-managers, runs the
/// play clock and the back key, and hands the missions to ChallengeManager_Mission.
/// </summary>
public class ChallengeManager : GameManager
{
    private static ChallengeManager _Manager = null;

    [HideInInspector]
    public ChallengeManager_Mission _MissionManager;

    // NGUI
    [HideInInspector]
    public NGUILoad_LoadingWidget _LoadingWidget;

    // ATRIBUTE
    // One ad-funded restart per visit to the scene; the failed screen clears it once used.
    public bool _isAdsAvailable = true;

    /// <summary>
    /// Hides GameManager.Instance: reuses the instance in the scene, otherwise creates an empty
    /// one, whose Awake then spawns a player.
    /// </summary>
    public new static ChallengeManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
                if (_Manager == null)
                {
                    GameObject container = new GameObject("challengeManager");
                    _Manager = container.AddComponent<ChallengeManager>();
                    Debug.Log("ChallengeManager Created");
                }
            }
            return _Manager;
        }
    }

    #region UnityEngine
    /// <summary>
    /// The player and the sub-managers are made in Awake so they exist before any Start, including
    /// ChallengeManager_Mission's Start, which creates the first mission.
    /// </summary>
    void Awake()
    {
        GameObject _player = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
        _Player = _player.GetComponent<Snake_Body_Head>();
        _InputManager = gameObject.AddComponent<GameManager_Input>();
        _PoolManager = gameObject.AddComponent<GameManager_Pool>();
        _EnemyManager = gameObject.AddComponent<GameManager_Enemy>();
        _ItemManager = gameObject.AddComponent<GameManager_Item>();
        _EventManager = gameObject.AddComponent<GameManager_Event>();

        _MissionManager = gameObject.AddComponent<ChallengeManager_Mission>();
    }

    void Start()
    {
        // NGUI Select
        _SceneLoad = OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        // The failed screen shows this widget while the restart ad plays.
        _LoadingWidget = OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        _LoadingWidget._targetObject = this.gameObject;
        _Pause = GameNGUI.PausePopUp(GameObject.Find("popUp_Panel"));

        // AdColony Ad, for the restart offered by the failed screen
        AdvertisementManager.RequestAdColonyInterstitial();

        // The int overload of Random.Range excludes the upper bound, so this picks 0, 1 or 2.
        switch (Random.Range(0, 3))
        {
            case 2:
                AudioManager.Instance.PlayGameBGM("82_carChase");
                break;
            case 1:
                AudioManager.Instance.PlayGameBGM("83_fightMusic00");
                break;
            case 0:
                AudioManager.Instance.PlayGameBGM("84_fightMusic01");
                break;
            default:
                Debug.Log("Wrong BGM Index");
                break;
        }
    }

    void Update()
    {
        // The play clock only runs while unpaused; the mission deadlines are measured on it.
        if (!_isPause)
        {
            _timer += Time.deltaTime;
            if (_garbageCollectTimer < _timer)
            {
                // Forces a full collection at most once every 30 seconds of play time.
                _garbageCollectTimer = _timer + 30f;
                System.GC.Collect();
            }
        }

        // Back key: while paused it closes the topmost popup, during a mission it pauses, and
        // between missions it works the result or failed screen.
        if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject widget_Loading = GameObject.Find("widget_Loading");
            // Ignored while the loading widget is showing, e.g. during the restart ad.
            if (widget_Loading != null && widget_Loading.GetComponent<NGUILoad_LoadingWidget>()._isActive)
            {
                return;
            }

            if (_isPause)
            {
                GameObject popUp_Info = GameObject.Find("popUp_Info");
                if (popUp_Info)
                {
                    popUp_Info.GetComponent<NGUIPopUp_Info>().ExitButton();
                    return;
                }
                GameObject popUp_Pause = GameObject.Find("popUp_Pause");
                if (popUp_Pause)
                {
                    popUp_Pause.GetComponent<NGUIGame_Pause>().Button(0);
                    return;
                }
            }
            else if (ChallengeManager_Mission.InMission)
            {
                PauseButton(true);
            }
            else
            {
                GameObject popUp_Info = GameObject.Find("popUp_Info");
                if (popUp_Info)
                {
                    popUp_Info.GetComponent<NGUIPopUp_Info>().ExitButton();
                    return;
                }
                GameObject popUp_RewardInfo = GameObject.Find("popUp_RewardInfo");
                if (popUp_RewardInfo)
                {
                    popUp_RewardInfo.GetComponent<NGUIPopUp_RewardInfo>().Button(1);
                    return;
                }
                GameObject gameOver_MissionFailed = GameObject.Find("gameOver_MissionFailed");
                if (gameOver_MissionFailed)
                {
                    // The same as its exit button.
                    gameOver_MissionFailed.GetComponent<NGUIChallenge_MissionFailed>().Button(0);
                    return;
                }
                GameObject gameOver_MissionResult = GameObject.Find("gameOver_MissionResult");
                if (gameOver_MissionResult)
                {
                    gameOver_MissionResult.GetComponentInChildren<NGUIChallenge_MissionResult_Result>().BackButton();
                    return;
                }
            }
        }
    }
    #endregion

    // End
    /// <summary>
    /// Called by the player's head when it is destroyed, with its position. Clearing _isPlaying
    /// ends the running mission: every mission loop leaves on it (types 3 and 4 on the missing
    /// player) and calls EndMission(false), which opens the failed screen. A restart sets it
    /// again.
    /// </summary>
    public void FinishPlay(Vector3 position)
    {
        _isPlaying = false;
    }
}
