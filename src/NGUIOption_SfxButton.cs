/*
 * Sound-effects on/off switch that flips `OptionManager.Sfx` and redraws with the same layout as
 * the music and push switches.
 */
using UnityEngine;

public class NGUIOption_SfxButton : MonoBehaviour {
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
	void Start () {
		SetSwitch();
	}

	/// <summary>
	/// The flag flips before the click sound is played, so the sound call sees the new setting.
	/// </summary>
	void OnClick() {
		OptionManager.Sfx = !OptionManager.Sfx;
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

		SetSwitch();
	}

	/// <summary>
	/// Same positions, colours and texts as the music switch, keyed to `Sfx`.
	/// </summary>
	void SetSwitch() {
		if(OptionManager.Sfx == true) {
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
