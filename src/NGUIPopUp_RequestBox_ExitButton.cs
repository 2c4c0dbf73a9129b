/*
 * A close button that plays a click sound and swaps its sprite while pressed, and asks the parent
 * popup to close when clicked.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_ExitButton : MonoBehaviour
{
    private UISprite _Sprite;

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "common_popUpExitBtn_on";
        }
        else
        {
            _Sprite.spriteName = "common_popUpExitBtn_off";
        }
    }

    private void OnClick()
    {
        GetComponentInParent<NGUIPopUp_RequestBox>().ExitButton();
    }
}
