/*
 * One mailbox row for a Facebook heart request. It stores the sender and request ids, shows the
 * sender name with a localized suffix, and takes the sender's picture from a shared icon cache or
 * requests it from the Graph API. A click deletes the request through the Graph API. On success it
 * raises the stored request count, shows a reward popup and asks the parent mailbox to remove the
 * row, with the mailbox's loading widget shown while the call runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using Util;

public class NGUIStore_Mail_Facebook : MonoBehaviour {
	public string _userID = string.Empty;
	public string _requestID = string.Empty;
	
	public void SetRequestInfo (Dictionary<string, object> requestInfo) {
		Dictionary<string, object> fromInfo = (Dictionary<string, object>)requestInfo["from"];
		
		_userID = fromInfo["id"].ToString();
		_requestID = requestInfo["id"].ToString();
		
		string userName = fromInfo["name"].ToString();		
		userName += Other.FindText (DataManager.TextNodeList, "NO", 40618, OptionManager.Language);
		transform.Find("description_Label").GetComponent<NGUILabel_Localization>().SetText (userName);
		
		// Icons are cached by user id in a shared dictionary, so once one arrives, later rows for
		// the same sender reuse it without a new request.
		if (FacebookUnityPlugin._UserIconDictionary.ContainsKey(_userID)) {
			SetPicture();
		} else {
			FB.API (_userID + "/picture?type=square&&height=128&&width=128", HttpMethod.GET, PictureCallBack);
		}
	}
	
	private void PictureCallBack (IGraphResult result) {
		// Several rows may request the same user before any response arrives; this check keeps a
		// later callback from adding a duplicate key, which would throw.
		if (!FacebookUnityPlugin._UserIconDictionary.ContainsKey(_userID)) {
			FacebookUnityPlugin._UserIconDictionary.Add(_userID, result.Texture);
		}
		
		// The row may be destroyed before the response arrives; a destroyed Unity object compares
		// as false, so the texture is only set on a live row.
		if (this) {
			transform.Find("user_Texture").GetComponent<UITexture>().mainTexture = FacebookUnityPlugin._UserIconDictionary[_userID];
		}
	}
	
	private void  SetPicture () {
		transform.Find("user_Texture").GetComponent<UITexture>().mainTexture = FacebookUnityPlugin._UserIconDictionary[_userID];
	}
	
	private void OnClick () {
		// Does nothing until SetRequestInfo has filled both ids.
		if (!string.IsNullOrEmpty(_userID) && !string.IsNullOrEmpty(_requestID)) {
			int _facebookRequestCnt = ObscuredPrefs.GetInt("FacebookRequestCount");
			// At the limit, an info popup is shown instead and the request is left in place.
			if (_facebookRequestCnt >= Lib.Bal._facebookRequestLimit) { OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50115); return; }
			
			GetComponentInParent<NGUIStore_MailBox>()._LoadingWidget._isActive = true;
			
			FB.API(_requestID, HttpMethod.DELETE, (IGraphResult result) => {
				if (!string.IsNullOrEmpty(result.Error)) { 
		                Debug.Log(result.Error);
		         } else if (result.Cancelled) { 
		                Debug.Log("DeleteRequest Cancelled"); 
		       } else {
					// Only a successful deletion counts; for example, a stored count of 2 with a
					// limit of 5 becomes 3, and the popup text ends with (3/5).
					_facebookRequestCnt++;
					
				   string text = Other.FindText(DataManager.TextNodeList, "NO", 50114, OptionManager.Language);
					text += "(" + _facebookRequestCnt + "/" + Lib.Bal._facebookRequestLimit + ")";
					
					OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), text, 10, 1, true);

					ObscuredPrefs.SetInt("FacebookRequestCount", _facebookRequestCnt);

					GetComponentInParent<NGUIStore_MailBox>().RemoveRequest(this);
				}

				// Runs on every outcome, so the loading widget is cleared after errors and
				// cancellations too.
				GetComponentInParent<NGUIStore_MailBox>()._LoadingWidget._isActive = false;
			});
		}
	}
}
