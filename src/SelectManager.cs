/*
 * Runs the card and mode selection scene. The player picks a card, sees the stored best records,
 * and enters Classic, Challenge or Invasion play, which costs a heart or a key. Escape closes
 * whichever popup is open. Start restores the card, the records and the first-visit tutorial or
 * story text. Each play button sets _modeIndex and starts a heart-check coroutine for the
 * configured server provider. That coroutine may ask the server for the time to confirm infinite
 * hearts, then calls ClassicPlay or ChallengePlay. Invasion entry optionally checks connectivity
 * and then spends a key. While a coroutine waits on a server manager flag,
 * _LoadingWidget._isActive is held true.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Util;
using static Lib.Enum;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Scene-level manager that also serves as a lazily found singleton through Instance.
/// </summary>
public class SelectManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the selection survives scene loads; Start clears it when the saved card list no
    /// longer contains it.
    /// </summary>
    public static Card _Card;	// 현재 선택된 카드
    private static SelectManager _Manager;

    /// <summary>
    /// Read in Start from "ClassNormBestScore" and compared with Lib.Bal._hardLevelLimit to decide
    /// whether Hard Classic can start.
    /// </summary>
    [HideInInspector] public float _bestNormalScore;
    /// <summary>
    /// Derived in Start as stored value / 100 - 1, then used as the highest Challenge stage the
    /// player may enter.
    /// </summary>
    [HideInInspector] public int _bestChellengeLevel;
    [HideInInspector] public NGUISelect_CardPanel _CardPanel;
    [HideInInspector] public NGUISelect_SelectPanel _SelectPanel;
    private NGUILoad_SceneLoad _SceneLoad;
    private NGUILoad_LoadingWidget _LoadingWidget;
    /// <summary>
    /// 0 means Classic and 1 means Challenge; it must be set before a heart-check coroutine starts,
    /// because those coroutines and PlayWithoutInternet branch on it later.
    /// </summary>
    private int _modeIndex;

    #region Instance 선언 //
    public static SelectManager Instance
    {
        get
        {
            // If no SelectManager exists in the scene, one is added to a new GameObject named
            // "selectManager"; its Awake still looks up the named panels.
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(SelectManager)) as SelectManager;

                if (_Manager == null)
                {
                    var go = new GameObject("selectManager");
                    _Manager = go.AddComponent<SelectManager>();
                }
            }

            return _Manager;
        }
    }
    #endregion

    private void Awake()
    {
        // Awake runs before Start, so both panels are assigned before Start calls
        // _SelectPanel.ShowInfo.
        _CardPanel = GameObject.Find("card_Panel").GetComponent<NGUISelect_CardPanel>();
        _SelectPanel = GameObject.Find("select_Panel").GetComponent<NGUISelect_SelectPanel>();
    }

    private void Start()
    {
        OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);

        // The scene loader and loading widget are created here; every play, back and store path
        // uses them, so those paths require Start to have run.
        _SceneLoad = OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _LoadingWidget = OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        _LoadingWidget._targetObject = gameObject;

        AudioManager.Instance.PlayGameBGM("80_arcadeFunk");

        // A null _Card is an accepted "no selection" state; SelectedCardButton passes null to
        // ShowInfo the same way.
        if (!DataManager.SavedCardList.Contains(_Card))
        {
            _Card = null;
        }

        _SelectPanel.ShowInfo(_Card);

        // Classic 최고 기록
        _bestNormalScore = ObscuredPrefs.GetInt("ClassNormBestScore");

        // Challenge 최대 레벨
        _bestChellengeLevel = ObscuredPrefs.GetInt("ChallBestScore", 100);
        // Example: a stored 300 gives 300 / 100 = 3, minus 1 = 2; a missing key defaults to 100,
        // giving level 0.
        _bestChellengeLevel = _bestChellengeLevel / 100;
        _bestChellengeLevel -= 1;

        // 튜토리얼 딜레이
        if (TitleManager._firstPlay)
        {
            // Below tutorial step 5 the story text plays first and opens the tutorial popup when
            // it closes; otherwise the popup opens at once.
            if (NGUIPopUp_Tutorial.StepIndex < 5)
            {
                StartCoroutine(TutorialStart());
            }
            else
            {
                OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._04ChallengeSelect)
        {
            // A missing or zero value marks a first Challenge visit; StoryText then stores 100, so
            // the story shows only once.
            if (ObscuredPrefs.GetInt("ChallBestScore", 0) == 0)
            {
                StartCoroutine(StoryText(Lib.Scn._04ChallengeSelect));
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._12InvasionSelect)
        {
            // The -1 default means the key was never written; StoryText stores 0, and both
            // branches end in CheckServer.
            if (ObscuredPrefs.GetInt("InvasionBestScore", -1) == -1)
            {
                StartCoroutine(StoryText(Lib.Scn._12InvasionSelect));
            }
            else
            {
                CheckServer();
            }
        }
    }

    private void Update()
    {
        // Escape is ignored entirely while the first-play tutorial is running.
        if (!TitleManager._firstPlay)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                GameObject _gameObject = GameObject.Find("widget_Loading");
                if (_gameObject != null)
                {
                    NGUILoad_LoadingWidget _loadingWidget = _gameObject.GetComponent<NGUILoad_LoadingWidget>();
                    // While a loading widget named widget_Loading is active, Escape is swallowed,
                    // so navigation cannot happen during server waits.
                    if (_loadingWidget._isActive)
                    {
                        return;
                    }
                }

                // The description and skill-description popups are closed independently of the
                // chain that follows. An Escape that closes one of them still continues into the
                // chain and can reach BackButton.
                _gameObject = GameObject.Find("popUp_Description");
                if (_gameObject != null)
                {
                    NGUIPopUp_Description _description = _gameObject.GetComponent<NGUIPopUp_Description>();
                    _description.OnClick();
                }

                _gameObject = GameObject.Find("popUp_SkillDescription");
                if (_gameObject != null)
                {
                    NGUIPopUp_SkillDescription _skillDescription = _gameObject.GetComponent<NGUIPopUp_SkillDescription>();
                    _skillDescription.OnClick();
                }

                // From here only the first object found in this order is handled, and BackButton
                // runs only when none of them exists.
                _gameObject = GameObject.Find("popUp_CardInfo");
                if (_gameObject != null)
                {
                    NGUIPopUp_CardInfo _cardInfo = _gameObject.GetComponent<NGUIPopUp_CardInfo>();
                    _cardInfo.OnClick();
                }
                else
                {
                    _gameObject = GameObject.Find("effect_CardCheck");
                    // Unity's implicit bool conversion on the found object acts as the null check
                    // used in the neighbouring branches.
                    if (_gameObject)
                    {
                        NGUIEffect_CardCheck _cardCheck = _gameObject.GetComponent<NGUIEffect_CardCheck>();
                        _cardCheck.Button();
                    }
                    else
                    {
                        _gameObject = GameObject.Find("popUp_RewardInfo");
                        if (_gameObject)
                        {
                            NGUIPopUp_RewardInfo _rewardInfo = _gameObject.GetComponent<NGUIPopUp_RewardInfo>();
                            _rewardInfo.Button(1);
                        }
                        else
                        {
                            _gameObject = GameObject.Find("popUp_RewardList");
                            if (_gameObject != null)
                            {
                                NGUIPopUp_RewardList _rewardList = _gameObject.GetComponent<NGUIPopUp_RewardList>();
                                _rewardList.ExitButton();
                            }
                            else
                            {
                                _gameObject = GameObject.Find("popUp_Leaderboard");
                                if (_gameObject != null)
                                {
                                    NGUIPopUp_Leaderboard _leaderboard = _gameObject.GetComponent<NGUIPopUp_Leaderboard>();
                                    _leaderboard.ExitButton();
                                }
                                else
                                {
                                    _gameObject = GameObject.Find("popUp_Info");
                                    if (_gameObject != null)
                                    {
                                        NGUIPopUp_Info _info = _gameObject.GetComponent<NGUIPopUp_Info>();
                                        _info.ExitButton();
                                    }
                                    else
                                    {
                                        _gameObject = GameObject.Find("popUp_Keyboard");
                                        if (_gameObject != null)
                                        {
                                            NGUIPopUp_Keyboard _keyboard = _gameObject.GetComponent<NGUIPopUp_Keyboard>();
                                            _keyboard.ExitButton();
                                        }
                                        else
                                        {
                                            BackButton();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    #region 카드 버츤 //
    // 카드 선택 버튼 //
    public void CardButton(Card card)
    {
        // Tapping the already selected card does nothing: there is no sound and no redraw.
        if (card != _Card)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._cardShuffleIndex, Lib.Aud._cardShuffle);

            _Card = card;
            _SelectPanel.ShowInfo(card);
            _CardPanel.ShowCard();

            // 튜토리얼
            if (TitleManager._firstPlay)
            {
                // During first play, each new selection advances to the tutorial popup.
                OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
            }
        }
    }

    // 선택된 카드 버튼 //
    public void SelectedCardButton()
    {
        // Deselects the current card; when nothing is selected the tap is silent.
        if (_Card != null)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._cardShuffleIndex, Lib.Aud._cardShuffle);

            _Card = null;
            _SelectPanel.ShowInfo(_Card);
            _CardPanel.ShowCard();
        }
    }

    // 원하는 카드 레벨 버튼 //
    public void WantedCardLevelButton(int cardLevel)
    {
        // Stores the level filter on the card panel, then asks it to redraw.
        _CardPanel._wantedCardLevel = cardLevel;
        _CardPanel.ShowCard();
    }
    #endregion

    #region 스테이지 버튼 //
    // 클래식 진입 버튼 //
    public void ClassicPlayButton()
    {
        // 튜토리얼
        if (TitleManager._firstPlay)
        {
            // The first tutorial play skips the heart check and the play counters and goes
            // straight to the tutorial scene.
            AudioManager.Instance.StopBGM();
            _SceneLoad.LoadWithBar(Lib.Scn._11TutorialPlay);
        }
        else
        {
            _modeIndex = 0; // 클래식
            if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
            {
                StartCoroutine(CheckHeartStatus_Solravio());
            }
            else
            {
                StartCoroutine(CheckHeartStatus_Talnerix());
            }
        }
    }


    // 챌린지 진입 버튼 //
    public void ChallengePlayButton()
    {
        // Challenge starts only for stages up to the derived best level. Example: with a stored
        // 300, stages up to 2 pass and stage 3 does nothing.
        if (ChallengeManager_Mission.StageLevel <= _bestChellengeLevel)
        {
            _modeIndex = 1; // 챌린지
            if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
            {
                StartCoroutine(CheckHeartStatus_Solravio());
            }
            else
            {
                StartCoroutine(CheckHeartStatus_Talnerix());
            }
        }
    }

    // 하트 상태 체크
    private IEnumerator CheckHeartStatus_Solravio()
    {
        // The server is queried only when the status bar already believes hearts are infinite;
        // otherwise play proceeds with no network call.
        bool _isInfiniteHeart = NGUIStatus_StatusBar._isInfiniteHeart;

        if (_isInfiniteHeart)
        {
            // 서버 시간 가져오기 //
            _LoadingWidget._isActive = true;
            ServerManager_Solravio.Instance.GetTime();
            // The coroutine resumes once _isGettingTime reads false; a _ServerTimeNow of
            // DateTime.MinValue is then treated as no connection.
            yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingTime);

            // 인터넷 연결상태
            if (ServerManager_Solravio.Instance._ServerTimeNow != DateTime.MinValue)
            {
                // 무한하트 체크
                _isInfiniteHeart = ServerManager_Solravio.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2);
                // Infinite hearts last two hours after the stored "infiniteHeart" time, using a
                // strict comparison. Example: stored at 10:00, a server time of 11:30 gives true
                // and 12:00 gives false. The result is written back to both status bar flags.
                NGUIStatus_StatusBar._isInfiniteHeart = _isInfiniteHeart;
                NGUIStatus_StatusBar._isOutdated = _isInfiniteHeart;
                if (_modeIndex == 1)
                {
                    ChallengePlay(_isInfiniteHeart);
                }
                else
                {
                    ClassicPlay(_isInfiniteHeart);
                }
            }
            // 인터넷 연결 끊김
            else
            {
                // When offline, popup 50105 offers PlayWithoutInternet, which plays as if hearts
                // were not infinite and spends one.
                OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50105, new EventDelegate(PlayWithoutInternet));
            }
            // Runs after either branch, so the loading widget is released whether or not the
            // server answered.
            _LoadingWidget._isActive = false;
        }
        else
        {
            if (_modeIndex == 1)
            {
                ChallengePlay(_isInfiniteHeart);
            }
            else
            {
                ClassicPlay(_isInfiniteHeart);
            }
        }
    }

    // 하트 상태 체크
    private IEnumerator CheckHeartStatus_Talnerix()
    {
        // Same flow as the Solravio version, except that connectivity is judged by
        // _getTimestampApiCode being 100.
        bool _isInfiniteHeart = NGUIStatus_StatusBar._isInfiniteHeart;

        if (_isInfiniteHeart)
        {
            // 서버 시간 가져오기 //
            _LoadingWidget._isActive = true;
            ServerManager_Talnerix.Instance.GetTimestamp();
            yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingTimestamp);

            // 인터넷 연결상태
            if (ServerManager_Talnerix.Instance._getTimestampApiCode == 100)
            {
                // 무한하트 체크
                _isInfiniteHeart = ServerManager_Talnerix.Instance._ServerTimeNow < DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"].AddHours(2);
                // Same two-hour rule as the Solravio check, using this provider's server time.
                NGUIStatus_StatusBar._isInfiniteHeart = _isInfiniteHeart;
                NGUIStatus_StatusBar._isOutdated = _isInfiniteHeart;
                if (_modeIndex == 1)
                {
                    ChallengePlay(_isInfiniteHeart);
                }
                else
                {
                    ClassicPlay(_isInfiniteHeart);
                }
            }
            // 인터넷 연결 끊김
            else
            {
                OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50105, new EventDelegate(PlayWithoutInternet));
            }
            // Releases the loading widget after both the online and offline branches.
            _LoadingWidget._isActive = false;
        }
        else
        {
            if (_modeIndex == 1)
            {
                ChallengePlay(_isInfiniteHeart);
            }
            else
            {
                ClassicPlay(_isInfiniteHeart);
            }
        }
    }

    // 클래식 스테이지 씨 넘버 카운트 올리기 //
    private void AddClassicCount()
    {
        // Level 0 counts as Easy and 1 as Normal; any other value, including out-of-range ones,
        // increments the Hard counter.
        switch (ClassicManager._level)
        {
            case 0:
                PlayerPref.AddInt("ClassEasyCnt");
                break;
            case 1:
                PlayerPref.AddInt("ClassNormCnt");
                break;
            default:
                PlayerPref.AddInt("ClassHardCnt");
                break;
        }
    }

    // Classic 플레이
    private void ClassicPlay(bool isInfinite)
    {
        // 무한하트 상태
        if (isInfinite)
        {
            // The count is added before the level checks, so it is recorded even when neither
            // branch below loads a scene. Hard needs _bestNormalScore at or above the limit, and
            // levels outside 0–2 load nothing.
            AddClassicCount();
            // 하드 이고 3000점 절단
            if (ClassicManager._level == 2 && _bestNormalScore >= Lib.Bal._hardLevelLimit)
            {
                AudioManager.Instance.StopBGM();
                _SceneLoad.LoadWithBar(Lib.Scn._03ClassicPlay);
            }
            // 이지나 노말 이면
            else if (ClassicManager._level == 1 || ClassicManager._level == 0)
            {
                AudioManager.Instance.StopBGM();
                _SceneLoad.LoadWithBar(Lib.Scn._03ClassicPlay);
            }
        }
        else if (MarketManager.SavedHeart > 0)
        {
            // The heart is taken inside each branch, so it is spent only when the Classic scene
            // actually loads.
            AddClassicCount();
            // 하드 이고 3000점 절단
            if (ClassicManager._level == 2 && _bestNormalScore >= Lib.Bal._hardLevelLimit)
            {
                MarketManager.HeartTakeValue(1);
                AudioManager.Instance.StopBGM();
                _SceneLoad.LoadWithBar(Lib.Scn._03ClassicPlay);
            }
            // 이지나 노말 이면
            else if (ClassicManager._level == 1 || ClassicManager._level == 0)
            {
                MarketManager.HeartTakeValue(1);
                AudioManager.Instance.StopBGM();
                _SceneLoad.LoadWithBar(Lib.Scn._03ClassicPlay);
            }
        }
        else
        {
            // With no hearts and no infinite status, popup 50088 offers a jump to the store.
            OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50088, new EventDelegate(ToStore));
        }
    }

    // Challenge 플레이
    private void ChallengePlay(bool isInfinite)
    {
        // 무한하트 상태
        if (isInfinite)
        {
            // In the infinite case the play counter and analytics update with no heart spent; the
            // branch below does the same but also takes one heart.
            PlayerPref.AddInt("ChalCnt");
			UnityAnalytics.UpdateChallenge();

            AudioManager.Instance.StopBGM();
            _SceneLoad.LoadWithBar(Lib.Scn._05ChallengePlay);
        }
        else if (MarketManager.SavedHeart > 0)
        {
            PlayerPref.AddInt("ChalCnt");
			UnityAnalytics.UpdateChallenge();

            MarketManager.HeartTakeValue(1);

            AudioManager.Instance.StopBGM();
            _SceneLoad.LoadWithBar(Lib.Scn._05ChallengePlay);
        }
        else
        {
            OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50088, new EventDelegate(ToStore));
        }
    }

    /// <summary>
    /// Callback of the offline popup: it always passes false, so the normal heart cost applies, and
    /// it picks the mode from the _modeIndex set by the button.
    /// </summary>
    private void PlayWithoutInternet()
    {
        if (_modeIndex == 1)
        {
            ChallengePlay(false);
        }
        else
        {
            ClassicPlay(false);
        }
    }

    // 인베이전 진입 버튼 //
    public void InvasionPlayButton()
    {
        // With the server disabled, the connectivity check is skipped and the key is spent
        // directly.
        if (DataManager.IsServerOn) StartCoroutine(CheckInternetStatus());
        else InvasionPlay();
    }

    private IEnumerator CheckInternetStatus()
    {
        _LoadingWidget._isActive = true;
        ServerManager.Instance.CheckInternet();
        yield return new WaitWhile(() => ServerManager.Instance._isCheckingInternet);
        _LoadingWidget._isActive = false;

        // Offline play is still allowed: popup 50098 proceeds to InvasionPlay from its callback.
        if (ServerManager.Instance._isConnected) InvasionPlay();
        else OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50098, new EventDelegate(InvasionPlay));
    }

    private void InvasionPlay()
    {
        // Each Invasion entry costs one key; with none, popup 50089 offers the store.
        if (MarketManager.SavedKey > 0)
        {
            MarketManager.KeyTakeValue(1);

            AudioManager.Instance.StopBGM();
            _SceneLoad.LoadWithBar(Lib.Scn._13InvasionPlay);
        }
        else
        {
            OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50089, new EventDelegate(ToStore));
        }
    }

    // 인베이전 리더보드 입장 버튼 //
    public void InvasionLeaderboardButton()
    {
        OtherNGUI.Leaderboard(GameObject.Find("popUp_Panel"));
    }

    // 인베이전 리워드 입장 버튼 //
    public void InvasionRewardButton()
    {
        OtherNGUI.RewardList(GameObject.Find("popUp_Panel"));
    }

    // 뒤로가기 //
    public void BackButton()
    {
        // Returns to the main menu with a black transition; Update also calls this when Escape
        // finds no popup.
        _SceneLoad.LoadWithBlack(SceneNum.MainMenu);
    }
    #endregion

    // 상점으로 이동 //
    private void ToStore()
    {
        // The static tab index is set before the scene load starts.
        StoreManager.TabIndex = 2;
        _SceneLoad.LoadWithBlack(SceneNum.Store);
    }

    #region 초기화 관련 //
    // 튜토리얼 스타트 //
    private IEnumerator TutorialStart()
    {
        NGUIPopUp_StoryText _StoryText = GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        // Shows story text 40821 and waits until it is closed before opening the tutorial popup.
        _StoryText.SetText(40821);

        // Waits one frame before polling, so the popup has a frame to set _isActive before
        // WaitWhile checks it.
        yield return 0;
        yield return new WaitWhile(() => _StoryText._isActive);

        OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
    } 
    #endregion

    // 스토리 텍스트 //
    private IEnumerator StoryText(int sceneIndex)
    {
        // 챌린지
        if (sceneIndex == Lib.Scn._04ChallengeSelect)
        {
            // The Challenge branch does not wait for the text to close. It stores 100 immediately,
            // so later visits skip this story and derive level 0.
            NGUIPopUp_StoryText _StoryText = GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
            _StoryText.SetText(40835);

            // 최초 플레이 시스템 처리
            ObscuredPrefs.SetInt("ChallBestScore", 100);
        }
        // 인베이전
        else if (sceneIndex == Lib.Scn._12InvasionSelect)
        {
            // The Invasion branch stores 0 so the -1 first-visit check fails next time, then waits
            // for the text to close before CheckServer runs.
            NGUIPopUp_StoryText _StoryText = GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
            _StoryText.SetText(40836);

            // 최초 플레이 시스템 처리
            ObscuredPrefs.SetInt("InvasionBestScore", 0);

            yield return 0;
            yield return new WaitWhile(() => _StoryText._isActive);
            CheckServer();
        }
    }

    private void CheckServer()
    {
        // Nothing happens while the server is disabled. A player without a user ID (Solravio) or
        // nickname (Talnerix) gets popup 50104, which leads to the keyboard.
        if (DataManager.IsServerOn)
        {
            if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
            {
                if (!PlayerInfo_Solravio.IsUserID)
                {
                    OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50104, new EventDelegate(KeyboardPopUp));
                }
                else
                {
                    // Only a Solravio player who already has a user ID goes on to collect pending
                    // leaderboard rewards.
                    StartCoroutine(Solravio_RetrieveReward());
                }
            }
            else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
            {
                // The Talnerix path only asks for a nickname; it never hands out pending rewards.
                if (!PlayerInfo_Talnerix.IsNickname)
                {
                    OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50104, new EventDelegate(KeyboardPopUp));
                }
            }
        }
    }

    private void KeyboardPopUp()
    {
        NGUIPopUp_Keyboard _keyboard = OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
        // The nickname component is attached to the keyboard popup right after it is created.
        _keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
    }

    /// <summary>
    /// Walks the reward list in order and handles one ungiven entry at a time. Each entry is
    /// registered on the server and awaited, then shown in a popup that must close before the next
    /// entry is handled.
    /// </summary>
    private IEnumerator Solravio_RetrieveReward()
    {
        for (int i = 0; i < GarneTixLeaderboard.RankRewardDataList.Count; i++)
        {
            if (!GarneTixLeaderboard.RankRewardDataList[i]._isGiven)
            {
                // 서버에 보상 수여 등록
                _LoadingWidget._isActive = true;
                ServerManager_Solravio.Instance.UpdateReward(GarneTixLeaderboard.RankRewardDataList[i]._userRewardLogID);
                yield return new WaitWhile(() => ServerManager_Solravio.Instance._isUpdatingReward);
                // When registration fails, the entry stays ungiven and is attempted again the next
                // time CheckServer reaches this coroutine.
                _LoadingWidget._isActive = false;

                // 보상 등록 성공
                if (ServerManager_Solravio.Instance._isUpdateRewardSuccess)
                {
                    // The two reward types become dictionary keys, and Dictionary.Add throws on a
                    // duplicate key, so they must differ.
                    Dictionary<int, int> _rewardDictionary = new Dictionary<int, int>();
                    _rewardDictionary.Add(GarneTixLeaderboard.RankRewardDataList[i]._reward01_type, GarneTixLeaderboard.RankRewardDataList[i]._reward01_amount);
                    _rewardDictionary.Add(GarneTixLeaderboard.RankRewardDataList[i]._reward02_type, GarneTixLeaderboard.RankRewardDataList[i]._reward02_amount);

                    string _text = Other.FindText(DataManager.TextNodeList, "NO", 50100, "KEYNO", 0, OptionManager.Language);
                    // Text 50100 has its %rank placeholder replaced by the entry's rank.
                    _text = _text.Replace("%rank", GarneTixLeaderboard.RankRewardDataList[i]._rank.ToString());
                    int _titleNo = 0;
                    // Type 1 uses title 40115 and type 2 uses 40116; any other type leaves the
                    // title number at 0.
                    if (GarneTixLeaderboard.RankRewardDataList[i]._type == 1) _titleNo = 40115;
                    else if (GarneTixLeaderboard.RankRewardDataList[i]._type == 2) _titleNo = 40116;

                    // 팝업창
                    NGUIPopUp_RewardInfo _RewardPopUp = OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), _titleNo, _text, _rewardDictionary, true);
                    // The entry is marked given only after the server confirmed the update and the
                    // popup was created.
                    GarneTixLeaderboard.RankRewardDataList[i]._isGiven = true;

                    yield return 0;
                    yield return new WaitWhile(() => _RewardPopUp._isActive);

                    // A card-check effect may be showing once the reward popup closes; the loop
                    // also waits for it so reward popups do not stack.
                    GameObject _Target = GameObject.Find("effect_CardCheck");
                    if (_Target != null)
                    {
                        NGUIEffect_CardCheck _CardCheckEffect = _Target.GetComponent<NGUIEffect_CardCheck>();
                        
                        yield return 0;
                        yield return new WaitWhile(() => _CardCheckEffect._isActive);
                    }
                }
            }
        }
    }
}
