/*
 * Arrow button that plays the click sound and steps the language picker left or right according to
 * `_isLeft`.
 */
using UnityEngine;

public class NGUIOption_Language_ArrowButton : MonoBehaviour {
	public bool _isLeft;

	NGUIOption_Language _LanguageOption;

	void Awake() {
		// The picker must sit exactly two levels up in the hierarchy.
		_LanguageOption = transform.parent.parent.GetComponent<NGUIOption_Language>();
	}

	/// <summary>
	/// Sound plays before the step, on every click.
	/// </summary>
	void OnClick() {
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

		if(_isLeft == true) {
			_LanguageOption.LeftArrow();
		}
		else {
			_LanguageOption.RightArrow();
		}
	}
}
