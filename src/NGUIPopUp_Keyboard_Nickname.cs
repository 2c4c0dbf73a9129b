/*
 * Sets up a keyboard pop-up for choosing a player name. Start fills the two localized labels and,
 * based on the server setting, installs Solravio_UpdateUserID or Talnerix_UpdateNickname as the
 * Enter handler. Each handler starts a coroutine that registers the player first if needed, then
 * calls the matching server manager and waits on its busy flag. On success it closes the keyboard;
 * otherwise it shows a message pop-up. The loading widget is on for the whole sequence and is
 * switched off on every exit path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Nickname mode of the keyboard; sends Enter to the Talnerix or Solravio flow depending on the
/// server set.
/// </summary>
public class NGUIPopUp_Keyboard_Nickname : MonoBehaviour {
	// * Component
	NGUIPopUp_Keyboard _KeyboardPopUp;
	NGUILoad_LoadingWidget _LoadingWidget;
	
	#region Main Methods
	private void Awake() {
		_KeyboardPopUp = GetComponent<NGUIPopUp_Keyboard>();
	}
	
	private void Start() {
		_LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
		_LoadingWidget._targetObject = gameObject;
		
		transform.Find("keyboard_Container/keyboard_Label").GetComponent<NGUILabel_Localization>().SetTextNo(50051);
		transform.Find("keyboard_Container/keyboardInfo_Label").GetComponent<NGUILabel_Localization>().SetTextNo(50053);
		
		// Data Server
		if(DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio) {
			// Any other server setting leaves the delegate unassigned.
			_KeyboardPopUp._EnterDelegate = Solravio_UpdateUserID;
		} else if(DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix) {
			_KeyboardPopUp._EnterDelegate = Talnerix_UpdateNickname;
		}
	}
	
	private void Talnerix_UpdateNickname(string nickname) {
		StartCoroutine(UpdateNicknameSequence(nickname));
	}
	
	private IEnumerator UpdateNicknameSequence(string nickname) {
		_LoadingWidget._isActive = true;
		
		// Register
		if(PlayerInfo_Talnerix.IsRegistered == false) {
			ServerManager_Talnerix.Instance.Register();
			yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isRegistering);
			
			// Registration is attempted on every Enter while the player is still unregistered; if
			// an attempt fails, the sequence stops here without sending the name.
			if(PlayerInfo_Talnerix.IsRegistered == false) {
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
				_LoadingWidget._isActive = false;
				
				yield break;
			}
		}
		
		// Update Nickname
		ServerManager_Talnerix.Instance.UpdateNickname(nickname);
		yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isUpdatingNickname);
		
		// Result codes -100, 100 and 202 are each handled separately, and codes of 900 or above
		// share one message; code 202 also empties the input. Any other code shows nothing and
		// leaves the keyboard open.
		if(ServerManager_Talnerix.Instance._updateNicknameApiCode == -100) {
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
		} else if(ServerManager_Talnerix.Instance._updateNicknameApiCode == 100) {
			_KeyboardPopUp.ExitButton();
		} else if(ServerManager_Talnerix.Instance._updateNicknameApiCode == 202) {
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50094);
			_KeyboardPopUp.ClearChar();
		} else if(ServerManager_Talnerix.Instance._updateNicknameApiCode >= 900) {
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50095);
		}
		
		_LoadingWidget._isActive = false;
	}
	
	private void Solravio_UpdateUserID(string userID) {
		StartCoroutine(UpdateUserIDSequence(userID));
	}
	
	/// <summary>
	/// Unlike the Talnerix flow, this one checks the connection after registering and asks whether
	/// the ID is taken before updating it.
	/// </summary>
	private IEnumerator UpdateUserIDSequence(string userID) {
		_LoadingWidget._isActive = true;
		// Register
		if(PlayerInfo_Solravio.IsRegistered == false) {
			ServerManager_Solravio.Instance.Register();
			yield return new WaitWhile(() => ServerManager_Solravio.Instance._isRegistering);
			
			if(PlayerInfo_Solravio.IsRegistered == false) {
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
				_LoadingWidget._isActive = false;
				
				yield break;
			}
		}
		// Check Internet
		ServerManager.Instance.CheckInternet();
		// The connection check comes after registration in this flow, so Register is called even
		// when offline.
		yield return new WaitWhile(() => ServerManager.Instance._isCheckingInternet);
		
		if(ServerManager.Instance._isConnected == true) {
			// Check Dup ID
			ServerManager_Solravio.Instance.CheckDupID(userID);
			yield return new WaitWhile(() => ServerManager_Solravio.Instance._isCheckingDupID);
			
			// Only an ID reported as genuine is sent to UpdateUserID; otherwise the input is
			// cleared and the same message as Talnerix code 202 is shown.
			if(ServerManager_Solravio.Instance._isGenuineID == true) {
				// Update ID
				ServerManager_Solravio.Instance.UpdateUserID(userID);
				yield return new WaitWhile(() => ServerManager_Solravio.Instance._isUpdatingUserID);
				
				if(ServerManager_Solravio.Instance._isUpdateUserIDSuccess == true) {
					_KeyboardPopUp.ExitButton();
				} else {
					Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
				}
			} else {
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50094);
				_KeyboardPopUp.ClearChar();
			}
		} else {
			// No connection shows the same message as a failed registration or a failed update.
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093);
		}
		
		_LoadingWidget._isActive = false;
	}
	#endregion
}
