/*
 * Title button whose sprite prefix is picked per platform in Start: iPhone uses the game center
 * images, and Android and every other platform use the Google Play images. On press and release,
 * "on" or "off" is added to that prefix. A click always calls TitleManager.GameCenterButton,
 * whatever the platform.
 */
using UnityEngine;

public class NGUITitle_GameCenterButton : MonoBehaviour
{
    private UISprite _Sprite;
    private string _spriteName;

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
    }

    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android and the fallback case share a prefix, so editor and desktop runs show the
            // Google Play images.
            _spriteName = "title_googlePlayBtn_";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _spriteName = "title_gameCenterBtn_";
        }
        else
        {
            _spriteName = "title_googlePlayBtn_";
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

            // For example, a press on Android sets "title_googlePlayBtn_on".
            _Sprite.spriteName = _spriteName + "on";
        }
        else
        {
            _Sprite.spriteName = _spriteName + "off";
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.GameCenterButton();
    }
}
