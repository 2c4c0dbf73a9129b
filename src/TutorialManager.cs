/*
 * Game manager for the tutorial scene, reached through a singleton that is found or created on
 * first use. Awake builds the player and the helper managers, and Start sets up the UI and plays a
 * random background track. Update advances the game timer, forces periodic garbage collection, and
 * routes the Escape key to whichever popup is open. LoadClassicEasy leaves the tutorial for the
 * easy classic mode.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public class TutorialManager : GameManager
{
    static TutorialManager _Manager = null;
    [HideInInspector] public TutorialManager_Mission _MissionManager;

    /// <summary>
    /// Returns the scene's existing TutorialManager if one is found; otherwise it creates a new
    /// GameObject holding the component. The result is cached in _Manager.
    /// </summary>
    public static TutorialManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;

                if (_Manager == null)
                {
                    var container = new GameObject("tutorialManager");
                    _Manager = container.AddComponent<TutorialManager>();
                    Debug.Log("TutorialManager Created");
                }
            }
            return _Manager;
        }
    }

    void Awake()
    {
        // The player and every helper manager are created in Awake because
        // TutorialManager_Mission's Start builds the first mission, which uses them. The mission
        // manager is added last.
        GameObject _player = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
        _Player = _player.GetComponent<Snake_Body_Head>();
        _InputManager = gameObject.AddComponent<GameManager_Input>();
        _PoolManager = gameObject.AddComponent<GameManager_Pool>();
        _EnemyManager = gameObject.AddComponent<GameManager_Enemy>();
        _ItemManager = gameObject.AddComponent<GameManager_Item>();
        _EventManager = gameObject.AddComponent<GameManager_Event>();

        _MissionManager = gameObject.AddComponent<TutorialManager_Mission>();
    }

    void Start()
    {
        _SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _Pause = Util.GameNGUI.PausePopUp(GameObject.Find("popUp_Panel"));

        // Random.Range with int arguments excludes the upper bound, so one of the cases 0 to 2 is
        // picked.
        switch (UnityEngine.Random.Range(0, 3))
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
        // The timer advances only while unpaused, so mission deadlines that are based on it freeze
        // during a pause.
        if (!_isPause)
        {
            _timer += Time.deltaTime;

            // Forces a collection at most once every 30 seconds of game time. For example, with
            // _garbageCollectTimer at 0 and _timer at 0.1, a collection runs and the next one is
            // due at 30.1.
            if (_garbageCollectTimer < (float)_timer)
            {
                _garbageCollectTimer = (float)_timer + 30.0f;
                System.GC.Collect();
            }
        }

        // Escape handling is skipped entirely while TitleManager._firstPlay is set.
        if (!TitleManager._firstPlay)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (_isPlaying)
                {
                    // While paused, Escape first closes an info popup if one is open, and
                    // otherwise presses button 0 of the pause popup. Each branch returns after
                    // handling a single popup.
                    if (_isPause)
                    {
                        GameObject _Info = GameObject.Find("popUp_Info");
                        if (_Info)
                        {
                            _Info.GetComponent<NGUIPopUp_Info>().ExitButton();
                            return;
                        }
                        GameObject _Pause = GameObject.Find("popUp_Pause");
                        if (_Pause)
                        {
                            _Pause.GetComponent<NGUIGame_Pause>().Button(0);
                            return;
                        }
                    }
                    else
                    {
                        PauseButton(true);
                    }
                }
                else
                {
                    // After play ends, Escape acts only while the classic game-over popup exists,
                    // and it checks in a fixed order. It does nothing while the loading widget is
                    // active, then closes info, then reward info, does nothing while the share
                    // popup is open, then closes keyboard, and only when none apply returns to the
                    // main menu.
                    GameObject _ClassicGameOver = GameObject.Find("popUp_ClassicGameOver");
                    if (_ClassicGameOver)
                    {
                        GameObject _LoadingWidget = GameObject.Find("widget_Loading");
                        if (_LoadingWidget != null && _LoadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                        {
                            return;
                        }

                        GameObject _Info = GameObject.Find("popUp_Info");
                        if (_Info)
                        {
                            _Info.GetComponent<NGUIPopUp_Info>().ExitButton();
                            return;
                        }

                        GameObject _RewardInfo = GameObject.Find("popUp_RewardInfo");
                        if (_RewardInfo)
                        {
                            _RewardInfo.GetComponent<NGUIPopUp_RewardInfo>().Button(1);
                            return;
                        }

                        GameObject _ShareInfo = GameObject.Find("popUp_Share");
                        if (_ShareInfo)
                        {
                            return;
                        }

                        GameObject _KeyboardInfo = GameObject.Find("popUp_Keyboard");
                        if (_KeyboardInfo != null)
                        {
                            _KeyboardInfo.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                            return;
                        }

                        LoadScene(Lib.Enum.SceneNum.MainMenu);
                    }
                }
            }
        }
    }

    //본 게임으로 이행시
    public void LoadClassicEasy()
    {
        // Resets the classic level to 0 in both the saved prefs and ClassicManager's static field,
        // and bumps a play counter, before switching scenes.
        ObscuredPrefs.SetInt("ClassicLevel", 0);
        ClassicManager._level = 0;
        Util.PlayerPref.AddInt("ClassEasyCnt");

        // Music is stopped before the scene switch with the loading bar.
        AudioManager.Instance.StopBGM();
        _SceneLoad.LoadWithBar(Lib.Scn._03ClassicPlay);
    }
}
