/*
 * Two-state tab on the leaderboard. Each click flips _filterIndex between 0 and 1, updates the tab
 * sprite and collider, and reports the new index to the parent pop-up.
 */
using UnityEngine;

public class NGUIPopUp_Leaderboard_FilterButton : MonoBehaviour {
	// * Field
	private int _filterIndex; // Show All
	
	// * Component
	private UISprite _Sprite;
	private BoxCollider _Collider;
	
	#region Main Methods
	private void Awake() {
		_Sprite = transform.Find("filter_Sprite").GetComponent<UISprite>();
		_Collider = GetComponent<BoxCollider>();
	}
	
	private void Start() {
		SwitchButton(_filterIndex);
	}
	
	private void OnPress(bool isPressed) {
		if(isPressed == true) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		}
	}
	
	private void OnClick() {
		// Abs(index − 1) toggles the state: 0 becomes 1 and 1 becomes 0.
		_filterIndex = Mathf.Abs(_filterIndex - 1);
		SwitchButton(_filterIndex);
		GetComponentInParent<NGUIPopUp_Leaderboard>().FilterButton(_filterIndex);
	}
	
	private void SwitchButton(int index) {
		if(index == 0) {
			_Sprite.spriteName = "invasion_leaderboard_globalTab";
			// The collider centre moves to y -107 for state 0 and to y 107 for state 1.
			_Collider.center = new Vector2(-559, -107);
		} else {
			_Sprite.spriteName = "invasion_leaderboard_friendsTab";
			_Collider.center = new Vector2(-559, 107);
		}
	}
	#endregion
}
