/*
 * Hands clicks on this object straight to `OptionManager`.
 */
using UnityEngine;

public class NGUIOption_ReviewButton : MonoBehaviour {
	void OnClick() {
		OptionManager.Instance.ReviewButton();
	}
}
