/*
 * Toggles a check mark on each click and copies the new state into _isSetSkip on the parent
 * NGUIPopUp_Info; Start hides the mark so it matches the unchecked default.
 */
using UnityEngine;

public class NGUIPopUp_Info_SkipButton : MonoBehaviour {
	// * Field
	private bool _isChecked;
	
	// * Component
	private UISprite _CheckSprite;
	
	#region Main Methods
	private void Awake() {
		_CheckSprite = transform.Find("check_Sprite").GetComponent<UISprite>();
	}
	
	private void Start() {
		_CheckSprite.alpha = 0;
	}
	
	private void Check(bool isCheck) {
		_isChecked = isCheck;
		_CheckSprite.alpha = isCheck == true ? 1 : 0;
	}
	
	private void OnClick() {
		Check(!_isChecked);
		GetComponentInParent<NGUIPopUp_Info>()._isSetSkip = _isChecked;
	}
	#endregion
}
