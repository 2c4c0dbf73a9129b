/*
 * Holds the text typed on the pop-up keyboard and shows it upper-cased on a label. It passes the
 * text to whatever EnterDelegate a mode script, such as the coupon or nickname one, installs.
 * Child buttons call AddChar, RemoveChar, EnterButton and ExitButton. A coroutine fades the pop-up
 * in on Start and destroys it once it has faded out.
 */
using UnityEngine;
using System;
using System.Collections;

public class NGUIPopUp_Keyboard : MonoBehaviour {
	// * Delegate / Event
	public delegate void EnterDelegate(string inputString);
	public EnterDelegate _EnterDelegate;
	
	// * Field
	public bool _isActive;
	
	private string _inputString = string.Empty;
	
	// * Component
	private Collider _Collider;
	private UIWidget _Widget;
	private UILabel _InputLabel;
	
	#region Main Methods
	private void Awake() {
		_Widget = GetComponent<UIWidget>();
		_Collider = GetComponent<Collider>();
		_InputLabel = transform.Find("keyboard_Container/input_Container/input_Label").GetComponent<UILabel>();
	}
	
	private void Start() {
		_Widget.alpha = 0;
		
		StartCoroutine(FadeEffect(true));
	}
	
	public void AddChar(int charIndex) {
		// Appends only while fewer than 15 characters are stored, so input caps at 15; the text is
		// stored in lower case, e.g. index 10 stores "q" and the label shows "Q".
		if(string.IsNullOrEmpty(_inputString) || _inputString.Length < 15) {
			_inputString += "1234567890qwertyuiopasdfghjklzxcvbnm"[charIndex];
			_InputLabel.text = _inputString.ToUpper();
		}
	}
	
	public void RemoveChar() {
		if(_inputString.Length != 0) {
			_inputString = _inputString.Substring(0, _inputString.Length - 1);
			_InputLabel.text = _inputString.ToUpper();
		}
	}
	
	public void ClearChar() {
		_inputString = string.Empty;
		_InputLabel.text = _inputString;
	}
	
	public void EnterButton() {
		if(!string.IsNullOrEmpty(_inputString)) {
			_EnterDelegate(_inputString);
		}
	}
	
	public void ExitButton() {
		if(_isActive == true) {
			StartCoroutine(FadeEffect(false));
		}
	}
	
	private IEnumerator FadeEffect(bool isIn) {
		if(isIn == true) {
			_isActive = true;
			_Collider.enabled = true;
			// Alpha rises by 5 per second, so a full fade takes about 0.2 s; the _isActive test
			// ends this loop if ExitButton starts a fade-out in the meantime.
			while(_Widget.alpha < 1 && _isActive == true) {
				_Widget.alpha += 5 * Time.deltaTime;
				yield return 0;
			}
		} else {
			_isActive = false;
			_Collider.enabled = false;
			while(_Widget.alpha > 0 && _isActive == false) {
				_Widget.alpha -= 5 * Time.deltaTime;
				yield return 0;
			}
			Destroy(gameObject);
		}
	}
	#endregion
}
