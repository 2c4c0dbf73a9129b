/*
 * Plays the button sound on click, then steps the joystick option found two levels up the
 * hierarchy left or right, as the inspector flag chooses.
 */
using UnityEngine;

public class NGUIOption_Joystick_ArrowButton : MonoBehaviour {
	public bool _isLeft;
	private NGUIOption_Joystick _JoystickOption;
	
	private void Awake () {
		_JoystickOption = transform.parent.parent.GetComponent<NGUIOption_Joystick>();
	}
	
	private void OnClick () {
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		if (_isLeft) {
			_JoystickOption.LeftArrow();
		} else {
			_JoystickOption.RightArrow();
		}
	}
}
