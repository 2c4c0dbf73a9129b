/*
 * Exhibition-only button that hands out resources. The _Type set in the inspector picks what a
 * click grants, and pressing swaps the sprite, plays the click sound and lowers the label.
 */
using UnityEngine;

public class NGUIExhibition_WealthButton : MonoBehaviour {

	public enum WealthType {
		Coin, Heart, Key, Card, SuperCard
	}
	public WealthType _Type;

	private UISprite _Sprite;
	private UILabel _Label;

	private void Awake () {

		_Sprite = GetComponentInChildren<UISprite> ();
		_Label  = GetComponentInChildren<UILabel> ();
	}

	private void Start () {

		if (DataManager.BuildMode != Lib.Enum.BuildMode.Exhibition) {
			Destroy (gameObject);
		}
	}

	private void OnPress (bool isPressed) {

		if (isPressed) {
			AudioManager.Instance.PlayClip (Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_sortBtn_on";
			// The label sits 3.5 units lower while pressed, moving from y 5 to y 1.5.
			_Label.transform.localPosition = new Vector3 (0, 1.5f, 0);
		}
		else {
			_Sprite.spriteName = "common_sortBtn_off";
			_Label.transform.localPosition = new Vector3 (0, 5, 0);
		}
	}

	private void OnClick () {

		// Each click grants 50000 coins, 5 hearts or 3 keys, or adds one card to
		// DataManager.SavedCardList.
		if (_Type == WealthType.Coin) {
			MarketManager.ChangeCoin ("exhibitionManager", 50000);
		}
		else if (_Type == WealthType.Heart) {
			MarketManager.HeartAddValue (5);
		}
		else if (_Type == WealthType.Key) {
			MarketManager.KeyAddValue (3);
		}
		else if (_Type == WealthType.Card) {
			DataManager.SavedCardList.Add (Util.CardTools.NewCard (5, true));
		}
		else if (_Type == WealthType.SuperCard) {
			DataManager.SavedCardList.Add (Util.CardTools.SuperSkillCard ());
		}
	}
}
