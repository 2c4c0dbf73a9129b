/*
 * Close key of the leaderboard pop-up. It plays the button sound and swaps the sprite while
 * pressed; a click calls ExitButton on the parent NGUIPopUp_Leaderboard.
 */
using UnityEngine;

public class NGUIPopUp_Leaderboard_ExitButton : MonoBehaviour {
	// * Component
	private UISprite _Sprite;
	
	#region Main Methods
	private void Awake() {
		_Sprite = GetComponentInChildren<UISprite>();
	}
	
	private void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_popUpExitBtn_on";
		} else {
			_Sprite.spriteName = "common_popUpExitBtn_off";
		}
	}
	
	private void OnClick() {
		GetComponentInParent<NGUIPopUp_Leaderboard>().ExitButton();
	}
	#endregion
}
