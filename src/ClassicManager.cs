/*
 * Runs one classic-mode play session: Awake spawns the player prefab and attaches the input, pool,
 * enemy, item and event managers, and Start wires the NGUI panels, requests interstitial ads,
 * picks a random music track and calls ClassicStart on the enemy, item and event managers. Each
 * unpaused frame, Update advances the shared play timer, adds score over time and rotates the
 * music as the score grows. Escape closes the topmost popup, opens pause, or leaves the game-over
 * screen. FinishPlay ends the run after a delay, may show story popups chosen by score and stored
 * counters, then opens the game-over panel with score, coins and play time.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassicManager : GameManager
{
    /// <summary>
    /// Cached singleton, filled on first Instance access rather than in Awake.
    /// </summary>
    private static ClassicManager _Manager = null;

    // NGUI
    [HideInInspector]
    public NGUILoad_LoadingWidget _LoadingWidget;
    /// <summary>
    /// Hides GameManager.Instance with the derived type. It returns the cached manager, otherwise
    /// the first ClassicManager in the scene, otherwise one added to a new GameObject.
    /// </summary>
    public new static ClassicManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(ClassicManager)) as ClassicManager;
                if (_Manager == null)
                {
                    GameObject container = new GameObject("classicManager");
                    _Manager = container.AddComponent<ClassicManager>();
                    Debug.Log("ClassicManager Created");
                }
            }
            return _Manager;
        }
    }

    // BGM
    private int _bgmIndex;
    /// <summary>
    /// Score mark of the last music change, advanced in fixed steps of Lib.Bal._bgmChangeScore by
    /// Update.
    /// </summary>
    private float _bgmCounter;
    private List<AudioClip> _BGMClipList; // < 오디오 클립list 

    /// <summary>
    /// Values of _level.
    /// </summary>
    public enum Level { normal = 0, hard = 1, pro = 2 }
    public static int _level = 0;
    /// <summary>
    /// Ascending score thresholds that StoryLine counts past to decide how many progress stories
    /// are due; order matters because the scan stops at the first threshold not exceeded.
    /// </summary>
    public static int[] _scoreProgressArray = {5000, 10000, 20000, 30000, 40000};

    public ObscuredInt _score = 0;
    public ObscuredInt _coins = 0;
    public ObscuredInt _keys = 0;
    /// <summary>
    /// Timer value at which the last passive score point was granted.
    /// </summary>
    private ObscuredFloat _extraPointTimer;
    /// <summary>
    /// Builds the player and sub-managers in Awake so they exist before Start calls ClassicStart on
    /// them.
    /// </summary>
    private new void Awake()
    {
        GameObject playerGO = Instantiate(Resources.Load("Prefabs/Player/player2D")) as GameObject;
        _Player = playerGO.GetComponent<Snake_Body_Head>();
        _InputManager = gameObject.AddComponent<GameManager_Input>();
        _PoolManager = gameObject.AddComponent<GameManager_Pool>();
        _EnemyManager = gameObject.AddComponent<GameManager_Enemy>();
        _ItemManager = gameObject.AddComponent<GameManager_Item>();
        _EventManager = gameObject.AddComponent<GameManager_Event>();
    }
    private void Start()
    {
        // NGUI Select
        _SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        _LoadingWidget._targetObject = this.gameObject;
        _Pause = Util.GameNGUI.PausePopUp(GameObject.Find("popUp_Panel"));

        // GoogleMobileAds
        if (Application.platform == RuntimePlatform.Android)
            GoogleMobileAdsPlugin.Instance.RequestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            GoogleMobileAdsPlugin.Instance.RequestInterstitial("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");

        // AdColony Ad
        AdvertisementManager.RequestAdColonyInterstitial();  

        // BGM
        _BGMClipList = PreloadAudioClips(new List<string>()
        {
            "82_carChase",
            "83_fightMusic00",
            "84_fightMusic01"
        });
        // Random.Range with int arguments excludes the max, so with three clips the start index is
        // 0, 1 or 2; SwitchBGM steps onward from here.
        _bgmIndex = Random.Range(0, _BGMClipList.Count);
        AudioManager.Instance.PlayGameBGM(_BGMClipList[_bgmIndex]);

        // Event
        _EnemyManager.ClassicStart();
        _ItemManager.ClassicStart();
        _EventManager.ClassicStart();
    }

    private void Update()
    {
        // 타임 정지
        if (!_isPause)
        {
            // Timer
            _timer = (float)_timer + Time.deltaTime;
            // Forces a garbage collection at most once per 30 seconds of unpaused play time; both
            // timers start at 0, so the first collection runs on the first unpaused frame.
            if (_garbageCollectTimer < (float)_timer)
            {
                _garbageCollectTimer = (float)_timer + 30;
                System.GC.Collect();
            }
            if (_Player)
            {
                // Adds one point whenever more than half a second has passed since the last one,
                // about two points per second; the mark jumps to the current timer, so a long
                // frame grants one point, not several.
                if ((float)_timer - (float)_extraPointTimer > .5f)
                {
                    _extraPointTimer = _timer;
                    _score++;
                }

                // The counter moves one step per switch, so a large jump changes track once per
                // frame until it catches up: with a step of 1000 and score 2500 it goes 0 to 1000
                // to 2000 over two frames.
                if ((int)_score - _bgmCounter > Lib.Bal._bgmChangeScore)
                {
                    _bgmCounter += Lib.Bal._bgmChangeScore;
                    SwitchBGM();
                }
            }
        }

        // 일시정지 및 탈출
        if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
        {
            // While playing, Escape opens pause; if already paused it closes the info popup first,
            // and only without one presses button 0 of the pause popup. Each branch returns, so
            // one key press does one action.
            if (_isPlaying)
            {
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
                else
                {
                    PauseButton(true);
                }
            }
            else
            {
                // After play ends, Escape acts only on the classic game-over screen and does
                // nothing while the loading widget is active.
                GameObject gameOver_Classic = GameObject.Find("gameOver_Classic");
                if (gameOver_Classic)
                {
                    GameObject loading = GameObject.Find("widget_Loading");
                    if ((loading != null) && loading.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                    {
                        return;
                    }

                    // Popups are checked in a fixed order and only the first one found is closed
                    // per press; with none open, Escape returns to the classic select scene.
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

                    GameObject popUp_RequestBox = GameObject.Find("popUp_RequestBox");
                    if (popUp_RequestBox != null)
                    {
                        popUp_RequestBox.GetComponent<NGUIPopUp_RequestBox>().ExitButton();
                        return;
                    }

                    GameObject popUp_Keyboard= GameObject.Find("popUp_Keyboard");
                    if (popUp_Keyboard != null)
                    {
                        popUp_Keyboard.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                        return;
                    }

                    LoadScene(Lib.Scn._02ClassicSelect);
                }
            }
        }
    }

    // BGM
    List<AudioClip> PreloadAudioClips(List<string> clipNameList)
    {
        // Loads each named clip from the BGM resource folder in list order, so indexes match the
        // name list.
        List<AudioClip> _clipList = new List<AudioClip>();

        for (int i = 0; i < clipNameList.Count; i++)
        {
            _clipList.Add(Resources.Load<AudioClip>("AudioClips/BGM/" + clipNameList[i]));
        }
        return _clipList;
    }
    public void SwitchBGM()
    {
        // Steps to the next clip and wraps after the last, e.g. index 2 of 3 goes to 0.
        _bgmIndex++;
        if (_bgmIndex == _BGMClipList.Count)
        {
            _bgmIndex = 0;
        }
        AudioManager.Instance.PlayGameBGM(_BGMClipList[_bgmIndex]);
    }

    // End
    public void FinishPlay()
    {
        // Run as a coroutine so the game-over flow can wait across frames.
        StartCoroutine(FinishPlaySequence());
    }
    private IEnumerator FinishPlaySequence()
    {
        // Play time is captured before the 3-second wait so the wait is not counted.
        float _playTime = _timer;
        yield return Coroutine.WaitForSecondsInPlay(3f);

        // Clearing _isPlaying routes Escape to the game-over branch of Update and stops
        // PauseButton from pausing the classic scene.
        _isPlaying = false;
        yield return 0;

        // Story popups are skipped on the first play; the game-over panel appears only after
        // StoryLine finishes.
        if (!TitleManager._firstPlay)
        {
            yield return StartCoroutine(StoryLine());
        }
        Util.GameNGUI.ClassicGameOver(GameObject.Find("gameOver_Panel"), _score, _coins, _playTime);
    }
    private IEnumerator StoryLine()
    {
        // The taunt counter is bumped on every finished run, whatever the score.
        Util.PlayerPref.AddInt("ClassicTauntCnt");
        if ((int)_score < 3000)
        {
            // Below 3000 points, once the stored counter exceeds 2, a random text id from 40870 to
            // 40890 is shown and the counter is reset to 0.
            if (ObscuredPrefs.GetInt("ClassicTauntCnt") > 2)
            {
                NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                _StoryText.SetText(Random.Range(40870, 40891));
                yield return 0;
                // Blocks until the popup reports itself inactive.
                yield return new WaitWhile(() => _StoryText._isActive);
                ObscuredPrefs.SetInt("ClassicTauntCnt", 0);
            }
        }
        else
        {
            int _storyInt = 0;
            // Counts thresholds the score strictly exceeds: 25000 passes 5000, 10000 and 20000,
            // stops at 30000, and gives 3.
            for (int i = 0; i < _scoreProgressArray.Length; i++)
            {
                if ((int)_score > _scoreProgressArray[i])
                {
                    _storyInt = i + 1;
                }
                else
                {
                    break;
                }
            }
            // The clamp caps the result at 4, so a score above 40000 gives 4, not 5.
            _storyInt = Mathf.Clamp(_storyInt, 0, _scoreProgressArray.Length - 1);
            yield return 0;
            if (_storyInt > 0)
            {
                // Only stories between the stored index and the new one are shown, one after
                // another: history 1 and _storyInt 3 show ids 40861 and 40862, then store 3. A
                // lower score never lowers the stored value.
                int _storyIntHistory = ObscuredPrefs.GetInt("ClassicStoryInt");
                if (_storyIntHistory < _storyInt)
                {
                    for (int i = _storyIntHistory; i < _storyInt; i++)
                    {
                        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                        _StoryText.SetText(40860 + i);
                        yield return 0;
                 
                        yield return new WaitWhile(() => _StoryText._isActive);
                    }
                    ObscuredPrefs.SetInt("ClassicStoryInt", _storyInt);
                }
            }          
        }
    }
}
