using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class LogoManager : MonoBehaviour
{
    private static LogoManager _Manager;
    [HideInInspector] public bool _isReady = false;
    private NGUILogo_WarningPanel _WarningPanel;
    private NGUILogo_LogoPanel _LogoPanel;
    private NGUILoad_SceneLoad _SceneLoad;

    public static LogoManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(LogoManager)) as LogoManager;

                if (_Manager == null)
                {
                    GameObject container = new GameObject("logoManager");
                    _Manager = container.AddComponent<LogoManager>();
                }
            }

            return _Manager;
        }
    }

    void Awake()
    {
        _WarningPanel = GameObject.Find("warning_Panel").GetComponent<NGUILogo_WarningPanel>();
        _LogoPanel = GameObject.Find("logo_Panel").GetComponent<NGUILogo_LogoPanel>();
    }

    void Start()
    {
        _SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));

        _WarningPanel.StartWarning();
    }

    void Update()
    {
        if (_isReady && Input.touchCount > 0)
        {
            if(GameObject.Find("popUp_RewardInfo(Clone)") != null)
            {
                return;
            }
            else
            {
                _LogoPanel._isTouched = true;
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject temp = GameObject.Find("popUp_RewardInfo(Clone)");

            if (temp != null)
            {
                temp.GetComponent<NGUIPopUp_RewardInfo>().Button(1);
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void CheckFirstPlay()
    {
        if (ObscuredPrefs.GetBool("FirstPlay", true))
        {
            TitleManager._firstPlay = true;
            NGUIPopUp_Tutorial.RestartStep();
            ObscuredPrefs.DeleteAll();
            ObscuredPrefs.SetBool("FirstPlay", true);
            DataManager.RestartCardList(name);
            DataManager.RestartAchievementList(name);
            DataManager.RestartPresentList(name);
            DataManager.RestartTimeTrack(name);
            MarketManager.RestartMarketData(name);
            MarketManager.ChangeCoin(name, 150);
            GoogleFirebaseMessaging.Subscribe(OptionManager.Language);
            if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
            {
                PlayerInfo_Solravio.RestartPlayerServerInfoData(name);
            }
            else if(DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
            { 
                PlayerInfo_Talnerix.RestartPlayerServerInfoData(name);
            }
        }
        else
        { 
            TitleManager._firstPlay = false;
            Util.CardTools.CardListValidation(name);
            MarketManager.MarketValidation(name);
        }
    }

    public void InitializeSetUp()
    {
        Application.targetFrameRate = 60;

        OptionManager.LoadOption();

        ClassicManager._level = ObscuredPrefs.GetInt("ClassicLevel", -1);
        ChallengeManager_Mission.StageLevel = ObscuredPrefs.GetInt("ChallengeLevel", 0);
    }

    public void UpdateAnalytics()
    { 
        UnityAnalytics.UpdateBasic();
        UnityAnalytics.UpdateCardStore();
        UnityAnalytics.UpdateMerge();

        StartCoroutine(GoogleFirebaseAnalytics.UpdateMerge());
        StartCoroutine(GoogleFirebaseAnalytics.UpdateCardPurchase());
    }

    public void ShowLogo()
    {
        _LogoPanel.StartLogo();
    }

    public void LoadTitle()
    {
        _SceneLoad.LoadWithWhite(Lib.Enum.SceneNum.MainMenu);
    }

    public void InitializeAssets()
    { 
        AdvertisementManager.Initialize();
        FacebookUnityPlugin.Initialize();

        if (GameObject.Find("serverManager") == null)
        {
            GameObject container = new GameObject("serverManager");
            if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
            {
                container.AddComponent<ServerManager_Solravio>();
            }
            else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
            {
                container.AddComponent<ServerManager_Talnerix>();
            }
        }

        Debug.Log("Assets Initialized");
    }

    public void InitializeServer()
    {
        if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
        {
            ServerManager_Solravio.Instance.GetUser();
            ServerManager_Solravio.Instance.GetBricksBalance();
            ServerManager_Solravio.Instance.GetDailyRewardList();
            ServerManager_Solravio.Instance.GetDailyReward();
            ServerManager_Solravio.Instance.GetTimeRestrictedItem();

        }
        else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
        {
            ServerManager_Talnerix.Instance.GetBricksBalance();
        }
        Debug.Log("Server Initialized");
    }

    public void InitializeMobileSetting()
    {
        #if !UNITY_editor && (UNITY_IOS || UNITY_ANDROID)
        //config setup
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .RequestEmail()
            .Build();

        //inits the client with the config
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

        //activate the gpgs
        GooglePlayGames.PlayGamesPlatform.Activate();
        #endif
    }
}
