/*
 * Runs the achievements scene. On start it passes every saved achievement to CheckAchievement,
 * which reports only entries that are claimed and not yet uploaded to the platform's achievement
 * service. Escape presses close the topmost known popup, or return to the main menu when none is
 * open. Claiming a reward through AchievementButton moves an entry from Done to Got, may append
 * another achievement, saves the list, shows the reward popup, refreshes the panel and then runs
 * the same platform check. Awake must find the panel before AchievementButton can refresh it, and
 * Start must build the scene loader before BackButton can use it.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;
using static Lib.Enum;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Cached instance: null until Instance is first read, then the scene's existing component or a
    /// newly spawned one.
    /// </summary>
    private static AchievementsManager _Manager = null;
    /// <summary>
    /// Found by object name in Awake and used by AchievementButton to refresh the list. If no
    /// object named achievements_Panel exists, GetComponent is called on null and Awake throws.
    /// </summary>
    private NGUIAchievements_AchievementsPanel _AchievePanel;
    /// <summary>
    /// Built in Start by OtherNGUI.SceneLoad; BackButton and the Escape path dereference it, so
    /// neither may run before Start.
    /// </summary>
    private NGUILoad_SceneLoad _SceneLoad;

    public static AchievementsManager Instance
    {
        get
        {
            // Lazy lookup: it first reuses a component already loaded in the scene, and only if
            // there is none does it create a new GameObject to host one.
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(AchievementsManager)) as AchievementsManager;

                if (_Manager == null)
                {
                    GameObject spawned = new GameObject("achievementsManager");
                    // AddComponent runs Awake at once on the new component, so even a spawned
                    // manager still needs an object named achievements_Panel in the scene.
                    _Manager = spawned.AddComponent<AchievementsManager>();
                }
            }

            return _Manager;
        }
    }

    private void Awake()
    {
        //Canvas의 Achievements_AchievementsPanel 붙어있는 게임오브젝트 확인
        _AchievePanel = GameObject.Find("achievements_Panel").GetComponent<NGUIAchievements_AchievementsPanel>();
    }

    private void Start()
    {
        //Check All Achievements
        for(int i=0; i < DataManager.SavedAchievementList.Count; ++i)
        {
            // Runs again every time the scene starts, so a claimed entry still marked as not
            // uploaded is offered to the platform service again on each visit.
            CheckAchievement(DataManager.SavedAchievementList[i]);
        }
        OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);
        // The loader hangs off the same scene_Panel object as the status bar; BackButton depends
        // on it.
        _SceneLoad = OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));

        AudioManager.Instance.PlayGameBGM("80_arcadeFunk");
    }

    /// <summary>
    /// Escape handling is off while TitleManager._firstPlay is set. Otherwise one press acts on
    /// exactly one layer, checked in a fixed order: loading widget, reward popup, keyboard, then
    /// leaving the scene.
    /// </summary>
    private void Update()
    {
        //ESC키 눌렀을 때
        //ESC Key clicked
        if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
        {
            //Loading Widget 실행 중이면 무시
            //Ignore when Loading Widget is running
            GameObject loadingWidget = GameObject.Find("widget_Loading");
            // While the loading widget is active, Escape is swallowed completely, so no popup
            // closes and no scene change starts in the middle of a load.
            if (loadingWidget != null && (loadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive))
            {
                return;
            }
            //Reward Info 있으면 아니오 버튼
            //Reward Info present -> No button
            GameObject rewardInfoPopUp = GameObject.Find("popUp_RewardInfo");
            if (rewardInfoPopUp != null)
            {
                // The reward popup is answered with No and the method returns, so a second press
                // is needed to reach the keyboard check or the scene exit.
                rewardInfoPopUp.GetComponent<NGUIPopUp_RewardInfo>().Button(Lib.Enum.PopUpButton.No);
                return;
            }
            //Keyboard 있으면 OK 버튼
            //Keyboard present -> OK button
            GameObject keyboard = GameObject.Find("popUp_Keyboard");
            if (keyboard != null)
            {
                // Same one-layer-per-press rule: closing the keyboard ends this frame's Escape
                // handling.
                keyboard.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                return;
            }
            // Only reached when none of the checked popups exists.
            BackButton();
        }
    }

    public void BackButton()
    {
        // Uses the loader created in Start to switch to the main menu scene.
        _SceneLoad.LoadWithBlack(SceneNum.MainMenu);
    }

    //보상 받은 경우
    //Get reward
    public void AchievementButton(Achievement achievement)
    {
        // Only an entry in state Done can be claimed; any other state makes the button do nothing.
        // Because the state becomes Got below, pressing again does not pay the reward a second
        // time.
        if(achievement._achievementInfoArray[(int)AchievementInfo.State] == (int)AchievementState.Done)
        {
            // State is set to Got before the save and before CheckAchievement. CheckAchievement
            // returns early for anything not Got, so this order is what lets the platform report
            // run at the end.
            achievement._achievementInfoArray[(int)AchievementInfo.State] = (int)AchievementState.Got;
            //ReachedAchievement 추가
            //Add ReachedAchievement
            if(achievement._achievementInfoArray[(int)AchievementInfo.ReachedAchievement] != 0)
            {
                // A non-zero ReachedAchievement value is turned into a new Achievement through
                // Achievements.Achievement and appended to the saved list; zero appends nothing.
                DataManager.SavedAchievementList.Add(Achievements.Achievement(achievement._achievementInfoArray[(int)AchievementInfo.ReachedAchievement]));
            }
            // Saves after both the state change and the append, so the stored list holds the
            // claimed entry and any added one together.
            DataManager.SaveAchievementList(this.name);
            // Reward type and amount are read straight from the claimed entry's info array.
            OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50021, achievement._achievementInfoArray[(int)AchievementInfo.RewardType], achievement._achievementInfoArray[(int)AchievementInfo.RewardAmount], true);

            // Refreshes the panel so the claimed entry shows its new state; relies on the
            // _AchievePanel lookup done in Awake.
            _AchievePanel.UpdateAchievements();
            //platform의 업적도 달성했는지 확인
            //Check platform achievement
            CheckAchievement(achievement);
        }
    }

    /// <summary>
    /// Reports one achievement only when it is in state Got and _isUploaded is false; failing
    /// either check returns with no call. In the editor it only logs. On Android it maps
    /// AchievementNo to a fixed ID string through the chain below. On iPhone it sends the number
    /// itself. On any other platform it does nothing.
    /// </summary>
    private void CheckAchievement(Achievement achievement)
    {
        if(achievement._achievementInfoArray[(int)AchievementInfo.State] != (int)AchievementState.Got)
        {
            return;
        }
        // _isUploaded is read here but never written in this class, so the Start loop offers the
        // same entry again for as long as the flag stays false.
        if (achievement._isUploaded)
        {
            return;
        }

        // The editor check comes first, so editor runs never reach either platform service.
        if (Application.isEditor)
        {
            Debug.Log("Check Achievement");
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            // Each recognised AchievementNo is matched exactly, one branch per number, and gets
            // its own fixed ID string. The whole achievement object is passed along with the ID.
            if(achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60000)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQAQ", achievement);
            }
            else if(achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60001)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQAg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60002)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQAw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60003)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQBA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60004)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQBQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60010)
            {
                // Numbers run in groups by tens (60000–60004, 60010–60014, 60020–60024 and so on).
                // A value in a gap, such as 60005, matches no branch and ends at the warning
                // below.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQBg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60011)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQBw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60012)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQCA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60013)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQCQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60014)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQCg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60020)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQCw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60021)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQDA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60022)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQDQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60023)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQDg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60024)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQDw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60030)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQEA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60031)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQEQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60032)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQEg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60033)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQEw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60040)
            {
                // The 60040 group stops at 60043, so 60044 is not recognised.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQFA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60041)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQFQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60042)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQFg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60043)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQFw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60050)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQGA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60051)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQGQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60052)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQGg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60053)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQGw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60054)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQHA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60055)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQHQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60056)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQHg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60060)
            {
                // Some groups hold a single number (60060, 60070, 60080), so a value such as 60061
                // falls through to the warning.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQHw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60070)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQIA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60080)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQIQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60090)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQIg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60091)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQIw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60092)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQJA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60093)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQJQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60100)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQJg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60101)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQJw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60102)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQKA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60103)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQKQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60104)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQKg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60120)
            {
                // After the 60100 group the chain jumps to 60120; 60110 has no branch.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQKw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60121)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQLA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60122)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQLQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60140)
            {
                // 60140–60141 and 60160–60161 follow, with no branch for 60130 or 60150.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQLg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60141)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQLw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60160)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQMA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60161)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQMQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60170)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQMg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60171)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQMw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60172)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQNA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60200)
            {
                // After 60172 the next recognised number is 60200, and the 60200 group is the
                // longest run, 60200 through 60207.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQNQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60201)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQNg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60202)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQNw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60203)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQOA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60204)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQOQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60205)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQOg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60206)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQOw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60207)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQPA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60210)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQPQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60211)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQPg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60212)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQPw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60213)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQQA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60214)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQQQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60215)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQQg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60216)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQQw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60220)
            {
                // 60220 and 60230 stand alone, and 60260 has no branch between the 60250 group and
                // 60270.
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQRA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60230)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQRQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60240)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQRg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60241)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQRw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60242)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQSA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60250)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQSQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60251)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQSg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60252)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQSw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60253)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQTA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60254)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQTQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60255)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQTg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60256)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQTw", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60257)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQUA", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60258)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQUQ", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60270)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQUg", achievement);
            }
            else if (achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo] == 60280)
            {
                GooglePlayService.ReportProgress("CgkImuWzhLkPEAIQUw", achievement);
            }
            else
            {
                // An unrecognised number only logs a warning; nothing is reported and the entry is
                // left unchanged, so it is checked again the next time Start walks the list.
                Debug.LogWarning("Wrong AchievementNo: " + achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo]);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone no table is used: the achievement number converted with ToString is the
            // ID, so 60010 becomes "60010". Any number is sent, including ones the Android chain
            // would reject.
            GameCenterService.ReportProgress(achievement._achievementInfoArray[(int)AchievementInfo.AchievementNo].ToString(), achievement);
        }
    }
}
