/*
 * Shows the Enter key's on sprite while pressed and its off sprite when released, plays the button
 * sound on press, and on click calls EnterButton on the parent keyboard.
 */
using UnityEngine;

public class NGUIPopUp_Keyboard_EnterButton : MonoBehaviour {
	// * Component
	private UISprite _UISprite;
	
	#region Main Methods
	private void Awake() {
		_UISprite = GetComponentInChildren<UISprite>();
	}
	
	public void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_UISprite.spriteName = "common_keyboard_enterBtn_on";
		} else {
			_UISprite.spriteName = "common_keyboard_enterBtn_off";
		}
	}
	
	public void OnClick() {
		GetComponentInParent<NGUIPopUp_Keyboard>().EnterButton();
	}
	#endregion
}
