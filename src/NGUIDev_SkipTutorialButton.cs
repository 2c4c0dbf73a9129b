/*
 * Lets dev or exhibition builds skip the first-play sequence. The button starts hidden and appears
 * only once the parent logo panel is active, and only on first play. A click clears the first-play
 * flag in memory and in ObscuredPrefs, then loads the title.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class NGUIDev_SkipTutorialButton : MonoBehaviour {

	private UISprite _Sprite;

	private void Awake () {

		_Sprite = GetComponentInChildren<UISprite> ();
	}

	private IEnumerator Start () {

		if (!DataManager.IsDev && DataManager.BuildMode != Lib.Enum.BuildMode.Exhibition) {
			Destroy (gameObject);
		}
		else {
			UIWidget _Widget = GetComponent<UIWidget> ();
			_Widget.alpha = 0;

			yield return new WaitUntil (() => GetComponentInParent<NGUILogo_LogoPanel> ()._isActive);

			if (!TitleManager._firstPlay) {
				Destroy (gameObject);
			}
			else {
				// Shows after a two-second wait, then fades in over about one second.
				yield return new WaitForSeconds (2);

				while (_Widget.alpha < 1) {
					_Widget.alpha += Time.deltaTime;
					yield return null;
				}
			}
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

		TitleManager._firstPlay = false;
		ObscuredPrefs.SetBool ("FirstPlay", false);
	
		LogoManager.Instance.LoadTitle ();
	}
}
