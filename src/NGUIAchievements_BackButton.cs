/*
 * Plays the click sound when pressed and hands the click to `AchievementsManager.BackButton`.
 */
using UnityEngine;

public class NGUIAchievements_BackButton : MonoBehaviour {
	void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		}
	}

	void OnClick() {
		AchievementsManager.Instance.BackButton();
	}
}
