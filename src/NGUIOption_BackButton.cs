using UnityEngine;

public class NGUIOption_BackButton : MonoBehaviour {
#region BackButton
	/// <summary>
	/// Plays the button sound on press, before the click is handled.
	/// </summary>
	private void OnPress (bool isPressed) {
		if (isPressed) { AudioManager.Instance.PlayClip(12, 0.5f); }
	}

	private void OnClick () {
		OptionManager.Instance.BackButton();
	}
#endregion
}
