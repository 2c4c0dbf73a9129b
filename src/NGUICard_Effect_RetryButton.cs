/*
 * Gives the retry button its press feedback by swapping the sprite and moving the label down while
 * it is held, and sends a click to the RetryButton method of the parent NGUICard_Effect.
 */
using UnityEngine;

public class NGUICard_Effect_RetryButton : MonoBehaviour
{
    private UISprite _Sprite;

    private UILabel _Label;

    /// <summary>
    /// The label sits at y 5 while pressed and at y 12 when released, so it looks pushed down.
    /// </summary>
    private Vector2 _LabelOnPos = new Vector2(0f, 5f);

    private Vector2 _LabelOffPos = new Vector2(0f, 12f);


    // \ Unity Functions
    private void Awake()
    {
        // GetComponentInChildren also searches this object and returns the first match it finds.
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
    }


    // \ Called from .NGUI.RetryButton
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "effect_defaultBtn_on";
            _Label.transform.localPosition = _LabelOnPos;
        }

        else
        {
            _Sprite.spriteName = "effect_defaultBtn_off";
            _Label.transform.localPosition = _LabelOffPos;
        }
    }

    private void OnClick()
    {
        // The parent search runs again on every click, and it throws if no NGUICard_Effect is
        // found above this object.
        GetComponentInParent<NGUICard_Effect>().RetryButton();
    }
}
