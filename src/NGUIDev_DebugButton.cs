/*
 * Dev-only button: it is removed at Start unless DataManager.IsDev, plays the click sound and
 * swaps its sprite while pressed, and on click runs OptionManager's debug action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NGUIDev_DebugButton : MonoBehaviour {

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
		// Recorded so that TestManager can return to this scene on Escape.
		TestManager._sceneIndex = SceneManager.GetActiveScene ().buildIndex;
		
		OptionManager.Instance.DebugButton ();
	}
}
