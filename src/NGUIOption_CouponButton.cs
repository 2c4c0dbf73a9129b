/*
 * Forwards a click on this widget to the option manager's coupon handler.
 */
using UnityEngine;

public class NGUIOption_CouponButton : MonoBehaviour {	
	private void OnClick () {
		OptionManager.Instance.CouponButton();
	}
}
