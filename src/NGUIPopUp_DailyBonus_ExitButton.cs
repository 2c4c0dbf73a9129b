/*
 * Gives the daily bonus exit button a pressed look and sound, and on click asks the parent daily
 * bonus pop-up to close.
 */
using UnityEngine;

public class NGUIPopUp_DailyBonus_ExitButton : MonoBehaviour
{
    private UISprite _Sprite;
    private UILabel _Label;

    private Vector2 _LabelOnPos = new Vector2(0, 3);
    private Vector2 _LabelOffPos = new Vector2(0, 9);

    #region [FindComponent]
    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }
    #endregion

    #region [UIEvent]
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "store_mailBoxGetAllBtn_on";
            // The label drops from y 9 to y 3 while pressed and returns on release.
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = "store_mailBoxGetAllBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    private void OnClick()
    {
        GetComponentInParent<NGUIPopUp_DailyBonus>().ExitButton();
    }
    #endregion
}
