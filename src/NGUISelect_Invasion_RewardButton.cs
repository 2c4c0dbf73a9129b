/*
 * The invasion reward-claim button. A press swaps the sprite and lowers the label by 6 units. A
 * click requires the server to be on, then forwards to SelectManager.InvasionRewardButton only
 * when GarneTixLeaderboard.IsRewardReady is true.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_Invasion_RewardButton : MonoBehaviour
{
	private UISprite _Sprite;
	private UILabel _Label;
 	
	private Vector2 _LabelOnPos = new Vector2(0, 0);
	private Vector2 _LabelOffPos = new Vector2(0, 6);

	private void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "select_invasionRewardGetBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		}
		else
		{
			_Sprite.spriteName = "select_invasionRewardGetBtn_off";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}

	private void OnClick()
	{
		if (!DataManager.IsServerOn)
		{
			NGUIPopUp_StoryText popUp = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
			popUp.SetText(50106); // 서버 이용불가
			return;
		}
		
		// Rewards not ready: the click is silently ignored.
		if (GarneTixLeaderboard.IsRewardReady)
		{
			SelectManager.Instance.InvasionRewardButton();
		}
 	}
}
