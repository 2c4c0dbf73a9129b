/*
 * Acts as the clickable highlight of a tutorial step. The parent tutorial sizes and places it. It
 * forwards press state to the real button for the current step so that button shows its pressed
 * look, and it hands clicks to the parent's ButtonControl, which performs the action and advances
 * the step.
 */
using UnityEngine;

public class NGUIPopUp_Tutorial_TouchArea : MonoBehaviour
{
    UIWidget _Widget;
    NGUIPopUp_Tutorial _Tutorial;

    void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        // Taken from the direct parent, so this object must sit right under the tutorial popup.
        _Tutorial = transform.parent.GetComponent<NGUIPopUp_Tutorial>();
    }

    public void SetTouchArea(Vector2 position, int widgetWidth, int widgetHeight)
    {
        transform.localPosition = position;
        _Widget.width = widgetWidth;
        _Widget.height = widgetHeight;
    }

    /// <summary>
    /// Same as the other overload, but it also sets the area's world rotation.
    /// </summary>
    public void SetTouchArea(Vector2 position, Quaternion rotation, int widgetWidth, int widgetHeight)
    {
        transform.localPosition = position;
        transform.rotation = rotation;
        _Widget.width = widgetWidth;
        _Widget.height = widgetHeight;
    }

    void OnPress(bool isPressed)
    {
        // NGUI sends both press and release here, and both are passed on only while the popup is
        // active. Steps 2, 3, 6, 8, 13 and 17 forward nothing, so their targets get only the click
        // from ButtonControl, with no pressed look.
        if (_Tutorial._isActive)
        {
            switch (NGUIPopUp_Tutorial.StepIndex)
            {                
                case 17:
                    break;
                case 16:
                    GameObject.Find("ok_Button").GetComponent<NGUIMerge_Effect_OkButton>().OnPress(isPressed);
                    break;
                case 15:
                    GameObject.Find("yes_Button").GetComponent<NGUIPopUp_Info_Button>().OnPress(isPressed);
                    break;
                case 14:
                    GameObject.Find("merge_Button").GetComponent<NGUIMerge_MergeButton>().OnPress(isPressed);
                    break;
                case 13:
                    break;
                case 12:
                    GameObject.Find("merge_Button").GetComponent<NGUITitle_MainButton>().OnPress(isPressed);
                    break;
                case 11:
                    GameObject.Find("back_Button").GetComponent<NGUICard_BackButton>().OnPress(isPressed);
                    break;
                case 10:
                    GameObject.Find("ok_Button").GetComponent<NGUICard_Effect_OKButton>().OnPress(isPressed);
                    break;
                case 9:
                    GameObject.Find("yes_Button").GetComponent<NGUICard_PopUp_CardPackButton>().OnPress(isPressed);
                    break;
                case 8:
                    break;
                case 7:
                    GameObject.Find("card_Button").GetComponent<NGUITitle_MainButton>().OnPress(isPressed);
                    break;
                case 6:
                    break;
                case 5:
                    GameObject.Find("back_Button").GetComponent<NGUIClassic_GameOver_ExtraButton>().OnPress(isPressed);
                    break;
                case 4:
                    GameObject.Find("play_Button").GetComponent<NGUISelect_Classic_PlayButton>().OnPress(isPressed);
                    break;
                case 3:
                    break;
                case 2:
                    break;
                case 1:
                    GameObject.Find("classicPlay_Button").GetComponent<NGUITitle_SelectButton>().OnPress(isPressed);
                    break;
                case 0:
                    GameObject.Find("start_Button").GetComponent<NGUITitle_MainButton>().OnPress(isPressed);
                    break;
                default:
                    break;
            }
        }
    }

    void OnClick()
    {
        // The parent checks _isActive itself before acting.
        _Tutorial.ButtonControl();
    }
}
