/*
 * Runs the options screen and holds the player's settings as static fields backed by
 * ObscuredPrefs. The settings are read once, by LoadOption or lazily by the first property getter,
 * and every setter writes straight back to prefs. Start copies the saved language into
 * _languagePreset, and BackButton commits that preset, moving the push subscription to it when
 * push is on. The buttons open the support page, Facebook, the achievement list, the store review
 * page and a coupon keyboard. Escape closes the topmost popup or acts as BackButton, except during
 * first play.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OptionManager : MonoBehaviour
{
    private static OptionManager _Manager;

    /// <summary>
    /// The language chosen on this screen; it becomes Language only through BackButton, so leaving
    /// by DebugButton or ResetButton does not commit it.
    /// </summary>
    [HideInInspector] public string _languagePreset;

    private NGUILoad_SceneLoad _SceneLoad;
    private NGUILoad_LoadingWidget _LoadingWidget;
    /// <summary>
    /// Created anew on every device ContactButton press.
    /// </summary>
    private UniWebView _UniWebView;

    /** LOAD SETTINGS **/
    private static bool _isLoaded;
    /// <summary>
    /// Cached copies of the saved settings; _isLoaded tells the getters whether LoadOption has
    /// already filled them.
    /// </summary>
    private static bool _music;
    private static bool _sfx;
    private static bool _push;
    private static int _joystick;
    private static string _language;

    public static OptionManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(OptionManager)) as OptionManager;

                if (_Manager == null)
                {
                    GameObject container = new GameObject("optionManager");
                    _Manager = container.AddComponent<OptionManager>();
                }
            }

            return _Manager;
        }
    }

    void Start()
    {
        _languagePreset = Language;
        Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);
        _SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        _LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
        // Points the loading widget at this screen's object.
        _LoadingWidget._targetObject = this.gameObject;

        AudioManager.Instance.PlayGameBGM("80_arcadeFunk");
    }

    void Update()
    {
        // Escape does nothing while the first-play tutorial is running.
        if (!TitleManager._firstPlay)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                GameObject temp = GameObject.Find("widget_Loading");

                if (temp != null && temp.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                {
                    return;
                }

                temp = GameObject.Find("widget_Loading");

                if (temp != null && temp.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                {
                    return;
                }

                // These two popups are closed without returning, so the same press continues to
                // the checks below.
                temp = GameObject.Find("popUp_Description");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Description>().OnClick();
                }

                temp = GameObject.Find("popUp_SkillDescription");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_SkillDescription>().OnClick();
                }

                temp = GameObject.Find("popUp_Info");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Info>().ExitButton();
                    return;
                }

                temp = GameObject.Find("popUp_RewardInfo");

                if (temp != null)
                {
                    // Escape acts as the reward popup's button with index 1.
                    temp.GetComponent<NGUIPopUp_RewardInfo>().Button(1);
                    return;
                }

                temp = GameObject.Find("popUp_Keyboard");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                    return;
                }

                if(Input.GetKeyUp(KeyCode.Escape))
                { 
                    BackButton();
                }
            }
        }
    }

    /// <summary>
    /// Support details come from whichever server backend is active. Solravio uses the user ID and
    /// client key, and the other backend uses the nickname and client ID.
    /// </summary>
    public void ContactButton()
    {
        string ID;
        string clientID;
        if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
        { 
            ID = PlayerInfo_Solravio.UserID;
            clientID = PlayerInfo_Solravio.ClientKey;
        }
        else
        {
            ID = PlayerInfo_Talnerix.Nickname;
            clientID = PlayerInfo_Talnerix.ClientID;
        }

        string SupportURL = "https://support.example/jamesbombcs.php?Ostype=" +
        WWW.EscapeURL(Util.Other.OSPlatform) + "&OsVer=" +
        WWW.EscapeURL(Util.Other.OSVersion) +      "&DeviceModel=" +
        WWW.EscapeURL(SystemInfo.deviceModel) + "&GameNickName=" +
        WWW.EscapeURL(ID) + "&UserKey=" + WWW.EscapeURL(clientID);

        // In the editor the system browser opens; on devices an in-app web view is used.
        if (Application.isEditor)
        {
            Application.OpenURL(SupportURL);
        }
        else
        {
            LoadUniWebView(SupportURL);
        }
    }


    public void FacebookButton()
    {
        // Login is attempted only when the SDK is initialized and logged out; otherwise, even if
        // not initialized, the page link opens.
        if (Facebook.Unity.FB.IsInitialized && !Facebook.Unity.FB.IsLoggedIn)
        {
            FacebookUnityPlugin.FacebookLogIn();
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage");
        }
    }

    void LoadUniWebView(string url)
    {
        // The loading widget stays active until UniWebViewOnLoadComplete clears it.
        _LoadingWidget._isActive = true;

        _UniWebView = new GameObject("WebViewObject").AddComponent<UniWebView>();
        _UniWebView.insets = new UniWebViewEdgeInsets(10, 50, 10, 50);
        _UniWebView.OnLoadComplete += UniWebViewOnLoadComplete;
        _UniWebView.url = url;
        _UniWebView.toolBarShow = true;
        _UniWebView.Load();
    }

    /// <summary>
    /// The widget is cleared on success and on failure; on failure the view is never shown.
    /// </summary>
    void UniWebViewOnLoadComplete(UniWebView uniWebView, bool isSuccess, string error)
    {
        if (isSuccess)
        {
            uniWebView.Show();
        }
        else
        {
            Debug.LogWarning("UniWebView Error: " + error);
        }

        _LoadingWidget._isActive = false;
    }

    public void AchievementCenterButton()
    {
        // The editor only logs; platforms other than Android and iPhone do nothing.
        if (Application.isEditor)
        {
            Debug.Log("Opening AchievementCenter");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            GooglePlayService.AchievementList();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterService.AchievementList();
        }
    }

    public void ReviewButton()
    {
        if (Application.isEditor)
        {
            Debug.Log("Opening Market");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=YOUR_PACKAGE_NAME");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
        }

        // Written on every press, in the editor too.
        ObscuredPrefs.SetInt("LastRateUs", -1);
    }

    public void CouponButton()
    {
        // Coupons exist only on the Solravio backend. The coupon behaviour is attached to the
        // keyboard popup as an extra component.
        if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
        {
            NGUIPopUp_Keyboard _Keyboard = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
            _Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Coupon>();
        }
    }

    public void BackButton()
    {
        // With push on, the subscription moves from the saved language topic to the chosen one; an
        // unchanged language unsubscribes and resubscribes the same topic.
        if(Push)
        {
            GoogleFirebaseMessaging.Unsubscribe(Language);
            GoogleFirebaseMessaging.Subscribe(_languagePreset);
        }
        Language = _languagePreset;

        _SceneLoad.LoadWithBlack(Lib.Enum.SceneNum.MainMenu);
    }

    public void DebugButton()
    {
        _SceneLoad.LoadWithBlack(Lib.Scn._99Debug);
    }

    public void ResetButton()
    { 
        _SceneLoad.LoadWithBlack(Lib.Scn._00Logo);
    }

    /// <summary>
    /// Index 1, English, is the fallback when the system language is not listed.
    /// </summary>
    public static string[] _languageArray = new string[] {
        "Korean",
        "English",
        "German",
        "French",
        "Italian",
        "Dutch"
    };

    /// <summary>
    /// Defaults are on for music, sound and push, and 0 for joystick. A missing language is filled
    /// from the system language name: "German" is listed and kept, "Japanese" is not and becomes
    /// "English". It is then saved, so later loads skip this step. Calling again re-reads prefs,
    /// which match the cache because setters write through.
    /// </summary>
    public static void LoadOption()
    {
        _isLoaded = true;
        _music = ObscuredPrefs.GetBool("Music", true);
        _sfx = ObscuredPrefs.GetBool("SoundEffect", true);
        _push = ObscuredPrefs.GetBool("Push", true);
        _joystick = ObscuredPrefs.GetInt("Joystick", 0);
        _language = ObscuredPrefs.GetString("Language");
        if(_language == string.Empty)
        {
            _language = Application.systemLanguage.ToString();

            if(!Util.Other.StringArrayContainCheck(_languageArray, _language))
            { 
                _language = _languageArray[1];
            }

            ObscuredPrefs.SetString("Language", _language);
        }
    }

    /// <summary>
    /// The getter loads on first use. The setter does not mark settings loaded, but since it writes
    /// the pref, a later lazy load reads back the same value.
    /// </summary>
    public static bool Music
    {
        get
        {
            if (!_isLoaded)
            {
                LoadOption();
            }
            return _music;
        }
        set
        {
            _music = value;
            ObscuredPrefs.SetBool("Music", _music);
        }
    }

    /// <summary>
    /// Same lazy load and write-through as Music, under the pref key "SoundEffect".
    /// </summary>
    public static bool Sfx
    {
        get
        {
            if (!_isLoaded)
            {
                LoadOption();
            }
            return _sfx;
        }
        set
        {
            _sfx = value;
            ObscuredPrefs.SetBool("SoundEffect", _sfx);
        }
    }

    /// <summary>
    /// Checked by BackButton to decide whether to move the push topic.
    /// </summary>
    public static bool Push
    {
        get
        {
            if (!_isLoaded)
            {
                LoadOption();
            }
            return _push;
        }
        set
        {
            _push = value;
            ObscuredPrefs.SetBool("Push", _push);
        }
    }

    /// <summary>
    /// Stored as an int with default 0.
    /// </summary>
    public static int Joystick
    {
        get
        {
            if (!_isLoaded)
            {
                LoadOption();
            }
            return _joystick;
        }
        set
        {
            _joystick = value;
            ObscuredPrefs.SetInt("Joystick", _joystick);
        }
    }

    /// <summary>
    /// Also the push topic name passed to Subscribe and Unsubscribe.
    /// </summary>
    public static string Language
    {
        get
        {
            if (!_isLoaded)
            {
                LoadOption();
            }
            return _language;
        }
        set
        {
            _language = value;
            ObscuredPrefs.SetString("Language", _language);
        }
    }
}
