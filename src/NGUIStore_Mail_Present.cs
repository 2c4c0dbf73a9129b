/*
 * One mailbox row for a saved present. It shows the present's text in the current language,
 * falling back to the second entry of the language array, along with a reward icon, the amount and
 * the app icon. Clicking a present that can still be claimed grants it, saves the present list,
 * shows a reward popup and asks the parent mailbox to remove the row.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Util;

public class NGUIStore_Mail_Present : MonoBehaviour {
	public Present _Present;
	
	public void ShowPresentInfo (Present present) {
		_Present = present;
		
		string text = string.Empty; 
		// If neither language has a text, the label is set to an empty string.
		if (_Present._TextId.ContainsKey(OptionManager.Language)) {
			text = _Present._TextId[OptionManager.Language].ToString();
		} else if (_Present._TextId.ContainsKey(OptionManager._languageArray[1])) {
			text = _Present._TextId[OptionManager._languageArray[1]].ToString();
		}	
		transform.Find ("description_Label").GetComponent<NGUILabel_Localization>().SetText (text);
		
		// Info index 1 selects the reward icon and index 2 is the amount shown; for example, type
		// 10 with amount 3 shows the heart icon and x3.
		transform.Find ("reward_Sprite").GetComponent<UISprite>().spriteName = RewardSpriteName(_Present._presentInfoArray[1]);
		transform.Find ("reward_Label").GetComponent<UILabel>().text = "x" + _Present._presentInfoArray[2];
		
		transform.Find ("user_Texture").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Sprites/AppIcons/universal_512");
	}
	
	private void OnClick () {
		// Only a fourth info value of 0 lets the present be granted, which matches the count shown
		// on the mail button.
		if (_Present._presentInfoArray[3] == 0) {
			Presents.GetPresent(_Present);
			DataManager.SavePresentList(name);
			
			OtherNGUI.RewardInfoPopUp (GameObject.Find("popUp_Panel"), 50043, _Present._presentInfoArray[1], _Present._presentInfoArray[2], true);
			
			GetComponentInParent<NGUIStore_MailBox>().RemovePresent (this);
		}
	}
	
	private string RewardSpriteName (int rewardType) {
		string spriteName = string.Empty;
		switch (rewardType) {
			case 12: spriteName = "common_rewardIcon_brick"; break;
			case 11: spriteName = "common_rewardIcon_key"; break;
			case 10: spriteName = "common_rewardIcon_heart"; break;
			case  9: spriteName = "common_rewardIcon_superCard"; break;
			case  5: spriteName = "common_rewardIcon_card05"; break;
			case  4: spriteName = "common_rewardIcon_card04"; break;
			case  3: spriteName = "common_rewardIcon_card03"; break;
			case  2: spriteName = "common_rewardIcon_card02"; break;
			case  1: spriteName = "common_rewardIcon_card01"; break;
			case  0: spriteName = "common_rewardIcon_coin"; break;
			// Unknown types are logged and produce an empty sprite name.
			default: Debug.Log ("Wrong Index: " + rewardType); break;
		}
		return spriteName;
	}
}
