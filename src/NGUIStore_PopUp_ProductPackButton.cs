/*
 * Popup button that swaps its sprite and lowers its label while pressed, plays the button sound on
 * press, and reports its inspector index to the parent popup on click.
 */
using UnityEngine;

public class NGUIStore_PopUp_ProductPackButton : MonoBehaviour {
	public int _buttonIndex;
	private UISprite _Sprite;
	private UILabel _Label;
	/// <summary>
	/// The label sits 6 units lower while pressed: 6.5 against 12.5 when released.
	/// </summary>
	private Vector2 _LabelOnPos = new Vector2 (0, 6.5f);
	private Vector2 _LabelOffPos = new Vector2 (0, 12.5f);
	
	private void Awake () {
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}
	
	public void OnPress (bool isPressed) {
		if (isPressed) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_popUpBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		} else {
			_Sprite.spriteName = "common_popUpBtn_off";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}
	
	private void OnClick () {
		GetComponentInParent<NGUIStore_PopUp_ProductPack>().Button (_buttonIndex);
	}
}
