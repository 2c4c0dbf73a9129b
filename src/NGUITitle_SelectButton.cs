/*
 * Mode-select button on the title screen. _index 0 calls PlayClassicButton, 1 calls
 * PlayChallengeButton, and 2 calls PlayInvasionButton. Start sets the sprite prefix, sets the
 * play-count arrow for index 2, and adds shade and lock overlay sprites depending on the build
 * mode. OnPress keeps the overlay matched to the button's pressed look. OnClick either starts the
 * mode or shows a popup text when the build mode or the play count doesn't allow it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NGUITitle_SelectButton : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector. Indices 0 and 1 share the classic sprite prefix.
    /// </summary>
    public int _index;

    private UILabel _Label;
    private string _spriteName;
    private UISprite _Sprite;

    /// <summary>
    /// The label sits 14 units higher when released than when pressed.
    /// </summary>
    private Vector2 _LabelOffPos = new Vector2(0f, 14f);
    private Vector2 _LabelOnPos = new Vector2(0f, 0f);

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }

    private void Start()
    {
        switch (_index)
        {
            case 2:
                _spriteName = "title_invasionBtn_";

                CheckInfiniteModeOpen();
                break;
            case 1:
                _spriteName = "title_classicBtn_";
                break;
            case 0:
                _spriteName = "title_classicBtn_";
                break;
            default:
                Debug.Log("Wrong Index: " + _index);
                break;
        }

        // Runs for every index, including unknown ones; LockButton decides from the build mode and
        // _index.
        LockButton();
    }

    /// <summary>
    /// Same arrow rule as the main play button: not an Alpha build, no stored "InvasionBestScore",
    /// and summed classic plays at or above Lib.Bal._infiniteModeOpen.
    /// </summary>
    private void CheckInfiniteModeOpen()
    {
        if (DataManager.BuildMode != Lib.Enum.BuildMode.Alpha
            && ObscuredPrefs.GetInt("InvasionBestScore", -1) == -1)
        {
            var playCnt = 0;

            playCnt += ObscuredPrefs.GetInt("ClassHardCnt");
            playCnt += ObscuredPrefs.GetInt("ClassNormCnt");
            playCnt += ObscuredPrefs.GetInt("ClassEasyCnt");

            if (playCnt >= Lib.Bal._infiniteModeOpen)
            {
                transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 1f;
            }
            else
            {
                transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 0f;
            }
        }
        else
        {
            transform.Find("arrow_Widget").GetComponent<UIWidget>().alpha = 0f;
        }
    }

    /// <summary>
    /// Alpha builds lock indices 1 and 2, Beta builds lock only index 1, and other build modes add
    /// nothing. A locked button gets a half-transparent black copy of its off image at depth 3 and
    /// a lock icon at depth 4. Both are named so OnPress can find them by name.
    /// </summary>
    private void LockButton()
    {
        if (DataManager.BuildMode == Lib.Enum.BuildMode.Alpha)
        {
            if (_index == 1 || _index == 2)
            {
                // Index 1 uses the classic image and index 2 the invasion image.
                var spriteName = _index == 1 ? "title_classicBtn_off" : "title_invasionBtn_off";

                var ShadeSprite = NGUITools.AddSprite(gameObject, _Sprite.atlas, spriteName, 3);
                ShadeSprite.name = "modeShade_Sprite";
                // The shade takes the sprite's native size, while the lock is given an explicit 90
                // by 92.
                ShadeSprite.MakePixelPerfect();

                // Black at half alpha darkens the button image it covers.
                ShadeSprite.color = new Color(0f, 0f, 0f, 0.5f);

                var LockSprite = NGUITools.AddSprite(gameObject, _Sprite.atlas, "title_modeBtnLock", 4);
                LockSprite.name = "modeLock_Sprite";

                // The lock starts 15 units up, its released position; OnPress moves it to 1 while
                // pressed and back to 15 on release.
                LockSprite.transform.localPosition = new Vector2(0f, 15f);
                LockSprite.width = 90;
                LockSprite.height = 92;
            }
        }
        else if (DataManager.BuildMode == Lib.Enum.BuildMode.Beta)
        {
            if (_index == 1)
            {
                // Only index 1 reaches this branch, so this always picks "title_classicBtn_off".
                var spriteName = _index == 1 ? "title_classicBtn_off" : "title_invasionBtn_off";

                var ShadeSprite = NGUITools.AddSprite(gameObject, _Sprite.atlas, spriteName, 3);
                ShadeSprite.name = "modeShade_Sprite";
                ShadeSprite.MakePixelPerfect();

                ShadeSprite.color = new Color(0f, 0f, 0f, 0.5f);

                var LockSprite = NGUITools.AddSprite(gameObject, _Sprite.atlas, "title_modeBtnLock", 4);
                LockSprite.name = "modeLock_Sprite";

                LockSprite.transform.localPosition = new Vector2(0f, 15f);
                LockSprite.width = 90;
                LockSprite.height = 92;
            }
        }
    }

    /// <summary>
    /// The lock conditions here must match LockButton exactly. On a button without an overlay,
    /// transform.Find returns null and the GetComponent call on it would throw.
    /// </summary>
    public void OnPress(bool isPressed)
    {
        if (DataManager.BuildMode == Lib.Enum.BuildMode.Alpha)
        {
            if (_index == 1 || _index == 2)
            {
                if (isPressed)
                {
                    // The shade follows the button's on and off images; for example, index 2
                    // pressed in Alpha sets "title_invasionBtn_on".
                    transform.Find("modeShade_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "on";
                    transform.Find("modeLock_Sprite").localPosition = new Vector2(0f, 1f);
                }
                else
                {
                    transform.Find("modeShade_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "off";
                    transform.Find("modeLock_Sprite").localPosition = new Vector2(0f, 15f);
                }
            }
        }
        else if (DataManager.BuildMode == Lib.Enum.BuildMode.Beta)
        {
            if (_index == 1)
            {
                if (isPressed)
                {
                    transform.Find("modeShade_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "on";
                    transform.Find("modeLock_Sprite").localPosition = new Vector2(0f, 1f);
                }
                else
                {
                    transform.Find("modeShade_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "off";
                    transform.Find("modeLock_Sprite").localPosition = new Vector2(0f, 15f);
                }
            }
        }

        // The sound, sprite and label updates run for every button, locked or not.
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = _spriteName + "on";
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = _spriteName + "off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    /// <summary>
    /// Each branch either starts a mode or shows a popup text from the panel named popUp_Panel,
    /// which is looked up on every click.
    /// </summary>
    public void OnClick()
    {
        if (_index == 0)
        {
            TitleManager.Instance.PlayClassicButton();
        }
        else if (_index == 1)
        {
            // Challenge (index 1) opens only in Release builds; Alpha and Beta show text 50106.
            if (DataManager.BuildMode != Lib.Enum.BuildMode.Release)
            {
                var PopUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                PopUp.SetText(50106);
            }
            else
            {
                // With no challenge best score stored (0 by default), at least
                // Lib.Bal._challengeModeOpen classic plays are needed; otherwise text 50049 shows
                // and the method returns.
                if (ObscuredPrefs.GetInt("ChallBestScore", 0) == 0)
                {
                    var playCnt = 0;

                    playCnt += ObscuredPrefs.GetInt("ClassHardCnt");
                    playCnt += ObscuredPrefs.GetInt("ClassNormCnt");
                    playCnt += ObscuredPrefs.GetInt("ClassEasyCnt");

                    if (playCnt < Lib.Bal._challengeModeOpen)
                    {
                        var PopUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                        PopUp.SetText(50049);

                        return;
                    }
                }

                TitleManager.Instance.PlayChallengeButton();
            }
        }
        else
        {
            // Any index other than 0 or 1 lands here. Outside Alpha, invasion uses the same
            // play-count gate as the arrow, so Beta allows it, which matches LockButton locking
            // only index 1 in Beta.
            if (DataManager.BuildMode != Lib.Enum.BuildMode.Alpha)
            {
                // Once an invasion best score is stored, the play count is no longer checked.
                if (ObscuredPrefs.GetInt("InvasionBestScore", -1) == -1)
                {
                    var playCnt = 0;

                    playCnt += ObscuredPrefs.GetInt("ClassHardCnt");
                    playCnt += ObscuredPrefs.GetInt("ClassNormCnt");
                    playCnt += ObscuredPrefs.GetInt("ClassEasyCnt");

                    if (playCnt < Lib.Bal._infiniteModeOpen)
                    {
                        var PopUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                        PopUp.SetText(50049);

                        return;
                    }
                }

                TitleManager.Instance.PlayInvasionButton();
            }
            else
            {
                var PopUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                PopUp.SetText(50106);
            }
        }
    }
}
