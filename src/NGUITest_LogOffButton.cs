/*
 * Log-out button: it plays the click sound and swaps its sprite while pressed, and a click calls
 * FacebookUnityPlugin.FacebookLogOut.
 */
using UnityEngine;

public class NGUITest_LogOffButton : MonoBehaviour {

	private UISprite _Sprite;

	private void Awake () {

		_Sprite = GetComponentInChildren<UISprite> ();
	}
		
	private void OnPress (bool isPressed) {

		if (isPressed) {
			AudioManager.Instance.PlayClip (Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_sortBtn_on";
		}
		else {
			_Sprite.spriteName = "common_sortBtn_off";
		}
	}

	private void OnClick () {
		
		FacebookUnityPlugin.FacebookLogOut ();
	}
}
