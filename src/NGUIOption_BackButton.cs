/*
 * Plays the button sound when pressed down and asks the option manager to go back on click.
 */
using UnityEngine;

public class NGUIOption_BackButton : MonoBehaviour {
#region BackButton
	private void OnPress (bool isPressed) {
		if (isPressed) { AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button); }
	}

	private void OnClick () {
		OptionManager.Instance.BackButton();
	}
#endregion
}
