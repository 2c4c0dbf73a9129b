/*
 * Sets up a keyboard pop-up for coupon entry. Start fills its two localized labels and, for the
 * Solravio server setting, installs Solravio_GetCoupon as the Enter handler. Entering text starts
 * a coroutine that checks the connection, asks the server for the coupon and waits on the server's
 * busy flags. It then shows a reward, a result message or a no-connection message, with the
 * loading widget up throughout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Coupon mode of the keyboard: sets the title texts and routes Enter to a coupon request against
/// the Solravio server.
/// </summary>
public class NGUIPopUp_Keyboard_Coupon : MonoBehaviour {
	// * Component
	private NGUIPopUp_Keyboard _KeyboardPopUp;
	private NGUILoad_LoadingWidget _LoadingWidget;
	
	#region Main Methods
	private void Awake() {
		_KeyboardPopUp = GetComponent<NGUIPopUp_Keyboard>();
	}
	
	private void Start() {
		// The loading widget is created under the object named "loading_Panel" and given this
		// pop-up as its target; StartGetCoupon switches it on at the start and off at the end.
		_LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
		_LoadingWidget._targetObject = gameObject;
		
		transform.Find("keyboard_Container/keyboard_Label").GetComponent<NGUILabel_Localization>().SetTextNo(40011);
		transform.Find("keyboard_Container/keyboardInfo_Label").GetComponent<NGUILabel_Localization>().SetTextNo(50057);
		
		// Data Server
		switch(DataManager.ServerDeveloper) {
		// Enter is only wired up for Solravio; with any other server the delegate stays null.
		case Lib.Enum.ServerDeveloper.Solravio : _KeyboardPopUp._EnterDelegate = Solravio_GetCoupon; break;
		}
	}
	
	private void Solravio_GetCoupon(string coupon) {
		StartCoroutine(StartGetCoupon(coupon));
	}
	
	private IEnumerator StartGetCoupon(string coupon) {
		_LoadingWidget._isActive = true;
		
		// Check Internet
		ServerManager.Instance.CheckInternet();
		// WaitWhile checks the busy flag every frame, so _isConnected is read only after
		// CheckInternet has finished.
		yield return new WaitWhile(() => ServerManager.Instance._isCheckingInternet);
		
		if(ServerManager.Instance._isConnected == true) {
			// Get Coupon
			ServerManager_Solravio.Instance.GetCoupon(coupon);
			// After this wait, a positive _couponIntOutput counts as success and is turned into a
			// reward list; zero or negative goes to the error branch.
			yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingCoupon);
			
			// Check
			if(ServerManager_Solravio.Instance._couponIntOutput > 0) {
				// Success Give Bricks
				List<int> rewardList = BricksManager.ServerProductID(ServerManager_Solravio.Instance._couponIntOutput);
				
				if(rewardList.Count > 0) {
					// The reward pop-up reads elements 0 and 1, so this branch expects at least
					// two entries.
					Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50023, rewardList[0], rewardList[1], true);
				} else {
					Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50062);
				}
				
				// Only the success path closes the keyboard; every other outcome leaves it open so
				// another code can be typed.
				_KeyboardPopUp.ExitButton();
				
			} else {
				string resultText = string.Empty;
				
				if(ServerManager_Solravio.Instance._couponIntOutput == -10) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50062, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -20) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50061, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -30) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50062, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -40) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50060, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -50) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50061, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -60) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50059, "KEYNO", 0, OptionManager.Language);
				} else if(ServerManager_Solravio.Instance._couponIntOutput == -70) {
					resultText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50062, "KEYNO", 0, OptionManager.Language);
				}
				
				// The numeric result is appended in brackets, after a "%n" separator when a text
				// was found. For example, -20 gives the text for 50061 followed by "%n(-20)",
				// while an unlisted code such as 0 gives only "(0)".
				resultText += (string.IsNullOrEmpty(resultText) == true ? string.Empty : "%n") + "(" + ServerManager_Solravio.Instance._couponIntOutput + ")";
				
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), resultText);
			}
		} else {
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50058);
		}
		
		_LoadingWidget._isActive = false;
	}
	#endregion
}
