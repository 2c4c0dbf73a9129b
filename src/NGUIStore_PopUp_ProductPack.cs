/*
 * Fades a product purchase popup in on start, and fades it out when either button is used,
 * destroying it once the fade out ends. Button 1 buys through the store manager before closing,
 * and button 0 only closes.
 */
using UnityEngine;
using System.Collections;

public class NGUIStore_PopUp_ProductPack : MonoBehaviour {
	private UIWidget _Widget;
	private bool _isActive;
	
	private void Awake () {
		_Widget = GetComponent<UIWidget>();
	}
	
	private void Start () {
		_Widget.alpha = 0;
		StartCoroutine (FadeEffect(true));
	}
	
	public void Button (int buttonIndex) {
		// Ignores buttons once a fade out has begun, so a second click cannot buy again.
		if (_isActive) {
			switch (buttonIndex) {
				case 1: StoreManager.Instance.BuyProduct(); StartCoroutine (FadeEffect(false)); break; 
				case 0: StartCoroutine (FadeEffect(false)); break;
				default: Debug.Log ("Wrong Index: " + buttonIndex); break;
			}
		}
	}
	
	public IEnumerator FadeEffect (bool isIn) {
		if (isIn) {
			_isActive = true;
			while (_Widget.alpha < 1 && _isActive) {
				// At 5 units per second, a full fade from 0 to 1 takes about 0.2 seconds.
				_Widget.alpha += 5 * Time.deltaTime;
				yield return 0;
			}
		} else {
			_isActive = false;
			// Stops early if a fade in sets the flag again, but the object is still destroyed
			// afterwards.
			while (_Widget.alpha > 0 && !_isActive) {
				_Widget.alpha -= 5 * Time.deltaTime;
				yield return 0;
			}
			Destroy (gameObject);
		}
	}
}
