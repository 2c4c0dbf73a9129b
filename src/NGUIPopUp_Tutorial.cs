/*
 * Runs one step of a guided tutorial as a popup: it highlights a touch area, points an arrow at it
 * and, when the area is clicked, triggers the real button behind it and fades itself out. The step
 * number is static, so it outlives each destroyed popup. Every new popup reads the step in Start
 * to place its touch area and arrow, and ButtonControl advances it after acting. _isActive is set
 * while fading in and cleared when fading out, and it gates both clicks here and the touch area's
 * press forwarding. Step 13 also runs a side coroutine that swaps hint popups as the merge
 * percentage rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIPopUp_Tutorial : MonoBehaviour
{
    /// <summary>
    /// Current tutorial step, shared by every instance and read by the touch area through
    /// StepIndex; cases cover 0 to 17, and any higher value matches no case, so StepControl and
    /// ButtonControl then do nothing.
    /// </summary>
    static int _stepIndex = 0;
    /// <summary>
    /// True from the start of the fade-in until the fade-out begins; clicks and forwarded presses
    /// are ignored while it is false, so one tap cannot advance two steps.
    /// </summary>
    public bool _isActive = false;
    UIWidget _Widget;
    Collider _Collider;
    NGUIPopUp_Tutorial_TouchArea _Touch;
    NGUIPopUp_Tutorial_Arrow _Arrow;

    void Awake()
    {
        // The touch area and arrow are found as children by object name, so renaming them in the
        // scene breaks these lookups.
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
        _Touch = transform.Find("tutTouchArea_Button").GetComponent<NGUIPopUp_Tutorial_TouchArea>();
        _Arrow = transform.Find("tutArrow_Widget").GetComponent<NGUIPopUp_Tutorial_Arrow>();
    }

    void Start()
    {
        // Alpha is zeroed before the step is laid out so the popup never shows at its prefab
        // position; the fade-in then raises it.
        _Widget.alpha = 0;
        StepControl();
        TouchLocalization();
        StartCoroutine(FadeEffect(true));
    }

    void TouchLocalization()
    {
        // Korean falls back to the English sprite, while every other language uses its own name as
        // the suffix, e.g. English gives tutorial_text_touch_English.
        string touchLanguage = (OptionManager.Language == "Korean") ? "English" : OptionManager.Language;
        transform.Find("tutArrow_Widget/tutLabel_Sprite").GetComponent<UISprite>().spriteName = "tutorial_text_touch_" + touchLanguage;
    }

    public void ButtonControl()
    {
        // Performs the click that the highlighted button would have received for the current step,
        // then fades this popup out and advances the step.
        if (_isActive)
        {
            switch (_stepIndex)
            {                
                case 17:
                    GameObject.Find("back_Button").GetComponent<NGUIMerge_BackButton>().OnClick();
                    break;
                case 16:
                    GameObject.Find("ok_Button").GetComponent<NGUIMerge_Effect_OkButton>().OnClick();
                    break;
                case 15:
                    GameObject.Find("yes_Button").GetComponent<NGUIPopUp_Info_Button>().OnClick();
                    break;
                case 14:
                    GameObject.Find("merge_Button").GetComponent<NGUIMerge_MergeButton>().OnClick();
                    break;
                case 13:
                    // Scans from the end of the card array and adds the last card that is active
                    // in the hierarchy; if none is active, nothing is added.
                    for(int i = MergeManager.Instance._CardPanel._NGUICardArray.Length - 1; i > -1; i--)
                    {
                        if(MergeManager.Instance._CardPanel._NGUICardArray[i].gameObject.activeInHierarchy)
                        {
                            MergeManager.Instance.CardButton(MergeManager.Instance._CardPanel._NGUICardArray[i].Card);
                            break;
                        }
                    }
                    // The step completes only once the truncated merge percentage passes 90; e.g.
                    // 90.7 truncates to 90 and returns with the popup still active and the step
                    // unchanged, so each further tap adds another card.
                    if ((int)MergeManager.Instance._MergePanel._mergePercent <= 90)
                        return;
                    break;
                case 12:
                    GameObject.Find("merge_Button").GetComponent<NGUITitle_MainButton>().OnClick();
                    break;
                case 11:
                    GameObject.Find("back_Button").GetComponent<NGUICard_BackButton>().OnClick();
                    break;
                case 10:
                    GameObject.Find("ok_Button").GetComponent<NGUICard_Effect_OKButton>().OnClick();
                    break;
                case 9:
                    GameObject.Find("yes_Button").GetComponent<NGUICard_PopUp_CardPackButton>().OnClickForTutorial();
                    break;
                case 8:
                    GameObject.Find("cardPack_Container_1_1").GetComponent<NGUICard_CardPack>().OnClick();
                    break;
                case 7:
                    GameObject.Find("card_Button").GetComponent<NGUITitle_MainButton>().OnClick();
                    break;
                case 6:
                    GameObject.Find("back_Button").GetComponent<NGUISelect_BackButton>().OnClick();
                    break;
                case 5:
                    GameObject.Find("back_Button").GetComponent<NGUIClassic_GameOver_ExtraButton>().OnClick();
                    break;
                case 4:
                    GameObject.Find("play_Button").GetComponent<NGUISelect_Classic_PlayButton>().OnClick();
                    break;
                case 3:
                    GameObject.Find("easy_Button").GetComponent<NGUISelect_Classic_DifficultyButton>().OnClick();
                    break;
                case 2:
                    // Selects the last card in the select panel's array, without checking whether
                    // it is active.
                    SelectManager.Instance.CardButton(SelectManager.Instance._CardPanel._NGUICardArray
                        [SelectManager.Instance._CardPanel._NGUICardArray.Length - 1].Card);
                    break;
                case 1:
                    GameObject.Find("classicPlay_Button").GetComponent<NGUITitle_SelectButton>().OnClick();
                    break;
                case 0:
                    GameObject.Find("start_Button").GetComponent<NGUITitle_MainButton>().OnClick();
                    break;
                default:
                    break;
            }
            // The fade-out clears _isActive at once, so further taps are ignored until the popup
            // destroys itself.
            StartCoroutine(FadeEffect(false));
            _stepIndex++;
        }
    }

    void StepControl()
    {
        // Sets the touch area's local centre, width and height and places the arrow beside it. For
        // step 0 the area is centred at x 295 with width 490, so its left edge is at 50, and the
        // arrow at x -10, turned 90 degrees, sits 60 units left of that edge. The one-argument
        // SetArrow keeps whatever rotation the arrow already has.
        switch (_stepIndex)
        {            
            case 17:
                _Touch.SetTouchArea(new Vector2(605, 190), 76, 102);
                _Arrow.SetArrow(new Vector2(510, 190), Quaternion.Euler(0, 0, 90));
                break;
            case 16:
                _Touch.SetTouchArea(new Vector2(375, -150), 196, 84);
                _Arrow.SetArrow(new Vector2(375, -50));
                break;
            case 15:
                _Touch.SetTouchArea(new Vector2(125, -175), 196, 84);
                _Arrow.SetArrow(new Vector2(125, -80));
                break;
            case 14:
                _Touch.SetTouchArea(new Vector2(475, -200), 156, 216);
                _Arrow.SetArrow(new Vector2(475, -40));
                break;
            case 13:
                // Step 13 starts the hint sequence alongside the normal highlight.
                StartCoroutine(MergeDescription());
                _Touch.SetTouchArea(new Vector2(-495, 85), 108, 150);
                _Arrow.SetArrow(new Vector2(-395, 85), Quaternion.Euler(0, 0, -90));
                break;
            case 12:
                _Touch.SetTouchArea(new Vector2(295, -60), 490, 148);
                _Arrow.SetArrow(new Vector2(-10, -50), Quaternion.Euler(0, 0, 90));
                break;
            case 11:
                _Touch.SetTouchArea(new Vector2(605, 190), 76, 102);
                _Arrow.SetArrow(new Vector2(510, 190), Quaternion.Euler(0, 0, 90));
                break;
            case 10:
                _Touch.SetTouchArea(new Vector2(375, -50), 196, 84);
                _Arrow.SetArrow(new Vector2(375, 45));
                break;
            case 9:
                _Touch.SetTouchArea(new Vector2(125, -260), 196, 84);
                _Arrow.SetArrow(new Vector2(125, -165));
                break;
            case 8:
                _Touch.SetTouchArea(new Vector2(-390, -80), 216, 418);
                _Arrow.SetArrow(new Vector2(-390, 150));
                break;
            case 7:
                _Touch.SetTouchArea(new Vector2(170, -220), 238, 148);
                _Arrow.SetArrow(new Vector2(-10, -210), Quaternion.Euler(0, 0, 90));
                break;
            case 6:
                _Touch.SetTouchArea(new Vector2(605, 190), 76, 102);
                _Arrow.SetArrow(new Vector2(510, 190), Quaternion.Euler(0, 0, 90));
                break;
            case 5:
                _Touch.SetTouchArea(new Vector2(530, -230), 80, 94);
                _Arrow.SetArrow(new Vector2(530, -140));
                break;
            case 4:
                _Touch.SetTouchArea(new Vector2(260, -240), 400, 136);
                _Arrow.SetArrow(new Vector2(260, -130));
                break;
            case 3:
                _Touch.SetTouchArea(new Vector2(50, -100), 198, 112);
                _Arrow.SetArrow(new Vector2(50, 0));
                break;
            case 2:
                _Touch.SetTouchArea(new Vector2(-463f, 86f), 108, 150);
                _Arrow.SetArrow(new Vector2(-370, 85), Quaternion.Euler(0, 0, -90));
                break;
            case 1:
                _Touch.SetTouchArea(new Vector2(295, 110), 490, 148);
                _Arrow.SetArrow(new Vector2(-10, 120), Quaternion.Euler(0, 0, 90));
                break;
            case 0:
                _Touch.SetTouchArea(new Vector2(295, 130), 490, 208);
                _Arrow.SetArrow(new Vector2(-10, 140), Quaternion.Euler(0, 0, 90));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fades at 5 alpha units per second, so a full fade takes about 0.2 s, about 12 frames at 60
    /// fps. Each loop also stops if _isActive flips, so starting a fade-out ends a running fade-in.
    /// </summary>
    IEnumerator FadeEffect(bool isIn)
    {
        if(isIn)
        {
            _isActive = true;
            _Collider.enabled = true;
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return null;
            }
            yield break;
        }
        else
        {
            _isActive = false;
            _Collider.enabled = false;
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return null;
            }
            // The fade-out ends by destroying the popup; Unity stops its coroutines with it.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Read-only view of the shared step, used by the touch area to pick which button receives
    /// presses.
    /// </summary>
    public static int StepIndex
    {
        get { return _stepIndex; }
    }

    public static void RestartStep()
    {
        // Setting the shared step back to 0 makes the next popup start from the first step.
        _stepIndex = 0;
    }

    /// <summary>
    /// Shows three hint popups under popUp_Panel in turn: the first until the merge percentage
    /// reaches 20, the second until it reaches 40, and the third until this popup starts fading
    /// out. Each old hint fades as the next is created. Percentages are truncated to int before
    /// comparing, so 19.9 still waits.
    /// </summary>
    IEnumerator MergeDescription()
    {
        NGUIPopUp_Description _Description = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), false);
        _Description.SetText(50009);
        _Description.SetPosition(new Vector2(-95, -90));
        _Description.SetCollider(false);

        yield return new WaitUntil(() => (int)MergeManager.Instance._MergePanel._mergePercent >= 20f);

        _Description.StartCoroutine(_Description.FadeEffect(false));
        _Description = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), false);
        _Description.SetText(50010);
        _Description.SetPosition(new Vector2(95, -90));
        _Description.SetCollider(false);

        yield return new WaitUntil(() => (int)MergeManager.Instance._MergePanel._mergePercent >= 40f);

        _Description.StartCoroutine(_Description.FadeEffect(false));
        _Description = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), false);
        _Description.SetText(50011);
        _Description.SetPosition(new Vector2(130, -140));
        _Description.SetCollider(false);

        yield return new WaitUntil(() => !_isActive);

        _Description.StartCoroutine(_Description.FadeEffect(false));

        yield break;
    }
}
