/*
 * A single character key of the pop-up keyboard, identified by _keyboardIndex into the string
 * "1234567890qwertyuiopasdfghjklzxcvbnm". Start labels and renames the key, then places it in a
 * four-row grid based on that index. A click passes the index to the parent keyboard's AddChar,
 * which looks up the same string.
 */
using UnityEngine;
using System;

public class NGUIPopUp_Keyboard_KeyButton : MonoBehaviour {
	// * Field
	public int _keyboardIndex;
	
	// * Component
	private UILabel _UILabel;
	private UISprite _UISprite;
	
	private Color _OnColor = new Color32(231, 231, 231, 255);
	private Color _OffColor = new Color32(50, 50, 50, 255);
	
	#region Main Methods
	private void Awake() {
		_UILabel = GetComponentInChildren<UILabel>();
		_UISprite = GetComponentInChildren<UISprite>();
	}
	
	private void Start() {
		SetLabel();
		SetPosition();
	}
	
	private void OnPress(bool isPressed) {
		if(isPressed == true) {
			_UISprite.spriteName = "common_keyboard_keyBtn_on";
			_UILabel.color = _OnColor;
		} else {
			_UISprite.spriteName = "common_keyboard_keyBtn_off";
			_UILabel.color = _OffColor;
		}
	}
	
	private void OnClick() {
		GetComponentInParent<NGUIPopUp_Keyboard>().AddChar(_keyboardIndex);
	}
	
	/// <summary>
	/// _keyboardIndex must lie between 0 and 35, the length of the key string; any other value
	/// throws IndexOutOfRangeException here and in AddChar.
	/// </summary>
	private void SetLabel() {
		string labelString = "1234567890qwertyuiopasdfghjklzxcvbnm"[_keyboardIndex].ToString();
		
		_UILabel.text = labelString.ToUpper();
		// The object is named after the lower-case character, e.g. index 10 gives the label "Q"
		// and the name "q_Button".
		name = labelString + "_Button";
	}
	
	private void SetPosition() {
		Vector2 positionVector = Vector2.zero;
		
		// Rows follow the string: indexes 0–9 at y 90, 10–19 at 30, 20–28 at -30 and 29–35 at -90.
		if(_keyboardIndex < 10) {
			positionVector.y = 90;
		} else if(_keyboardIndex < 20) {
			positionVector.y = 30;
		} else if(_keyboardIndex < 29) {
			positionVector.y = -30;
		} else {
			positionVector.y = -90;
		}
		
		// Keys sit 64 apart. The first two rows start at -288, the third at -256 and the fourth at
		// -224, so index 24 lands at (0, -30) and index 29 at (-224, -90).
		if(_keyboardIndex == 0 || _keyboardIndex == 10) {
			positionVector.x = -288;
		} else if(_keyboardIndex == 1 || _keyboardIndex == 11 || _keyboardIndex == 29) {
			positionVector.x = -224;
		} else if(_keyboardIndex == 2 || _keyboardIndex == 12 || _keyboardIndex == 30) {
			positionVector.x = -160;
		} else if(_keyboardIndex == 3 || _keyboardIndex == 13 || _keyboardIndex == 31) {
			positionVector.x = -96;
		} else if(_keyboardIndex == 4 || _keyboardIndex == 14 || _keyboardIndex == 32) {
			positionVector.x = -32;
		} else if(_keyboardIndex == 5 || _keyboardIndex == 15 || _keyboardIndex == 33) {
			positionVector.x = 32;
		} else if(_keyboardIndex == 6 || _keyboardIndex == 16 || _keyboardIndex == 34) {
			positionVector.x = 96;
		} else if(_keyboardIndex == 7 || _keyboardIndex == 17 || _keyboardIndex == 35) {
			positionVector.x = 160;
		} else if(_keyboardIndex == 8 || _keyboardIndex == 18) {
			positionVector.x = 224;
		} else if(_keyboardIndex == 9 || _keyboardIndex == 19) {
			positionVector.x = 288;
		} else if(_keyboardIndex == 20) {
			positionVector.x = -256;
		} else if(_keyboardIndex == 21) {
			positionVector.x = -192;
		} else if(_keyboardIndex == 22) {
			positionVector.x = -128;
		} else if(_keyboardIndex == 23) {
			positionVector.x = -64;
		} else if(_keyboardIndex == 24) {
			positionVector.x = 0;
		} else if(_keyboardIndex == 25) {
			positionVector.x = 64;
		} else if(_keyboardIndex == 26) {
			positionVector.x = 128;
		} else if(_keyboardIndex == 27) {
			positionVector.x = 192;
		} else if(_keyboardIndex == 28) {
			positionVector.x = 256;
		}
		
		transform.localPosition = positionVector;
	}
	#endregion
}
