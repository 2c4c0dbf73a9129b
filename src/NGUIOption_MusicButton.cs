/*
 * Music on/off switch. A click flips `OptionManager.Music`, redraws the switch and either starts
 * the game BGM or stops the BGM source. `Start` draws the switch from the stored setting.
 */
using UnityEngine;

public class NGUIOption_MusicButton : MonoBehaviour {
	UISprite _boolSprite;
	NGUIOption_Label _boolLabel;

	Vector2 _LabelOffPos = new Vector2(-21.0f, 0.0f);
	Vector2 _LabelOnPos = new Vector2(21.0f, 0.0f);
	Vector2 _SpriteOffPos = new Vector2(30.0f, 0.0f);
	Vector2 _SpriteOnPos = new Vector2(-30.0f, 0.0f);
	Color _OnColor  = new Color32(37, 70, 113, 255);
	Color _OffColor  = new Color32(77, 77, 77, 255);

	void Awake() {
		_boolSprite = transform.Find("bool_Sprite").GetComponent<UISprite>();
		_boolLabel = transform.Find("bool_Label").GetComponent<NGUIOption_Label>();
	}
	/// <summary>
	/// Only draws the switch; music is not started or stopped here.
	/// </summary>
	void Start () {
		SetSwitch();
	}

	/// <summary>
	/// The click sound is played before the setting flips.
	/// </summary>
	void OnClick() {
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		OptionManager.Music = !OptionManager.Music;

		SetSwitch();

		// Turning on restarts the BGM by name, and turning off stops the shared BGM source
		// directly.
		if(OptionManager.Music == true) {
			AudioManager.Instance.PlayGameBGM("80_arcadeFunk");
		}
		else {
			AudioManager.Instance._BGMSource.Stop();
		}
	}

	/// <summary>
	/// The on state puts the knob at x -30 and the label at x 21 in blue with text 40605. The off
	/// state mirrors the positions, to x 30 and x -21, in grey with text 40606.
	/// </summary>
	void SetSwitch() {
		if(OptionManager.Music == true) {
			_boolSprite.transform.localPosition = _SpriteOnPos;
			_boolSprite.spriteName = "option_switchBtn_on";

			_boolLabel.transform.localPosition = _LabelOnPos;
			_boolLabel.LabelColor = _OnColor;
			_boolLabel.SetText(40605);
		}
		else {
			_boolSprite.transform.localPosition = _SpriteOffPos;
			_boolSprite.spriteName = "option_switchBtn_off";

			_boolLabel.transform.localPosition = _LabelOffPos;
			_boolLabel.LabelColor = _OffColor;
			_boolLabel.SetText(40606);
		}
	}
}
