/*
 * A pause menu button. It swaps its sprite and drops its label while held, plays a click sound on
 * press, and on click passes _buttonIndex to the parent NGUIGame_Pause.
 */
using UnityEngine;

public class NGUIGame_Pause_Button : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to NGUIGame_Pause.Button, which decides what this button does.
    /// </summary>
    public int _buttonIndex;

    private UISprite _Sprite;
    private UILabel _Label;

    /// <summary>
    /// The label rests at y 10 and drops to y 0 while pressed.
    /// </summary>
    private Vector2 _LabelOffPos = new Vector2(0f, 10f);
    private Vector2 _LabelOnPos = new Vector2(0f, 0f);

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.AudioName.ButtonNormal_Clip, Lib.Aud._button);
            _Sprite.spriteName = "play_pauseMenuBtn_on";
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = "play_pauseMenuBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    private void OnClick()
    {
        GetComponentInParent<NGUIGame_Pause>().Button(_buttonIndex);
    }
}
