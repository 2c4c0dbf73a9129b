/*
 * Sets a reward icon and an "x N" amount label, shifting the whole container left as the amount
 * gains digits.
 */
using UnityEngine;

public class NGUIAchievements_Achievement_RewardContainer : MonoBehaviour {
	UILabel _Label;

	void Awake() {
		_Label = transform.Find("reward_Label").GetComponent<UILabel>();
	}

	/// <summary>
	/// The sprite is found on each call rather than cached in `Awake`.
	/// </summary>
	public void SetReward(bool isActive, int rewardType, int rewardAmount) {
		transform.Find("reward_Sprite").GetComponent<UISprite>().spriteName = Util.Other.FindSpriteName(rewardType);

		// Offsets depend on digit count: 7 sits at -402, 45 at -412, 250 at -423, and anything
		// from 1000 up at -440. A negative amount also counts as below 10.
		if(rewardAmount < 10) {
			this.transform.localPosition = new Vector2(-402.0f, 0.0f);
		}
		else if(rewardAmount < 100) {
			this.transform.localPosition = new Vector2(-412.0f, 0.0f);
		}
		else if(rewardAmount < 1000) {
			this.transform.localPosition = new Vector2(-423.0f, 0.0f);
		}
		else {
			this.transform.localPosition = new Vector2(-440.0f, 0.0f);
		}

		_Label.text = "x " + rewardAmount;
	}
}
