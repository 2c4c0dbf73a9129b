/*
 * Gives a pop-up button a pressed look and sound, and on click forwards its inspector-set
 * _buttonIndex to the parent NGUIPopUp_Info, where 1 runs the event and 0 only closes.
 */
using UnityEngine;

public class NGUIPopUp_Info_Button : MonoBehaviour
{
    public int _buttonIndex;
    private UISprite _Sprite;
    private UILabel _Label;

    private Vector2 _LabelOnPos = new Vector2(0, 6.5f);
    private Vector2 _LabelOffPos = new Vector2(0, 12.5f);

    #region [Awake]
    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }
    #endregion

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "common_popUpBtn_on";
            // The label moves from y 12.5 to 6.5 while pressed and back on release.
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = "common_popUpBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    #region [UIEvent]
    public void OnClick()
    {
        GetComponentInParent<NGUIPopUp_Info>().Button(_buttonIndex);
    }
    #endregion
}
