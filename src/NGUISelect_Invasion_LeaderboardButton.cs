/*
 * The invasion leaderboard button. A press swaps the sprite. A click runs checks in order: first
 * server availability (a text popup if off), then whether the player has the identity the active
 * backend needs (a keyboard popup if not). The leaderboard opens only when
 * GarneTixLeaderboard.IsLeaderboardReady is true; otherwise the click does nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static Lib.Enum;

public class NGUISelect_Invasion_LeaderboardButton : MonoBehaviour
{
	private UISprite _Sprite;

	private void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
	}
	
	public void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "select_invasionRankBtn_on";
		}
		else
		{
			_Sprite.spriteName = "select_invasionRankBtn_off";
		}
	}
 	
	public void OnClick()
	{
		if (!DataManager.IsServerOn)
		{
			NGUIPopUp_StoryText popUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
			popUp.SetText(50106); // 서버 이용불가
			return;
		}
		
		if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
		{
			if (!PlayerInfo_Solravio.IsUserID)
			{
 				NGUIPopUp_Keyboard _popUp1 = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
 				// The keyboard popup gets its nickname behaviour by adding
 				// NGUIPopUp_Keyboard_Nickname to the popup's object.
 				_popUp1.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
				return;
			}
		}
		else if (DataManager.ServerDeveloper == ServerDeveloper.Talnerix)
		{
			if (!PlayerInfo_Talnerix.IsNickname)
			{
 				NGUIPopUp_Keyboard _popUp2 = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
 				_popUp2.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
				return;
			}
		}
		
		if (GarneTixLeaderboard.IsLeaderboardReady)
		{
			SelectManager.Instance.InvasionLeaderboardButton();
		}
	}
}
