/*
 * Runs the invasion mode as a lazily found singleton derived from GameManager. Awake spawns the
 * player from its prefab and attaches the input, pool, enemy, item, event and section managers to
 * this same object, so they exist before any Start runs. Start picks background music, starts item
 * and event spawning and schedules a laser obstacle. Update advances the play timer, adds survival
 * score and routes the Escape key to pause or to the game-over popups. FinishPlay ends play after
 * a delay and shows the game-over panel.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;
using Util;

public class InvasionManager : GameManager
{
    /// <summary>
    /// Cached instance behind Instance, filled on first access.
    /// </summary>
    private static InvasionManager _Manager = null;
    /// <summary>
    /// Play time at which the last survival point was given.
    /// </summary>
    private ObscuredFloat _extraPointTimer = 0f;

    public ObscuredInt _score = 0;
    [HideInInspector]
    public InvasionManager_Section _SectionManager = null;

    void Awake()
    {
        GameObject snake = (GameObject)Instantiate(Resources.Load("Prefabs/Player/player2D"));
        _Player = snake.GetComponent<Snake_Body_Head>();
        _InputManager = gameObject.AddComponent<GameManager_Input>();
        _PoolManager = gameObject.AddComponent<GameManager_Pool>();
        _EnemyManager = gameObject.AddComponent<GameManager_Enemy>();
        _ItemManager = gameObject.AddComponent<GameManager_Item>();
        _EventManager = gameObject.AddComponent<GameManager_Event>();
        _SectionManager = gameObject.AddComponent<InvasionManager_Section>();
    }

    /// <summary>
    /// Returns the cached manager, otherwise the first one in the scene, otherwise a new object
    /// named invasionManager with the component added. A newly created one runs its own Awake,
    /// which spawns a player and adds the sub-managers.
    /// </summary>
    public static InvasionManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(InvasionManager)) as InvasionManager;
                if (_Manager == null)
                {
                    GameObject newObj = new GameObject();
                    newObj.name = "invasionManager";
                    _Manager = newObj.AddComponent<InvasionManager>();
                    Debug.Log("InvasionManager Created");
                }
            }
            return _Manager;
        }
     }

    void Start()
    {
        _SceneLoad = OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _Pause = GameNGUI.PausePopUp(GameObject.Find("popUp_Panel"));

        // Random.Range with int arguments excludes the upper bound, so this picks 0, 1 or 2, one
        // track each.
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

        _EventManager.InvasionStart();
        _ItemManager.InvasionStart();
        StartCoroutine(CreateLaserObstacle());
    }

    void Update()
    {
        if (_isPause == false)
        {
            // Play time advances only while unpaused, so both the collection interval and the
            // survival points ignore paused time.
            _timer += Time.deltaTime;
            // Forces a garbage collection at most once every 30 seconds of play time.
            if (_garbageCollectTimer < _timer)
            {
                _garbageCollectTimer = _timer + 30f;
                System.GC.Collect();
            }

            if (_Player)
            {
                // One point per half second survived: at _timer 10.6 with the last point given at
                // 10.0, the gap of 0.6 exceeds 0.5, so the score rises by one and the reference
                // moves to 10.6.
                if (_timer - _extraPointTimer > 0.5f)
                {
                    _extraPointTimer = _timer;
                    _score++;
                }
            }
        }

        if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
        {
            // While playing and paused, Escape first closes the info popup if one is open and
            // otherwise presses the pause popup's button 0. While playing and not paused, Escape
            // pauses.
            if (_isPlaying)
            {
                if (_isPause)
                {
                    GameObject popUpInfo = GameObject.Find("popUp_Info");
                    if (popUpInfo)
                    {
                        popUpInfo.GetComponent<NGUIPopUp_Info>().ExitButton();
                        return;
                    }
                    else
                    {
                        GameObject popUpPause = GameObject.Find("popUp_Pause");
                        if (popUpPause)
                        {
                            popUpPause.GetComponent<NGUIGame_Pause>().Button(0);
                            return;
                        }
                    }
                }
                else
                {
                    PauseButton(true);
                }
            }
            else
            {
                // After play ends, Escape acts only when the invasion game-over dialog exists. It
                // does nothing while the loading widget is active. Otherwise it closes the first
                // open popup among description, card info and keyboard, checked in that order.
                // Only when none is open does it load the invasion select scene.
                GameObject go_Dialog = GameObject.Find("gameOver_Invasion");
                if (go_Dialog)
                {
                    GameObject loadingWidget = GameObject.Find("widget_Loading");
                    if (loadingWidget != null && loadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                    {
                        return;
                    }

                    GameObject go_PopUp = GameObject.Find("popUp_Description");
                    if (go_PopUp != null)
                    {
                        go_PopUp.GetComponent<NGUIPopUp_Description>().OnClick();
                        return;
                    }

                    //ItemCard Info창이 켜져있을경우 꺼지게하기
                    GameObject go_CardInfoPopUp = GameObject.Find("popUp_CardInfo");
                    if (go_CardInfoPopUp != null)
                    {
                        go_CardInfoPopUp.GetComponent<NGUIPopUp_CardInfo>().OnClick();
                        return;
                    }

                    GameObject go_Keyboard = GameObject.Find("popUp_Keyboard");
                    if(go_Keyboard!=null)
                    {
                        go_Keyboard.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                        return;
                    }
                    LoadScene(Lib.Scn._12InvasionSelect);
                }
            }
        }
    }

    IEnumerator CreateLaserObstacle()
    {
        // Spawns one laser obstacle per play: after 30 seconds of play it also waits until the
        // player is gone or more than 5 units from the origin.
        yield return Coroutine.WaitForSecondsInPlay(30f);

        yield return new WaitUntil(() => GameManager.Instance._Player == false || Vector2.Distance(GameManager.Instance._Player.transform.position, Vector2.zero) > 5f);

        Instantiate(Resources.Load<GameObject>("Prefabs/Other/laser_Obstacle"));
    }

    public void FinishPlay()
    {
        StartCoroutine(FinishPlaySequence());
    }

    /// <summary>
    /// Clears _isPlaying after three seconds, which switches Update's Escape handling to the
    /// game-over branch, then waits one frame before building the game-over panel.
    /// </summary>
    IEnumerator FinishPlaySequence()
    {
        yield return Coroutine.WaitForSecondsInPlay(3f);
        _isPlaying = false;
        yield return null;
        GameNGUI.InvasionGameOver(GameObject.Find("gameOver_Panel"));
    }
}
