/*
 * Drives one game-over button: while pressed it plays the button sound and swaps its sprite
 * between on and off frames, and on click it passes its _buttonIndex to the parent
 * NGUIClassic_GameOver.Button.
 */
using UnityEngine;

public class NGUIClassic_GameOver_Button : MonoBehaviour
{
    public int _buttonIndex;
    private string _spriteName;
    private UISprite _Sprite;
    private UILabel _Label;
    private Vector2 _LabelOnPos = new Vector2(65f, 1f);
    private Vector2 _LabelOffPos = new Vector2(65f, 10f);

    //< Awake, Start
    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        // Only index 1, the share button, has a label; it shows the share reward and is the only
        // one moved on press.
        if (_buttonIndex == 1)
        {
            _Label = GetComponentInChildren<UILabel>();
            _Label.text = ("+ " + Lib.Bal._shareReward);
        }
    }
    private void Start()
    {
        if (_buttonIndex == 0) _spriteName = "play_requestHeartBtn_";
        else if (_buttonIndex == 1) _spriteName = "play_shareBtn_";
        else if (_buttonIndex == 2) _spriteName = "play_adsBtn_";
    }
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = _spriteName + "on";
            // The label moves from y 10 down to y 1 while pressed.
            if (_buttonIndex == 1) _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = _spriteName + "off";
            if (_buttonIndex == 1) _Label.transform.localPosition = _LabelOffPos;
        }
    }
    public void OnClick()
    {
        GetComponentInParent<NGUIClassic_GameOver>().Button(_buttonIndex);
    }
}
