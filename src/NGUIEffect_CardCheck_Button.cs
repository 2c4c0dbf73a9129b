/*
 * Gives the card-check OK button a pressed look and forwards clicks to the enclosing
 * `NGUIEffect_CardCheck`.
 */
using UnityEngine;

public class NGUIEffect_CardCheck_Button : MonoBehaviour {
	UISprite _Sprite;
	UILabel _Label;

	/// <summary>
	/// On press the label moves from y 12 down to y 5, 7 units, and back up on release.
	/// </summary>
	Vector2 _LabelOnPos = new Vector2(0.0f, 5.0f);
	Vector2 _LabelOffPos = new Vector2(0.0f, 12.0f);

	void Awake() {
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}

	/// <summary>
	/// The click sound plays on every press-down, whether or not the parent panel will accept the
	/// click.
	/// </summary>
	public void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "effect_defaultBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		}
		else {
			_Sprite.spriteName = "effect_defaultBtn_ooff";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}

	/// <summary>
	/// The parent decides whether the click counts; see `NGUIEffect_CardCheck.Button`.
	/// </summary>
	public void OnClick() {
		GetComponentInParent<NGUIEffect_CardCheck>().Button();
	}
}
