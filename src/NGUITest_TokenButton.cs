/*
 * Dev-only button that, when clicked, opens a web search for the static _token in the browser; it
 * does nothing while _token is null or empty.
 */
using UnityEngine;

public class NGUITest_TokenButton : MonoBehaviour {

	/// <summary>
	/// Not assigned anywhere in this class.
	/// </summary>
	public static string _token;
	private UISprite _Sprite;

	private void Awake () {

		_Sprite = GetComponentInChildren<UISprite> ();
	}

	private void Start () {

		if (!DataManager.IsDev) {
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

		if (!string.IsNullOrEmpty (_token)) {
			Application.OpenURL ("https://www.google.co.kr/search?q=" + _token);
		}
	}
}
