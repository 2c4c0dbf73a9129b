/*
 * Shows a badge with the number of pending mail items on the store's mail button. The count starts
 * from saved presents that can still be claimed. Once the Facebook login completes, it fetches the
 * request list and adds each distinct sender of a heart_give request, up to the stored request
 * limit, deleting further requests from a sender already counted. Pressing and releasing swap the
 * button sprite, and a click opens the mailbox through the store manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using Util;

public class NGUIStore_MailButton : MonoBehaviour {
	private UISprite _Sprite;
	
	private void Awake () {
		_Sprite = GetComponentInChildren<UISprite>();
	}
	
	private void Start () {
		CheckMail();
	}
	
	public void CheckMail () {
		StartCoroutine(MailChecker());
	}
	
	private IEnumerator MailChecker () {
		int _mailCount = 0;
		UIWidget MailCnt_Widget = transform.Find("mailCnt_Widget").GetComponent<UIWidget>();
		// The badge stays hidden until the first count is known.
		MailCnt_Widget.alpha = 0;
		
		if (DataManager.SavedPresentList.Count > 0) {
			for (int i=0; i<DataManager.SavedPresentList.Count; i++) {
				// Counts only presents whose fourth info value is 0, the same test the present row
				// makes before granting it.
				if (DataManager.SavedPresentList[i]._presentInfoArray[3] == 0) {
					_mailCount++;
				}
			}
		} 
		if (_mailCount == 0) {
			MailCnt_Widget.alpha = 0;	
		} else {
			MailCnt_Widget.alpha = 1;	
		}
		MailCnt_Widget.GetComponentInChildren<UILabel>().text = _mailCount.ToString();
		
		// Suspends here until logged in, so without a login the badge keeps showing the present
		// count alone.
		yield return new WaitUntil (() => FB.IsLoggedIn);
		FacebookUnityPlugin.GetRequestList();
		yield return new WaitWhile (() => FacebookUnityPlugin._isRequestingList);
		
		// Starts from the stored count so senders add to the badge only while the limit has room;
		// for example, with a limit of 5 and a stored count of 3, two more senders are counted.
		int _facebookRequestCnt = ObscuredPrefs.GetInt("FacebookRequestCount");
		List<string> _userIDList = new List<string>();
		for (int i=0; i<FacebookUnityPlugin._requestList.Count; i++) {
			if (_facebookRequestCnt >= Lib.Bal._facebookRequestLimit) { break; }
			
			Dictionary<string, object> _requestInfo = (Dictionary<string, object>)FacebookUnityPlugin._requestList[i];
			Dictionary<string, object> _fromInfo = (Dictionary<string, object>)_requestInfo["from"];
			
			if (_requestInfo["data"].ToString() != "heart_give") { continue; }
			if (_userIDList.Contains(_fromInfo["id"].ToString()))	{
				// A later request from an already counted sender is deleted, and the loop waits
				// for that deletion before moving on.
				FacebookUnityPlugin.DeleteRequest(_requestInfo["id"].ToString());
				yield return new WaitWhile (() => FacebookUnityPlugin._isDeletingRequest);
				continue;
			}
			
			_userIDList.Add(_fromInfo["id"].ToString());
			_mailCount++;
			_facebookRequestCnt++;
			
			// Spreads the counting over frames, one counted sender per frame.
			yield return 0;
		}
		MailCnt_Widget.alpha = _mailCount == 0 ? 0 : 1;
		MailCnt_Widget.GetComponentInChildren<UILabel>().text = _mailCount.ToString();
	}
	
	private void OnPress (bool isPressed) {
		if (isPressed) {
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "store_mailBoxBtn_on";
		} else {
			_Sprite.spriteName = "store_mailBoxBtn_off";
		}
	}

	private void OnClick () {
		StoreManager.Instance.MailButton();
	}
}
