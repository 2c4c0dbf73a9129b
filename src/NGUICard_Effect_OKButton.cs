/*
 * While pressed, plays a click sound, swaps to the pressed sprite and lowers the label. On click,
 * it asks the parent effect to close and, on a first play, opens the tutorial popup.
 */
using UnityEngine;

public class NGUICard_Effect_OKButton : MonoBehaviour
{
    private UISprite _Sprite;
    private UILabel _Label;

    /// <summary>
    /// The label sits at y 5 while pressed and y 12 when released.
    /// </summary>
    private Vector2 _LabelOnPos = new Vector2(0f, 5f);
    private Vector2 _LabelOffPos = new Vector2(0f, 12f);

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.AudioName.ButtonNormal_Clip, Lib.Aud._button);
            _Sprite.spriteName = "effect_defaultBtn_on";
            _Label.transform.localPosition = _LabelOnPos;
        }
        else
        {
            _Sprite.spriteName = "effect_defaultBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    public void OnClick()
    {
        // The effect itself ignores this unless it is active and its OK button has started fading
        // in.
        GetComponentInParent<NGUICard_Effect>().OKButton();

        if (TitleManager._firstPlay)
        {
            Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
        }
    }
}
