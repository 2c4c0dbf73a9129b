/*
 * A button on the card pack popup. It swaps its sprite and moves its label while pressed, plays
 * the button sound on press, and passes its _buttonIndex to the parent popup on click.
 */
using UnityEngine;

public class NGUICard_PopUp_CardPackButton : MonoBehaviour
{
    /// <summary>
    /// Set per button; the popup treats 1 as Yes and 0 as No.
    /// </summary>
    public int _buttonIndex;

    private UISprite _Sprite;

    private UILabel _Label;

    private Vector2 _LabelOnPos = new Vector2(0f, 6.5f);
    /// <summary>
    /// The label drops from y 12.5 to y 6.5 while the button is held down.
    /// </summary>
    private Vector2 _LabelOffPos = new Vector2(0f, 12.5f);


    // \ Unity Functions
    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }


    // \ Called from .NGUI.PopUp.CardPack.OnPress
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "common_popUpBtn_on";
            _Label.transform.localPosition = _LabelOnPos;
        }

        else
        {
            _Sprite.spriteName = "common_popUpBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    private void OnClick()
    {
        GetComponentInParent<NGUICard_PopUp_CardPack>().Button(_buttonIndex);
    }

    /// <summary>
    /// This tutorial path ignores _buttonIndex and always confirms through YesButtonForTutorial.
    /// </summary>
    public void OnClickForTutorial()
    {
        GetComponentInParent<NGUICard_PopUp_CardPack>().YesButtonForTutorial();
    }
}
