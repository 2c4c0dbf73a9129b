/*
 * Forwards a click on this widget to the option manager's Facebook handler.
 */
using UnityEngine;

public class NGUIOption_FacebookButton : MonoBehaviour {	
	private void OnClick () {
		OptionManager.Instance.FacebookButton();
	}
}
