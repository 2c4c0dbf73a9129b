/*
 * Store tab button that sets the store manager's shared tab index on click and shows an on or off
 * sprite built from a prefix chosen by its index. Update checks the shared index every frame, so
 * each tab turns off when another tab is chosen and turns on when the index is set elsewhere.
 */
using UnityEngine;

public class NGUIStore_TabButton : MonoBehaviour {
	public int _index;	
	private UISprite _Sprite;
	private bool _isClicked;
	private string _spriteName;

	private void Awake () {
		_Sprite = GetComponentInChildren<UISprite>();
	}
	
	private void Start () {
		// Indexes outside 0 to 3 leave the prefix null, so the sprite names become just on or off.
		if (_index == 0) { _spriteName = "store_brickTab_";
		} else if (_index == 1) { _spriteName = "store_coinTab_"; 
		} else if (_index == 2) { _spriteName = "store_heartTab_"; 
		} else if (_index == 3) { _spriteName = "store_cardTab_"; }
		
		if (StoreManager.TabIndex == _index) {
			_isClicked = true;
			_Sprite.spriteName = _spriteName + "on";
		} else {
			_isClicked = false;
			_Sprite.spriteName = _spriteName + "off";
		}
	}
	
	private void Update () {
		if (_isClicked) {
			// Only touches the sprite when the state changes, rather than setting it every frame.
			if (StoreManager.TabIndex != _index) {
				_isClicked = false;
				_Sprite.spriteName = _spriteName + "off";		
			}
		} else {
			if (StoreManager.TabIndex == _index) {
				_isClicked = true;
				_Sprite.spriteName = _spriteName + "on";		
			}
		}
	}
	
	private void OnClick () {
		StoreManager.TabIndex = _index;
		_isClicked = true;
		_Sprite.spriteName = _spriteName + "on";
	}
}
