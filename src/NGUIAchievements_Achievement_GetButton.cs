/*
 * Renders the claim button of an achievement row in three looks and plays the click sound only
 * when the button is enabled. `SetButton` stores the enabled flag that `OnPress` reads, while
 * clicks always go to the parent row.
 */
using UnityEngine;

public class NGUIAchievements_Achievement_GetButton : MonoBehaviour {
	bool _isEnabled = false;

	UISprite _Sprite;
	NGUILabel_Localization _Label;

	void Awake() {
		_Sprite = transform.Find("get_Sprite").GetComponent<UISprite>();
		_Label = transform.Find("get_Label").GetComponent<NGUILabel_Localization>();
	}

	/// <summary>
	/// Enabled gives the "on" sprite and white text 40701. Active but not enabled keeps text 40701
	/// on a disabled sprite in brown. Inactive shows text 40702 instead.
	/// </summary>
	public void SetButton(bool isActive, bool isEnabled) {
		_isEnabled = isEnabled;

		if(isEnabled == true) {
			_Sprite.spriteName = "achievements_getBtn_on";
			_Label.color = Color.white;
			_Label.SetTextNo(40701);
		}
		else {
			if(isActive == true) {
				_Sprite.spriteName = "achievements_getBtn_disabled";
				_Label.color = new Color32(115, 97, 83, 255);
				_Label.SetTextNo(40701);
			}
			else {
				_Sprite.spriteName = "achievements_getBtn_disabled";
				_Label.color = new Color32(115, 97, 83, 255);
				_Label.SetTextNo(40702);
			}
		}
	}

	/// <summary>
	/// Sound plays on press-down only, and only once `SetButton` has enabled the button.
	/// </summary>
	void OnPress(bool isPressed) {
		if(isPressed == true) {
			if(_isEnabled == true) {
				AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			}
		}
	}

	/// <summary>
	/// Not gated by `_isEnabled`; the row and manager receive every click.
	/// </summary>
	void OnClick() {
		GetComponentInParent<NGUIAchievements_Achievement>().GetButton();
	}
}
