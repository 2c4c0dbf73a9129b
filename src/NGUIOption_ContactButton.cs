/*
 * Forwards a click on this widget to the option manager's contact handler.
 */
using UnityEngine;

public class NGUIOption_ContactButton : MonoBehaviour {	
	private void OnClick () {
		OptionManager.Instance.ContactButton();
	}
}
