/*
 * Options button: it switches the option_Sprite child between its on and off images with the
 * button sound, and opens settings through TitleManager.SettingButton on click.
 */
using UnityEngine;

public class NGUITitle_OptionButton : MonoBehaviour
{
    private UISprite _Sprite;

    private void Awake()
    {
        // Finds the child by the name option_Sprite rather than taking the first child sprite, so
        // renaming that child makes Awake fail.
        _Sprite = transform.Find("option_Sprite").GetComponent<UISprite>();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            _Sprite.spriteName = "title_optionBtn_on";
        }
        else
        {
            _Sprite.spriteName = "title_optionBtn_off";
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.SettingButton();
    }
}
