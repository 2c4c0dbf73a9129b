/*
 * Exhibition-only button that plays the click sound and swaps its sprite while pressed; a click
 * deletes all ObscuredPrefs data and then calls OptionManager's reset.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUIExhibition_ResetButton : MonoBehaviour {

	private UISprite _Sprite;

	private void Awake () {

		_Sprite = GetComponentInChildren<UISprite> ();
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
		}
		else {
			_Sprite.spriteName = "common_sortBtn_off";
		}
	}

	private void OnClick () {

		ObscuredPrefs.DeleteAll ();
		OptionManager.Instance.ResetButton ();
	}
}
