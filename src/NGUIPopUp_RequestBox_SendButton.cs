/*
 * A send button whose enabled state follows the popup's _isSendReady each frame, switching between
 * the "off" and "disabled" sprites. While enabled, a press plays a sound, shows the pressed sprite
 * and lowers the label, and a click calls the popup's SendButton. While disabled, presses and
 * clicks are ignored.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_SendButton : MonoBehaviour
{
    private bool _isActive = false;
    private UISprite _Sprite;
    private UILabel _Label;
    private NGUIPopUp_RequestBox _RequestBox;
    /// <summary>
    /// While pressed, the label sits 6 units lower than when released.
    /// </summary>
    private Vector2 _LabelOnPos = new Vector2(0f, 3f);
    private Vector2 _LabelOffPos = new Vector2(0f, 9f);

    private void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
        _Label = GetComponentInChildren<UILabel>();
        _RequestBox = GetComponentInParent<NGUIPopUp_RequestBox>();
    }

    private void Update()
    {
        if (!_isActive)
        {
            if (_RequestBox._isSendReady)
            {
                _isActive = true;
                _Sprite.spriteName = "store_requestBoxRequestBtn_off";
            }
        }
        else
        {
            if (!_RequestBox._isSendReady)
            {
                _isActive = false;
                _Sprite.spriteName = "store_requestBoxRequestBtn_disabled";
            }
        }
    }

    public void OnPress(bool isPressed)
    {
        if (_isActive)
        {
            if (isPressed)
            {
                AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
                _Sprite.spriteName = "store_requestBoxRequestBtn_on";
                _Label.transform.localPosition = _LabelOnPos;
            }
            else
            {
                _Sprite.spriteName = "store_requestBoxRequestBtn_off";
                _Label.transform.localPosition = _LabelOffPos;
            }
        }
    }

    public void OnClick()
    {
        if (_isActive)
        {
             _RequestBox.SendButton();
        }
    }
}
