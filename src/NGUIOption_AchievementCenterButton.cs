/*
 * Forwards a click on this widget to the option manager's achievement center handler.
 */
using UnityEngine;

public class NGUIOption_AchievementCenterButton : MonoBehaviour {	
	private void OnClick () {
		OptionManager.Instance.AchievementCenterButton();
	}
}
