/*
 * Fills one leaderboard row from a Leaderboard_UserData: the rank label, the upper-cased nickname
 * and the score, then a card built from the level, image, colour and two skill numbers.
 */
using UnityEngine;
using System;

public class NGUIPopUp_Leaderboard_UserContainer : MonoBehaviour {
	#region Main Methods
	public void SetUser(Leaderboard_UserData userData) {
		// D2 zero-pads the object name, e.g. rank 7 becomes "07", so names compare in rank order
		// for ranks up to 99.
		name = userData._ranking.ToString("D2");
		
		transform.Find("rank_Label").GetComponent<UILabel>().text = userData._ranking.ToString();
		transform.Find("nickname_Label").GetComponent<UILabel>().text = userData._nickname.ToUpper();
		transform.Find("score_Label").GetComponent<UILabel>().text = userData._score.ToString();
		
		SetCard(userData._level, userData._imgNo, userData._colorNo, userData._skill1No, userData._skill2No);
	}
	
	private void SetCard(int cardLevel, int imageNo, int colorNo, int skill1, int skill2) {
		// The background sprite name appends the level to "common_cardBg_0", e.g. level 3 gives
		// "common_cardBg_03".
		transform.Find("card_Container/card_Sprite").GetComponent<UISprite>().spriteName = "common_cardBg_0" + cardLevel;
		transform.Find("card_Container/img_Sprite").GetComponent<UISprite>().spriteName = imageNo.ToString();
		transform.Find("card_Container/img_Sprite").GetComponent<UISprite>().color = Util.Player.PlayerColor(colorNo);
		transform.Find("card_Container/skill1_Sprite").GetComponent<UISprite>().spriteName = skill1.ToString();
		transform.Find("card_Container/skill2_Sprite").GetComponent<UISprite>().spriteName = skill2.ToString();
		
		// Both skill sprites are set a second time on sprites of the row itself, outside the card.
		transform.Find("skill1_Sprite").GetComponent<UISprite>().spriteName = skill1.ToString();
		transform.Find("skill2_Sprite").GetComponent<UISprite>().spriteName = skill2.ToString();
	}
	#endregion
}
