using UnityEngine;

public class NGUIAchievements_BackButton : MonoBehaviour {
	void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(12, 0.5f);
		}
	}

	void OnClick() {
		AchievementsManager.Instance.BackButton();
	}
}
