/*
 * A development-only debug overlay that keeps one instance alive across scenes, sets up ad,
 * social, brick and server components at start, and draws buttons to wipe saved data, add cards
 * and, in play scenes, switch to 4x speed or set a player flag. Update resets the time scale
 * outside play scenes and runs a one-second countdown. OnGUI uses that countdown to shrink the
 * CLEAR button and to require a second press before data is deleted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using static Lib.Enum;

public class EditorManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that survives scene loads.
    /// </summary>
    private static EditorManager _Manager;

    // Variables
    private float _resetTimer;
    /// <summary>
    /// Size factor for the CLEAR button: 1 when idle, and equal to the remaining countdown while
    /// one is running.
    /// </summary>
    private float _resetTimerPer = 1.0f;
    private bool _isInf, _isFast;

    private void Awake()
    {
        // In non-dev builds the object destroys itself at once, so none of this overlay runs.
        if (DataManager.IsDev)
        {
            if (_Manager == null)
            {
                DontDestroyOnLoad(this.gameObject);
                _Manager = this;
            }

            else if (_Manager != this)
            {
                // A copy that arrives with a reloaded scene is removed, leaving the first
                // instance.
                Destroy(this.gameObject);
            }
        }

        else Destroy(this.gameObject);
    }

    private void Start()
    {
        AdvertisementManager.Initialize();
        FacebookUnityPlugin.Initialize();
        BricksManager.Initialize();

        // The lookup by name stops a second server object being made when this runs again; if
        // neither developer value matches, the object is left without a component.
        if (GameObject.Find("serverManager") == null)
        {
            GameObject serverManager = new GameObject("serverManager");

            if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
                serverManager.AddComponent<ServerManager_Solravio>();
            
            else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
                serverManager.AddComponent<ServerManager_Talnerix>();
        }
    }

    private void Update()
    {
        // Outside the four play scenes the time scale is forced back to 1, so a 4x speed set with
        // the speed button does not carry into menus.
        if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._03ClassicPlay)
        {
            if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._05ChallengePlay)
            {
                if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._11TutorialPlay)
                {
                    if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._13InvasionPlay)
                    {
                        if (Time.timeScale != 1)
                            Time.timeScale = 1;
                    }
                }
            }
        }

        // While counting down, the button shrinks: with 0.4 seconds left it is 60 by 40.
        if (_resetTimer > 0.0f)
        {
            _resetTimer -= Time.deltaTime;
            _resetTimerPer = _resetTimer;
        }

        else if (_resetTimer < 0.0f)
        {
            // Once the timer passes zero, it is clamped and the button returns to full size.
            _resetTimer = 0.0f;
            _resetTimerPer = 1.0f;
        }
    }

    private void OnGUI()
    {
        if (!DebugGUI._isVisible)
        {
            // The rect stays centred on (245, 60): x is 245 minus 75p and the width is 150p, so
            // only its size changes.
            if (GUI.Button(new Rect(245 - (_resetTimerPer * 75), 60 - (_resetTimerPer * 50), (_resetTimerPer * 150), (_resetTimerPer * 100)), "CLEAR"))
            {
                // The first press starts the one-second window, and a second press inside it wipes
                // the data.
                if (_resetTimer <= 0)
                    _resetTimer = 1.0f;

                else if (_resetTimer > 0)
                {
                    _resetTimer = 0.0f;
                    _resetTimerPer = 1.0f;

                    Debug.Log("Deleting All Data");
                    // Preferences are cleared first; each Restart call that follows then rebuilds
                    // its own data, receiving this object's name.
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();

                    DataManager.RestartCardList(this.name);
                    DataManager.RestartAchievementList(this.name);
                    DataManager.RestartPresentList(this.name);
                    DataManager.RestartTimeTrack(this.name);

                    MarketManager.RestartMarketData(this.name);

                    if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
                        PlayerInfo_Solravio.RestartPlayerServerInfoData(this.name);

                    else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
                        PlayerInfo_Talnerix.RestartPlayerServerInfoData(this.name);
                }
            }

            if (GUI.Button(new Rect(330, 10, 150, 100), "CARD"))
            {
                DataManager.SavedCardList.Add(Util.CardTools.NewCard(5, true));
            }

            if (GUI.Button(new Rect(490, 10, 150, 100), "SUPERCARD"))
            {
                DataManager.SavedCardList.Add(Util.CardTools.SuperSkillCard());
            }

            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay || 
                SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay ||
                SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay ||
                SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
            {
                if (!_isFast)
                {
                    // The label shows the current state, so pressing NORM switches to 4x.
                    if (GUI.Button(new Rect(650, 10, 150, 100), "NORM"))
                    {
                        _isFast = true;
                        Time.timeScale = 4.0f;
                    }
                }

                else
                {
                    if (GUI.Button(new Rect(650, 10, 150, 100), "FAST"))
                    {
                        _isFast = false;
                        Time.timeScale = 1.0f;
                    }
                }

                // The flag buttons appear only while a player exists to receive the value.
                if (GameManager.Instance._Player)
                {
                    if (!_isInf)
                    {
                        if (GUI.Button(new Rect(810, 10, 150, 100), "NORM"))
                        {
                            _isInf = true;
                            GameManager.Instance._Player._isInf = _isInf;
                        }
                    }

                    else
                    {
                        if (GUI.Button(new Rect(810, 10, 150, 100), "INF"))
                        {
                            _isInf = false;
                            GameManager.Instance._Player._isInf = _isInf;
                        }
                    }
                }
            }

            else
            {
                // Leaving play resets both flags so the next play scene starts with NORM labels;
                // Update restores the time scale.
                if (_isFast) _isFast = false;
                if (_isInf) _isInf = false;
            }
        }
    }
}
