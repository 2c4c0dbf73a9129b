/*
 * Swaps a button's sprite between on and off variants while it is pressed, and plays a click sound
 * on press. On click it passes its index to the NGUIInvasion_GameOver found among its parents.
 */
using UnityEngine;

public class NGUIInvasion_GameOver_Button : MonoBehaviour {
    public int _buttonIndex;

    UISprite _Sprite;
    string _spriteName;
    void Awake()
    {
        _Sprite = this.GetComponentInChildren<UISprite>();
    }
    void Start() {
        // Only indices 0 and 1 get a prefix. For any other index the prefix stays null and the
        // sprite names are just on and off.
        if (_buttonIndex == 0) {
            _spriteName = "play_backBtn_";
        }
        else if (_buttonIndex == 1) {
            _spriteName = "play_retryBtn_";
        }
    }
    public void OnPress(bool isPressed) {
        if (isPressed) {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = _spriteName + "on";
        }
        else {
            _Sprite.spriteName = _spriteName + "off";
        }
    }
    public void OnClick() {
        GetComponentInParent<NGUIInvasion_GameOver>().Button(_buttonIndex);
    }

}
