/*
 * Small title buttons chosen by _buttonIndex: 0 calls AchievementsButton, 1 calls
 * LeaderboardButton, and 2 calls SettingButton. Start sets the sprite prefix for each index. For
 * index 0 it also counts achievements in the Done state and shows an arrow when any exist. A press
 * switches the sprite with the button sound. In Alpha builds a click on index 1 shows popup text
 * 50106 instead of the leaderboard.
 */
using UnityEngine;

public class NGUITitle_SubButton : MonoBehaviour
{
    public int _buttonIndex;

    private UISprite _Sprite;
    private UIWidget _NewWidget;
    /// <summary>
    /// Filled only for index 0 in Start and used only to decide whether the arrow shows.
    /// </summary>
    private int _readyAchievementCnt;
    private string _spriteName;

    private void Awake()
    {
        _Sprite = transform.GetComponentInChildren<UISprite>();
    }

    private void Start()
    {
        switch (_buttonIndex)
        {
            case 0:
                _NewWidget = transform.Find("arrow_Widget").GetComponent<UIWidget>();

                // The arrow is hidden first, so it stays hidden when nothing is ready or the
                // tutorial condition fails.
                _NewWidget.alpha = 0f;
                _readyAchievementCnt = 0;

                foreach (var achievement in DataManager.SavedAchievementList)
                {
                    // CheckAchievement runs on each saved achievement before its state is read, so
                    // the count uses the state as it is after that call.
                    achievement.CheckAchievement();

                    // The state is read from _achievementInfoArray at the index of the State enum
                    // value and compared with Done.
                    if (achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] == (int)Lib.Enum.AchievementState.Done)
                    {
                        _readyAchievementCnt++;
                    }
                }

                // The arrow is allowed unless this is a first play at tutorial step 17 or below.
                // Here step 17 still hides it, while the mail checks in the other title buttons
                // stop only below 17.
                if (!TitleManager._firstPlay || NGUIPopUp_Tutorial.StepIndex > 17)
                {
                    if (_readyAchievementCnt > 0)
                    {
                        _NewWidget.alpha = 1f;
                    }
                }

                // The prefix is set after the achievement scan, so it is in place before any
                // press.
                _spriteName = "title_achievementBtn_";
                break;
            case 1:
                _spriteName = "title_rankBtn_";
                break;
            case 2:
                _spriteName = "title_optionBtn_";
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = _spriteName + "on";
        }
        else
        {
            _Sprite.spriteName = _spriteName + "off";
        }
    }

    private void OnClick()
    {
        switch (_buttonIndex)
        {
            case 0:
                TitleManager.Instance.AchievementsButton();
                break;
            case 1:
                if (DataManager.BuildMode == Lib.Enum.BuildMode.Alpha)
                {
                    var PopUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                    PopUp.SetText(50106);
                }
                else
                {
                    TitleManager.Instance.LeaderboardButton();
                }
                break;
            case 2:
                TitleManager.Instance.SettingButton();
                break;
            default:
                Debug.Log("Wrong Index");
                break;
        }
    }
}
