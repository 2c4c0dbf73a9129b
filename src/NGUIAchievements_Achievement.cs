/*
 * Drives one row of the achievements list from the integer array of the `Achievement` assigned to
 * it. `ShowAchievementInfo` builds a progress string and picks one of three looks from the state
 * slot, then pushes them to the reward, info and button children and the background sprite. The
 * panel assigns `_Achievement` and calls `ShowAchievementInfo` right after instantiating the row,
 * so `Awake` has already cached the children by then. Clicks come back up from the button child
 * through `GetButton`.
 */
using UnityEngine;

public class NGUIAchievements_Achievement : MonoBehaviour {
	/// <summary>
	/// Set by the panel before `ShowAchievementInfo` runs; every lookup below indexes its
	/// `_achievementInfoArray`.
	/// </summary>
	public Achievement _Achievement;

	NGUIAchievements_Achievement_RewardContainer _Reward;
	NGUIAchievements_Achievement_InfoContainer _Info;
	NGUIAchievements_Achievement_GetButton _Button;
	UISprite _BackgroundSprite;

	/// <summary>
	/// Child names must match the prefab hierarchy, because `transform.Find` returns null for a
	/// missing child.
	/// </summary>
	void Awake() {
		_Reward = transform.Find("reward_Container").GetComponent<NGUIAchievements_Achievement_RewardContainer>();
		_Info = transform.Find("info_Container").GetComponent<NGUIAchievements_Achievement_InfoContainer>();
		_Button = transform.Find("get_Button").GetComponent<NGUIAchievements_Achievement_GetButton>();
		_BackgroundSprite = transform.Find("achievement_Background").GetComponent<UISprite>();
	}

	/// <summary>
	/// Only slot 0 and `Done` states show the progress text; any other state gets an empty
	/// description suffix and a disabled look.
	/// </summary>
	public void ShowAchievementInfo() {
		int _progressCount = 0;
		string _progressText = string.Empty;

		// For the values at index 1 listed here, no progress text is built, so the description
		// receives an empty string.
		if(	_Achievement._achievementInfoArray[1] != 3 && 
			_Achievement._achievementInfoArray[1] != 4 && 
			_Achievement._achievementInfoArray[1] != 5 && 
			_Achievement._achievementInfoArray[1] != 22 && 
			_Achievement._achievementInfoArray[1] != 23 && 
			_Achievement._achievementInfoArray[1] != 25
		) {
			// Progress is the distance between slot 6 and the current `TypeStatus`, clamped to
			// 0..target (slot 2). For example, slot 6 = 10, status 13 and target 5 give |10-13| =
			// 3, so the text is "(3/5)"; a status of 20 gives 10, which clamps to "(5/5)".
			_progressCount = Mathf.Abs(_Achievement._achievementInfoArray[6] - Util.Achievements.TypeStatus(_Achievement._achievementInfoArray[1], false));
			_progressCount = Mathf.Clamp(_progressCount, 0, _Achievement._achievementInfoArray[2]);

			_progressText = "(" + _progressCount + "/" + _Achievement._achievementInfoArray[2] + ")";
		}

		if(_Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] == 0) {
			_Reward.SetReward(true, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardType], _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardAmount]);
			_Info.SetInfo(true, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo], _progressText);
			_Button.SetButton(true, false);
            _BackgroundSprite.spriteName = "achievements_rewardBg_on";
        }
		else if(_Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] == (int)Lib.Enum.AchievementState.Done) {
			// Same look as state 0, except the button is enabled.
			_Reward.SetReward(true, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardType], _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardAmount]);
			_Info.SetInfo(true, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo], _progressText);
			_Button.SetButton(true, true);
            _BackgroundSprite.spriteName = "achievements_rewardBg_on";
        }
		else {
			// Both the reward and the info are drawn inactive, the button shows its inactive text
			// and the background switches to the disabled sprite.
			_Reward.SetReward(false, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardType], _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardAmount]);
			_Info.SetInfo(false, _Achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo], string.Empty);
			_Button.SetButton(false, false);
            _BackgroundSprite.spriteName = "achievements_rewardBg_disabled";
        }
	}

	/// <summary>
	/// Called by the child button on every click, whatever its enabled flag, so
	/// `AchievementsManager` receives this row's achievement.
	/// </summary>
	public void GetButton() {
		AchievementsManager.Instance.AchievementButton(_Achievement);
	}
}
