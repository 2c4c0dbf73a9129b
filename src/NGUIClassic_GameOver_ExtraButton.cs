/*
 * Gives the back and retry buttons the same press sound and sprite swap as the other game-over
 * buttons; clicks go to the parent NGUIClassic_GameOver.ExtraButton.
 */
using UnityEngine;

public class NGUIClassic_GameOver_ExtraButton : MonoBehaviour
{
    public int _buttonIndex;
    private UISprite _Sprite;
    private string _spriteName;

    //< Awake, Start
    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
    }
    private void Start()
    {
        // Index 0 gets the back sprite and index 1 the retry sprite, matching the two cases in
        // ExtraButton.
        if (_buttonIndex == 0) _spriteName = "play_backBtn_";
        else if (_buttonIndex == 1) _spriteName = "play_retryBtn_";
    }   
    //< Event observer callback
    public void OnPress(bool isPressed)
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
    public void OnClick()
    {
        GetComponentInParent<NGUIClassic_GameOver>().ExtraButton(_buttonIndex);
    }
}
