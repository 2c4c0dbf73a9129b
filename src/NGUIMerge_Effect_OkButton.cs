/*
 * OK button of the merge effect. While pressed it swaps to the "on" sprite, lowers its label and
 * plays the button sound; on release it restores both. A click calls OKButton on the nearest
 * NGUIMerge_Effect, searched from this object upward at each click.
 */
using UnityEngine;

public class NGUIMerge_Effect_OkButton : MonoBehaviour
{
    private UISprite _Sprite;
    private UILabel _Label;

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

    public void OnClick()
    {
        GetComponentInParent<NGUIMerge_Effect>().OKButton();
    }
}
