/*
 * Erase key of the keyboard pop-up. Pressing switches the key sprite to its on state and lightens
 * the arrow, and releasing restores both. A click removes the last typed character through the
 * parent NGUIPopUp_Keyboard. Unlike Enter and Exit, this key plays no sound.
 */
using UnityEngine;

public class NGUIPopUp_Keyboard_EraseButton : MonoBehaviour {
	// * Component
	private UISprite _EraseSprite;
	private UISprite _ArrowSprite;
	
	private Color _OnColor = new Color32(231, 231, 231, 255);
	private Color _OffColor = new Color32(50, 50, 50, 255);
	
	#region Main Methods
	private void Awake() {
		_EraseSprite = transform.Find("erase_Sprite").GetComponent<UISprite>();
		_ArrowSprite = transform.Find("arrow_Sprite").GetComponent<UISprite>();
	}
	
	private void OnPress(bool isPressed) {
		if(isPressed == true) {
			_EraseSprite.spriteName = "common_keyboard_keyBtn_on";
			_ArrowSprite.color = _OnColor;
		} else {
			_EraseSprite.spriteName = "common_keyboard_keyBtn_off";
			_ArrowSprite.color = _OffColor;
		}
	}
	
	private void OnClick() {
		GetComponentInParent<NGUIPopUp_Keyboard>().RemoveChar();
	}
	#endregion
}
