/*
 * Switches the child sprite between its on and off images as the button is pressed and released,
 * plays the button sound on press, and sends clicks to TitleManager.FacebookButton.
 */
using UnityEngine;

public class NGUITitle_FacebookButton : MonoBehaviour
{
    private UISprite _Sprite;

    private void Awake()
    {
        // The first UISprite on this object or its children is the one that gets switched.
        _Sprite = GetComponentInChildren<UISprite>();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = "title_facebookBtn_on";
        }
        else
        {
            _Sprite.spriteName = "title_facebookBtn_off";
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.FacebookButton();
    }
}
